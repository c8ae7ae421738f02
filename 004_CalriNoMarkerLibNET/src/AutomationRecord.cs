/*
 * Holds one automation setup: the startup host, the job loading mode, a cache flag, a job
 * selection list and script strings. It shows them in a property grid as two parallel property
 * sets, one for the LEC1 model and one for every other model, and both sets write the same backing
 * fields. The constructor takes them in the host's exported form, a HostTypes value and string
 * arrays whose first job entry may be a MODE:: marker. GetStartupHost, GetSelectionList and
 * GetScriptStrings turn them back into that form, and Clone rebuilds a record through that round
 * trip. Setters raise the *Invalid flags by comparing against snapshots taken in the constructor.
 * ManageBrowsableProps picks which property set and fields the grid shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using System.Windows.Forms;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// The property descriptors captured at construction are changed in place by
    /// ManageBrowsableProps, so names and visibility can differ from record to record.
    /// </summary>
    internal sealed class AutomationRecord : GlobalizedObject
    {
        /// <summary>
        /// RestrictedHostTypes has the same members and values as this enum. Keeping it separate
        /// lets the LEC1 property use its own type converter.
        /// </summary>
        internal enum DeviceHostTypes
        {
            HostLANStream = 1,
            HostLocalIO = 10
        };

        internal enum RestrictedHostTypes
        {
            HostLANStream = 1,
            HostLocalIO = 10
        };

        internal enum JobLoadMode
        {
            SingleJob, OnJobSelect, CacheAll
        };

        /// <summary>
        /// Lacks SingleJob, so the LEC1 properties cannot show or choose that mode.
        /// </summary>
        internal enum RestrictedJobLoadMode
        {
            OnJobSelect, CacheAll
        };

        internal enum FactoryProtocolMode
        {
            Disabled, HostEtherNetIP = 16, HostProfinet = 17
        }

        /// <summary>
        /// Passed by ref to GlobalizedPropertyDescriptor in ManageBrowsableProps to rename
        /// properties and show or hide them.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties = null;

        private bool canScript = false;
        /// <summary>
        /// The original* fields keep the values as they stood after construction; the setters
        /// compare against them to compute the *Invalid flags.
        /// </summary>
        private DeviceHostTypes originalStartupHost = DeviceHostTypes.HostLANStream;
        private JobLoadMode originalJobLoadingMode = JobLoadMode.OnJobSelect;
        private bool originalCacheObjects = false;
        private JobSelectionCollection originalJobCollection = null;
        private string[] originalScriptStrings = null;

        #region "Properties"

        /// <summary>
        /// Each flag is true while its group differs from its snapshot. Setting a value back to the
        /// original clears the flag again.
        /// </summary>
        public bool startupHostInvalid = false;
        public bool jobCollectionInvalid = false;
        public bool scriptStringsInvalid = false;
        #endregion

        /// <summary>
        /// These hold the same list objects the caller passed in, not copies, and Clone hands them
        /// on, so every clone shares them.
        /// </summary>
        internal List<FileItem> flashJobs;
        internal List<FileItem> usbJobs;

        #region "Designer Data"

        private object owner;

        private HardwareModel model;

        #region "Host Settings"
        private string[] scriptStrings;
        #endregion

        #region "Host Job Settings"

        private DeviceHostTypes startupHost = DeviceHostTypes.HostLANStream;
        private JobLoadMode jobLoadingMode = JobLoadMode.OnJobSelect;

        private bool cacheObjects = false;
        private JobSelectionCollection jobCollection;

        #endregion

        #endregion

        /// <summary>
        /// The order of these steps matters: jobCollection must exist before SetSelectionList calls
        /// JobCollection.FromArray. The snapshots can only be taken after all the setters have
        /// filled the fields.
        /// </summary>
        internal AutomationRecord(HardwareModel model, HostTypes startupHost, bool canScript, string[] jobSelectionList, string[] scriptStrings,
            ref List<FileItem> flashJobs, ref List<FileItem> usbJobs)
        {
            // Must run before ManageBrowsableProps, which edits this collection.
            instanceProperties = TypeDescriptor.GetProperties(this);

            jobCollection = new JobSelectionCollection(this);

            this.model = model;
            SetStartupHost(startupHost);
            this.canScript = canScript;
            SetSelectionList(jobSelectionList);
            SetScriptStrings(scriptStrings);

            // Snapshots are taken after the setters above have run, so the invalid flags they set
            // during construction compare against stale defaults; the job collection flag is
            // cleared once the snapshots are taken.
            originalStartupHost = this.startupHost;
            originalJobLoadingMode = this.jobLoadingMode;
            originalCacheObjects = this.cacheObjects;
            originalJobCollection = JobCollection.Clone();
            originalScriptStrings = (string[])this.ScriptStrings.Clone();
            jobCollectionInvalid = false;

			this.flashJobs = flashJobs;
            this.usbJobs = usbJobs;
        }

        #region "Data Access"

        [Browsable(false)]
        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        [Browsable(false)]
        public HardwareModel Model
        {
            get { return model; }
            set { model = value; }
        }


        #region "Host Settings"

        #region "LEC1"

        [DisplayName("682")]
        [Description("682")]
        [GlobalizedCategory("CAT1,2627")]
        [ReadOnly(false), Browsable(false), TypeConverter(typeof(RestrictedHostTypeConverter))]
        public RestrictedHostTypes LEC1StartupHost
        {
            // Any startupHost value outside the two defined members reads as HostLANStream.
            get
            {
                switch (startupHost)
                {
                    case DeviceHostTypes.HostLANStream: return RestrictedHostTypes.HostLANStream;
                    case DeviceHostTypes.HostLocalIO: return RestrictedHostTypes.HostLocalIO;
                    default: return RestrictedHostTypes.HostLANStream;
                }
            }

            set
            {
                switch (value)
                {
                    case RestrictedHostTypes.HostLANStream: startupHost = DeviceHostTypes.HostLANStream; break;
                    case RestrictedHostTypes.HostLocalIO: startupHost = DeviceHostTypes.HostLocalIO; break;
                    default: startupHost = DeviceHostTypes.HostLANStream; break;
                }
                // Recomputed on every set, so setting the original host back clears the flag.
                startupHostInvalid = (startupHost == originalStartupHost ? false : true);
            }
        }

        #endregion
        #region "Hermes"

        [DisplayName("682")]
        [Description("682")]
        [GlobalizedCategory("CAT1,4076")]
        [ReadOnly(false), Browsable(false), TypeConverter(typeof(DeviceHostTypeConverter))]
        public DeviceHostTypes StartupHost
        {
            get
            {
                return startupHost;
            }

            set
            {
                startupHost = value;
                startupHostInvalid = (startupHost == originalStartupHost ? false : true);
            }
        }

        [DisplayName("2034")]
        [Description("2034")]
        [GlobalizedCategory("CAT1,4076")]
        [ReadOnly(false), Browsable(false)]
        public string[] ScriptStrings
        {
            get
            {
                return scriptStrings;
            }

            set
            {
                scriptStrings = value;
                // Compares array references, not contents, so assigning a new array with the same
                // strings still sets the flag.
                scriptStringsInvalid = (scriptStrings == originalScriptStrings ? false : true);
            }
        }

        #endregion

        #endregion


        #region "Job Settings"
        #region LEC1

        [DisplayName("4078")]
        [Description("4078")]
        [GlobalizedCategory("CAT1,2627")]
        [ReadOnly(false), Browsable(false),
            TypeConverter(typeof(RestrictedJobLoadModeConverter))]
        public RestrictedJobLoadMode LEC1JobLoadingMode
        {
            // SingleJob, which can come from the other property set or from MODE::SINGLE, falls to
            // the default and reads as OnJobSelect.
            get
            {
                switch (jobLoadingMode)
                {
                    case JobLoadMode.OnJobSelect: return RestrictedJobLoadMode.OnJobSelect;
                    case JobLoadMode.CacheAll: return RestrictedJobLoadMode.CacheAll;
                    default: return RestrictedJobLoadMode.OnJobSelect;
                }
            }

            set
            {
                switch (value)
                {
                    case RestrictedJobLoadMode.OnJobSelect: jobLoadingMode = JobLoadMode.OnJobSelect; break;
                    case RestrictedJobLoadMode.CacheAll: jobLoadingMode = JobLoadMode.CacheAll; break;
                    default: jobLoadingMode = JobLoadMode.OnJobSelect; break;
                }
                // Loading mode, cache flag and collection share one flag; this setter overwrites
                // it from its own field alone, so it can clear a cache or collection change.
                jobCollectionInvalid = (jobLoadingMode == originalJobLoadingMode ? false : true);
            }
        }

        [DisplayName("4080")]
        [Description("4080")]
        [GlobalizedCategory("CAT1,2627")]
        [ReadOnly(false), Browsable(false),
            TypeConverter(typeof(BooleanYesNoConverter))]
        public bool LEC1CacheObjects
        {
            get { return cacheObjects; }
            set
            {
                cacheObjects = value;
                // Unlike the other job setters, this one combines all three parts of the job
                // group, so it never clears a change still pending in the mode or the collection.
                jobCollectionInvalid =
                    (cacheObjects == originalCacheObjects ? false : true) || (jobLoadingMode != originalJobLoadingMode) || (jobCollection != originalJobCollection);
            }
        }


        [DisplayName("2643")]
        [Description("2643")]
        [GlobalizedCategory("CAT1,2627")]
        [ReadOnly(false), Browsable(false)]
        public JobSelectionCollection LEC1JobCollection
        {
            get
            {
				return jobCollection;
            }

            set
            {
                jobCollection = value;
                // Looks only at the collection reference. A changed mode or cache flag can be
                // cleared by setting the collection.
                jobCollectionInvalid =
                    (jobCollection == originalJobCollection ? false : true);
            }
        }

        #endregion
        #region Hermes

        [DisplayName("4078")]
        [Description("4078")]
        [GlobalizedCategory("CAT1,4076")]
        [ReadOnly(false), Browsable(false),
            TypeConverter(typeof(JobLoadModeConverter))]
        public JobLoadMode JobLoadingMode
        {
            get { return jobLoadingMode; }
            set
            {
                jobLoadingMode = value;
                jobCollectionInvalid = (jobLoadingMode == originalJobLoadingMode ? false : true);
            }
        }

        [DisplayName("4080")]
        [Description("4080")]
        [GlobalizedCategory("CAT1,4076")]
        [ReadOnly(false), Browsable(false),
            TypeConverter(typeof(BooleanYesNoConverter))]
        public bool CacheObjects
        {
            get { return cacheObjects; }
            set
            {
                cacheObjects = value;
                jobCollectionInvalid =
                    (cacheObjects == originalCacheObjects ? false : true) || (jobLoadingMode != originalJobLoadingMode) || (jobCollection != originalJobCollection);
            }
        }

        [DisplayName("2643")]
        [Description("2643")]
        [GlobalizedCategory("CAT1,4076")]
        [ReadOnly(false), Browsable(false)]
        public JobSelectionCollection JobCollection
        {
            get
            {

				return jobCollection;
            }

            set
            {
                jobCollection = value;
                jobCollectionInvalid =
                    (jobCollection == originalJobCollection ? false : true);
            }
        }

        #endregion

        #endregion
        #endregion
        #region "Host Settings"

        /// <summary>
        /// Any HostTypes member other than these two becomes HostLANStream. It writes the field
        /// directly, so startupHostInvalid is not touched.
        /// </summary>
        private void SetStartupHost(HostTypes startupHost)
        {
            switch (startupHost)
            {
                case HostTypes.HostLANStream: this.startupHost = DeviceHostTypes.HostLANStream; break;
                case HostTypes.HostLocalIO: this.startupHost = DeviceHostTypes.HostLocalIO; break;
                default: this.startupHost = DeviceHostTypes.HostLANStream; break;
            }
        }

        /// <summary>
        /// The inverse of SetStartupHost; an unknown stored value maps to HostLANStream.
        /// </summary>
        public HostTypes GetStartupHost()
        {
            switch (startupHost)
            {
                case DeviceHostTypes.HostLANStream: return HostTypes.HostLANStream;
                case DeviceHostTypes.HostLocalIO: return HostTypes.HostLocalIO;
                default: return HostTypes.HostLANStream;
            }
        }

        #endregion
        #region "Job Settings"

        /// <summary>
        /// Both mode properties write the same jobLoadingMode field, so the later call in each pair
        /// decides the value. For MODE::SINGLE the value ends as SingleJob. If the first entry is
        /// not a known marker, the mode stays OnJobSelect. Example: ["MODE::CACHE", "A"] sets
        /// CacheAll, and then the whole array, marker included, goes to FromArray.
        /// </summary>
        private void SetSelectionList(string[] selectionList)
        {
            // Resets the mode first, so a list without a marker never keeps an earlier mode.
            LEC1JobLoadingMode = RestrictedJobLoadMode.OnJobSelect;
            JobLoadingMode = JobLoadMode.OnJobSelect;

            if (selectionList == null || selectionList.Length == 0)
            {
                JobCollection.FromArray(null);
                return;
            }

            string job0 = string.Copy(selectionList[0]);

            // string.Equals(string) is ordinal and case-sensitive, so "mode::cache" is not treated
            // as a marker.
            if (job0.Equals("MODE::NOCACHE"))
            {
                LEC1JobLoadingMode = RestrictedJobLoadMode.OnJobSelect;
                JobLoadingMode = JobLoadMode.OnJobSelect;
            }
            else if (job0.Equals("MODE::CACHE"))
            {
                LEC1JobLoadingMode = RestrictedJobLoadMode.CacheAll;
                JobLoadingMode = JobLoadMode.CacheAll;
            }
            else if (job0.Equals("MODE::SINGLE"))
            {
                LEC1JobLoadingMode = RestrictedJobLoadMode.OnJobSelect;
                JobLoadingMode = JobLoadMode.SingleJob;
            }

            JobCollection.FromArray(selectionList);
        }

        /// <summary>
        /// Writes the mode marker first, then one name per job from GetJobName(i). For LEC1,
        /// SingleJob reads as OnJobSelect and is written as MODE::NOCACHE. Example: a non-LEC1
        /// record with CacheAll and two jobs gives ["MODE::CACHE", name0, name1].
        /// </summary>
        public string[] GetSelectionList()
        {
            List<string> selectionList = new List<string>();

            if (model == HardwareModel.LEC1)
            {
                switch (LEC1JobLoadingMode)
                {
                    case RestrictedJobLoadMode.OnJobSelect: selectionList.Add("MODE::NOCACHE"); break;
                    case RestrictedJobLoadMode.CacheAll: selectionList.Add("MODE::CACHE"); break;
                }
            }
            else
            {
                switch (JobLoadingMode)
                {
                    case JobLoadMode.OnJobSelect: selectionList.Add("MODE::NOCACHE"); break;
                    case JobLoadMode.CacheAll: selectionList.Add("MODE::CACHE"); break;
                    case JobLoadMode.SingleJob: selectionList.Add("MODE::SINGLE"); break;
                }
            }

            for (int i = 0; i < JobCollection.Count; i++)
            {
                selectionList.Add(JobCollection[i].GetJobName(i));
            }
            return selectionList.ToArray();
        }

        /// <summary>
        /// A null or empty input becomes an empty array, so ScriptStrings.Length in
        /// ManageBrowsableProps has an array to read. Other input is copied into a new array, so
        /// later changes to the caller's array do not reach this record.
        /// </summary>
        private void SetScriptStrings(string[] scriptStrings)
        {
            if (scriptStrings == null || scriptStrings.Length == 0)
            {
                this.scriptStrings = new string[0] { };
                return;
            }

            this.scriptStrings = new string[scriptStrings.Length];
            scriptStrings.CopyTo(this.scriptStrings, 0);
        }

        /// <summary>
        /// Returns the stored array itself; callers that change its elements change this record.
        /// </summary>
        public string[] GetScriptStrings()
        {
            return ScriptStrings;
        }

        #endregion

        /// <summary>
        /// Because the clone is built through the constructor, its snapshots equal its current
        /// values, so the job-collection flag starts cleared. For LEC1, a SingleJob mode comes back
        /// as OnJobSelect. Owner is set by the initializer after the constructor has run.
        /// </summary>
        public AutomationRecord Clone()
        {
            return new AutomationRecord(model,
                GetStartupHost(), canScript, GetSelectionList(), GetScriptStrings(),
                ref flashJobs, ref usbJobs)
            { Owner = this.Owner };
        }

        /// <summary>
        /// src must not be null. Owner, jobCollection and scriptStrings are compared by reference,
        /// so equal contents in different instances make the result false.
        /// </summary>
        public bool Equals(AutomationRecord src)
        {
            if (src.Owner != this.Owner) return false;

            if (src.model != this.model) return false;

            if (src.startupHost != this.startupHost) return false;
            if (src.jobLoadingMode != this.jobLoadingMode) return false;
            if (src.cacheObjects != this.cacheObjects) return false;
            if (src.jobCollection != this.jobCollection) return false;

            if (src.scriptStrings != this.scriptStrings) return false;

            return true;
        }
        /// <summary>
        /// Example: with 3 jobs, both collection properties are named localized string 2643
        /// followed by "  (3)"; the script strings property gets the same kind of count. For LEC1
        /// only the LEC1* properties are shown, and for other models only the plain ones. In either
        /// case the loading mode and cache flag are shown only while the host is HostLocalIO. Call
        /// again after changing the model or the host.
        /// </summary>
        public void ManageBrowsableProps()
        {
            string jobCollectionDisplayName = LocStr.GetLocStr(2643) + "  " + "(" + Convert.ToString(JobCollection.Count) + ")";
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("LEC1JobCollection", jobCollectionDisplayName,
                ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("JobCollection", jobCollectionDisplayName, ref instanceProperties);

            string scriptStringsDisplayName = LocStr.GetLocStr(2034) + "  " + "(" + Convert.ToString(ScriptStrings.Length) + ")";
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("ScriptStrings", scriptStringsDisplayName,
                ref instanceProperties);

            if (model == HardwareModel.LEC1)
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1StartupHost", true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StartupHost", false, ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1JobLoadingMode", (StartupHost == DeviceHostTypes.HostLocalIO ? true : false), ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobLoadingMode", false, ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1CacheObjects", (StartupHost == DeviceHostTypes.HostLocalIO ? true : false), ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CacheObjects", false, ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1JobCollection", true, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobCollection", false, ref instanceProperties);
            }
            else
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1StartupHost", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StartupHost", true, ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1JobLoadingMode", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobLoadingMode", (StartupHost == DeviceHostTypes.HostLocalIO ? true : false), ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1CacheObjects", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CacheObjects", (StartupHost == DeviceHostTypes.HostLocalIO ? true : false), ref instanceProperties);

                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1JobCollection", false, ref instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobCollection", true, ref instanceProperties);
            }

            // Each job updates its own property visibility after the collection has been set up.
            foreach (JobSelection job in JobCollection)
            {
                job.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { job }, null, string.Empty));
            }

            // Makes TypeDescriptor drop cached descriptors for this object, so a property grid
            // rereads the changed names and visibility.
            TypeDescriptor.Refresh(this);
        }
    }
}
