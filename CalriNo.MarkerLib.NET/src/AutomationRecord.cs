/*
 * Holds a marker's startup-host, job-loading, cache, job-selection and script settings so a
 * property grid can edit them, and tracks which of them differ from the values captured at
 * construction. The constructor parses a string array whose optional first entry is a MODE:: token
 * and takes snapshots into the original* fields. Setters compare against those snapshots and raise
 * the public *Invalid flags. GetSelectionList writes the same token-plus-names format back, and
 * Clone rebuilds a record through the constructor from it. ManageBrowsableProps picks which of
 * each property pair the grid shows, depending on the hardware model and startup host.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    internal sealed class AutomationRecord : CalriNo.LocalizedStrings.GlobalizedObject
    {

        /// <summary>
        /// The full and Restricted host enums share numeric values, but the properties still
        /// convert between them with switches rather than casts.
        /// </summary>
        internal enum DeviceHostTypes { HostLANStream = 1, HostLocalIO = 10 }
        internal enum RestrictedHostTypes { HostLANStream = 1, HostLocalIO = 10 }
        internal enum FactoryProtocolMode { Disabled = 0, HostEtherNetIP = 16, HostProfinet = 17 }
        internal enum JobLoadMode { SingleJob = 0, OnJobSelect = 1, CacheAll = 2 }
        /// <summary>
        /// These numbers do not match JobLoadMode (OnJobSelect is 0 here but 1 there), so a cast
        /// between the two enums would give the wrong mode. The switches in the properties do the
        /// mapping.
        /// </summary>
        internal enum RestrictedJobLoadMode { OnJobSelect = 0, CacheAll = 1 }

        private object owner;
        private HardwareModel model;
        private DeviceHostTypes startupHost = AutomationRecord.DeviceHostTypes.HostLANStream;

        private JobLoadMode jobLoadingMode = AutomationRecord.JobLoadMode.OnJobSelect;

        private string[] scriptStrings;
        private bool cacheObjects;

        private JobSelectionCollection jobCollection;

        /// <summary>
        /// Captured once in the constructor and passed by ref to every display-name and browsable
        /// update in ManageBrowsableProps.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;
        /// <summary>
        /// Stored only so that Clone can hand it back to the constructor.
        /// </summary>
        private bool canScript = false;

        /// <summary>
        /// Snapshots of the editable state, taken at the end of the constructor. The setters
        /// compare against them to decide whether a value has changed.
        /// </summary>
        private DeviceHostTypes originalStartupHost;
        private JobLoadMode originalJobLoadingMode;
        private bool originalCacheObjects = false;
        private JobSelectionCollection originalJobCollection;
        private String[] originalScriptStrings;

        /// <summary>
        /// Raised by the setters when the current value differs from its snapshot. Only
        /// jobCollectionInvalid is reset in the constructor.
        /// </summary>
        public bool startupHostInvalid = false;
        public bool jobCollectionInvalid = false;
        public bool scriptStringsInvalid = false;

        internal List<FileItem> flashJobs;
        internal List<FileItem> usbJobs;

        #region Constructor and Accessors

        internal AutomationRecord(HardwareModel model, HostTypes startupHost, bool canScript, String[] jobSelectionList, String[] scriptStrings, ref List<FileItem> flashJobs, ref List<FileItem> usbJobs)
          : base()
        {
            // The descriptors must exist before ManageBrowsableProps can rename or hide
            // properties.
            instanceProperties = TypeDescriptor.GetProperties(this);
            // Created before SetSelectionList, which fills this collection through FromArray.
            jobCollection = new JobSelectionCollection(this);

            this.model = model;
            // The setters must run before the snapshots below are taken. The setters compare
            // against the still-default original* fields, so the *Invalid flags they set here are
            // cleared once the snapshots are taken.
            SetStartupHost(startupHost);
            this.canScript = canScript;
            SetSelectionList(jobSelectionList);
            SetScriptStrings(scriptStrings);

            this.originalStartupHost = this.startupHost;
            this.originalJobLoadingMode = this.jobLoadingMode;
            this.originalCacheObjects = this.cacheObjects;
            // Cloned so that later edits to the live collection do not also change the snapshot.
            this.originalJobCollection = this.JobCollection.Clone();
            // SetScriptStrings never leaves the array null (it uses an empty array instead), so
            // Clone here cannot hit a null.
            this.originalScriptStrings = (String[])this.ScriptStrings.Clone();
            // SetSelectionList goes through the load-mode setters while originalJobLoadingMode
            // still holds the default 0 (SingleJob). For example, OnJobSelect compared with
            // SingleJob would leave this flag true, so it is reset once the snapshots are in
            // place.
            this.jobCollectionInvalid = false;

            // Stores the caller's lists themselves rather than copies, so records built by Clone
            // share the same flash and USB job lists.
            this.flashJobs = flashJobs;
            this.usbJobs = usbJobs;
        }

        [Browsable(false)]
        public object Owner { get { return owner; } set { owner = value; } }

        [Browsable(false)]
        public HardwareModel Model { get { return model; } set { model = value; } }

        [Browsable(false)]
        [TypeConverter(typeof(RestrictedHostTypeConverter))]
        [CalriNo.LocalizedStrings.GlobalizedCategory("CAT1,2627")]
        [DisplayName("682")]
        [Description("682")]
        [ReadOnly(false)]
        public RestrictedHostTypes LEC1StartupHost
        {
            get
            {
                switch (startupHost)
                {
                    case DeviceHostTypes.HostLANStream:
                        return RestrictedHostTypes.HostLANStream;

                    case DeviceHostTypes.HostLocalIO:
                        return RestrictedHostTypes.HostLocalIO;

                    // Any stored value outside the two known hosts is shown as the LAN stream
                    // host.
                    default:
                        return RestrictedHostTypes.HostLANStream;
                }
            }
            set
            {
                switch (value)
                {
                    case RestrictedHostTypes.HostLANStream:
                        startupHost = AutomationRecord.DeviceHostTypes.HostLANStream;
                        break;

                    case RestrictedHostTypes.HostLocalIO:
                        startupHost = AutomationRecord.DeviceHostTypes.HostLocalIO;
                        break;

                    default:
                        startupHost = AutomationRecord.DeviceHostTypes.HostLANStream;
                        break;
                }
                // Assigning the snapshot value back clears the flag again.
                startupHostInvalid = (startupHost != originalStartupHost);
            }
        }

        [TypeConverter(typeof(DeviceHostTypeConverter))]
        [ReadOnly(false)]
        [CalriNo.LocalizedStrings.GlobalizedCategory("CAT1,4076")]
        [DisplayName("682")]
        [Description("682")]
        [Browsable(false)]
        public DeviceHostTypes StartupHost
        {
            get { return startupHost; }
            set
            {
                startupHost = value;
                startupHostInvalid = (startupHost != originalStartupHost);
            }
        }

        [Description("2034"), CalriNo.LocalizedStrings.GlobalizedCategory("CAT1,4076"), DisplayName("2034"), Browsable(false), ReadOnly(false)]
        public string[] ScriptStrings
        {
            get { return scriptStrings; }
            set
            {
                scriptStrings = value;
                scriptStringsInvalid = (scriptStrings != originalScriptStrings);
            }
        }

        [Description("4078"), CalriNo.LocalizedStrings.GlobalizedCategory("CAT1,2627"), DisplayName("4078")]
        [TypeConverter(typeof(RestrictedJobLoadModeConverter))]
        [Browsable(false)]
        [ReadOnly(false)]
        public RestrictedJobLoadMode LEC1JobLoadingMode
        {
            get
            {
                switch (jobLoadingMode)
                {
                    case JobLoadMode.OnJobSelect:
                        return RestrictedJobLoadMode.OnJobSelect;

                    case JobLoadMode.CacheAll:
                        return RestrictedJobLoadMode.CacheAll;

                    default:
                        return RestrictedJobLoadMode.OnJobSelect;
                }
            }
            set
            {
                switch (value)
                {
                    case RestrictedJobLoadMode.OnJobSelect:
                        jobLoadingMode = AutomationRecord.JobLoadMode.OnJobSelect;
                        break;

                    case RestrictedJobLoadMode.CacheAll:
                        jobLoadingMode = AutomationRecord.JobLoadMode.CacheAll;
                        break;

                    default:
                        jobLoadingMode = AutomationRecord.JobLoadMode.OnJobSelect;
                        break;
                }
                // The load-mode change is recorded in the shared job-collection flag. This setter
                // does not check the cache or collection snapshots.
                jobCollectionInvalid = (jobLoadingMode != originalJobLoadingMode);
            }
        }

        [TypeConverter(typeof(JobLoadModeConverter))]
        [ReadOnly(false)]
        [CalriNo.LocalizedStrings.GlobalizedCategory("CAT1,4076")]
        [DisplayName("4078")]
        [Description("4078")]
        [Browsable(false)]
        public JobLoadMode JobLoadingMode
        {
            get { return jobLoadingMode; }
            set
            {
                jobLoadingMode = value;
                jobCollectionInvalid = (jobLoadingMode != originalJobLoadingMode);
            }
        }

        [ReadOnly(false)]
        [TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
        [CalriNo.LocalizedStrings.GlobalizedCategory("CAT1,2627")]
        [DisplayName("4080")]
        [Description("4080")]
        [Browsable(false)]
        public bool LEC1CacheObjects
        {
            get { return cacheObjects; }
            set
            {
                cacheObjects = value;
                // Combines the cache, load-mode and collection comparisons, so setting this back to
                // its original value keeps a pending load-mode or collection change.
                jobCollectionInvalid = (cacheObjects != originalCacheObjects) || (jobLoadingMode != originalJobLoadingMode) || (jobCollection != originalJobCollection);
            }
        }

        [TypeConverter(typeof(CalriNo.LocalizedStrings.BooleanYesNoConverter))]
        [CalriNo.LocalizedStrings.GlobalizedCategory("CAT1,4076")]
        [DisplayName("4080")]
        [Description("4080")]
        [Browsable(false)]
        [ReadOnly(false)]
        public bool CacheObjects
        {
            get { return cacheObjects; }
            set
            {
                cacheObjects = value;
                jobCollectionInvalid = (cacheObjects != originalCacheObjects) || (jobLoadingMode != originalJobLoadingMode) || (jobCollection != originalJobCollection);
            }
        }

        /// <summary>
        /// This property and JobCollection are two views of the same collection.
        /// ManageBrowsableProps shows only one of them, depending on the model.
        /// </summary>
        [Description("2643"), DisplayName("2643"), CalriNo.LocalizedStrings.GlobalizedCategory("CAT1,2627"), Browsable(false), ReadOnly(false)]
        public JobSelectionCollection LEC1JobCollection
        {
            get { return jobCollection; }
            set
            {
                jobCollection = value;
                jobCollectionInvalid = (jobCollection != originalJobCollection);
            }
        }

        [Browsable(false), DisplayName("2643"), Description("2643"), CalriNo.LocalizedStrings.GlobalizedCategory("CAT1,4076"), ReadOnly(false)]
        public JobSelectionCollection JobCollection
        {
            get { return jobCollection; }
            set
            {
                jobCollection = value;
                jobCollectionInvalid = (jobCollection != originalJobCollection);
            }
        }

        #endregion

        #region Mode property core functionality
        /// <summary>
        /// Takes the external HostTypes value. Only HostLocalIO maps to local I/O, and every other
        /// value, including unknown ones, becomes the LAN stream host. This writes the field
        /// directly, so it does not touch startupHostInvalid.
        /// </summary>
        private void SetStartupHost(HostTypes startupHost)
        {
            switch (startupHost)
            {
                default:
                    this.startupHost = AutomationRecord.DeviceHostTypes.HostLANStream;
                    break;

                case HostTypes.HostLocalIO:
                    this.startupHost = AutomationRecord.DeviceHostTypes.HostLocalIO;
                    break;
            }
        }

        /// <summary>
        /// Inverse of SetStartupHost, so the two round-trip for the two known hosts. Clone uses
        /// this to rebuild the host.
        /// </summary>
        public HostTypes GetStartupHost()
        {
            HostTypes returnHost;

            switch (startupHost)
            {
                default:
                    returnHost = HostTypes.HostLANStream;
                    break;

                case AutomationRecord.DeviceHostTypes.HostLocalIO:
                    returnHost = HostTypes.HostLocalIO;
                    break;
            }
            return returnHost;
        }

        /// <summary>
        /// Sets both load-mode properties to OnJobSelect first, so a null list, an empty list or an
        /// unrecognised first entry all end in OnJobSelect.
        /// </summary>
        private void SetSelectionList(String[] selectionList)
        {
            LEC1JobLoadingMode = RestrictedJobLoadMode.OnJobSelect;
            JobLoadingMode = JobLoadMode.OnJobSelect;
            if (selectionList == null || selectionList.Length == 0)
            {
                // A null or empty selection list is passed to the collection as null rather than
                // as an array.
                JobCollection.FromArray(null);
                return;
            }

            string mode = String.Copy(selectionList[0]);
            if (mode.Equals("MODE::NOCACHE"))
            {
                LEC1JobLoadingMode = RestrictedJobLoadMode.OnJobSelect;
                JobLoadingMode = JobLoadMode.OnJobSelect;
            }
            else if (mode.Equals("MODE::CACHE"))
            {
                // The restricted property is set before the full one in each branch. For SingleJob
                // this matters, because the restricted setter can only write OnJobSelect, and the
                // full setter then overwrites that with SingleJob.
                LEC1JobLoadingMode = RestrictedJobLoadMode.CacheAll;
                JobLoadingMode = JobLoadMode.CacheAll;
            }
            else if( mode.Equals( "MODE::SINGLE" ) )
            {
                LEC1JobLoadingMode = RestrictedJobLoadMode.OnJobSelect;
                JobLoadingMode = JobLoadMode.SingleJob;
            }

            // The whole array, including any mode token in the first entry, is passed to the
            // collection.
            JobCollection.FromArray(selectionList);
        }

        /// <summary>
        /// Builds the format that SetSelectionList parses: a MODE:: token followed by one name per
        /// job. Clone depends on this round trip.
        /// </summary>
        public String[] GetSelectionList()
        {
            List<string> returnList = new List<string>();

            if (model == HardwareModel.LEC1_Black)
            {//maintain backwards compatibility
                // Reading through the restricted property means a SingleJob setting is written as
                // MODE::NOCACHE for LEC1_Black, so the single-job mode does not survive a round
                // trip on that model.
                switch (LEC1JobLoadingMode)
                {
                    case RestrictedJobLoadMode.OnJobSelect:
                        returnList.Add("MODE::NOCACHE");
                        break;
                    case RestrictedJobLoadMode.CacheAll:
                        returnList.Add("MODE::CACHE");
                        break;
                }
            }
            else
            { //we do things a little differently with the true models
                switch (JobLoadingMode)
                {
                    case JobLoadMode.OnJobSelect:
                        returnList.Add("MODE::NOCACHE");
                        break;
                    case JobLoadMode.CacheAll:
                        returnList.Add("MODE::CACHE");
                        break;
                    case JobLoadMode.SingleJob:
                        returnList.Add("MODE::SINGLE");                
                        break;
                }
            }
            // Each name comes from the job's own GetJobName, given its position. For example, two
            // jobs produce the mode token followed by GetJobName(0) and GetJobName(1).
            for (int i = 0; i < JobCollection.Count; i++)
            {
                returnList.Add(JobCollection[i].GetJobName(i));
            }

            return returnList.ToArray();
        }
        #endregion

        #region Autorun property core functionality
        /// <summary>
        /// Copies the caller's array into a new one so later changes to the argument do not reach
        /// this record. A null or empty argument becomes an empty array, so code such as
        /// ManageBrowsableProps can read Length without a null check.
        /// </summary>
        private void SetScriptStrings(String[] scriptStrings)
        {
            if (scriptStrings == null || scriptStrings.Length == 0)
            {
                this.scriptStrings = new string[0];
                return;
            }

            this.scriptStrings = new String[scriptStrings.Length];
            scriptStrings.CopyTo(this.scriptStrings, 0);
        }

        /// <summary>
        /// Returns the stored array itself rather than a copy. Clone is unaffected because the
        /// constructor copies it again through SetScriptStrings.
        /// </summary>
        public String[] GetScriptStrings()
        {
            return this.scriptStrings;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the record through the constructor using the getter outputs, so the clone's
        /// snapshots equal its starting state and its jobCollectionInvalid flag is false. The owner
        /// is assigned after construction by the object initializer. The flash and USB lists are
        /// shared with this record, not copied.
        /// </summary>
        public AutomationRecord Clone()
        {
            return new AutomationRecord(this.model, this.GetStartupHost(), this.canScript, this.GetSelectionList(), this.GetScriptStrings(), ref this.flashJobs, ref this.usbJobs) { Owner = this.Owner };
        }

        /// <summary>
        /// Compares fields in a fixed order and returns false at the first difference. The argument
        /// must not be null, because its Owner is read at once.
        /// </summary>
        public bool Equals(AutomationRecord src)
        {
            if (src.Owner != this.Owner)
            {
                return false;
            }

            if (src.model != this.model)
            {
                return false;
            }

            if (src.startupHost != this.startupHost)
            {
                return false;
            }

            if (src.jobLoadingMode != this.jobLoadingMode)
            {
                return false;
            }

            if (src.cacheObjects != this.cacheObjects)
            {
                return false;
            }

            if (src.jobCollection != this.jobCollection)
            {
                return false;
            }

            if (src.scriptStrings != this.scriptStrings)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Must be called again after changes to the model, the startup host or the job and script
        /// counts, because each of these changes what the grid shows.
        /// </summary>
        public void ManageBrowsableProps()
        {
            // jobs and script strings
            string msg = LocalizedStrings.LocStr.GetLocStr(2643) + "  (" + Convert.ToString(JobCollection.Count) + ")";
            LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("LEC1JobCollection", msg, ref instanceProperties);
            LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("JobCollection", msg, ref instanceProperties);

            msg = LocalizedStrings.LocStr.GetLocStr(2034) + "  (" + Convert.ToString(ScriptStrings.Length) + ")";
            LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyDisplayName("ScriptStrings", msg, ref instanceProperties);



            // For LEC1_Black the LEC1* variants are shown and their full counterparts are hidden,
            // and the other models do the opposite. In both cases, load mode and caching are shown
            // only when the startup host is local I/O.
            if (model == HardwareModel.LEC1_Black)
            {
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1StartupHost", true, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StartupHost", false, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1JobLoadingMode", this.StartupHost == DeviceHostTypes.HostLocalIO, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobLoadingMode", false, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1CacheObjects", this.StartupHost == DeviceHostTypes.HostLocalIO, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CacheObjects", false, ref instanceProperties);

                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1JobCollection", true, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobCollection", false, ref instanceProperties);
            }
            else
            {
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1StartupHost", false, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StartupHost", true, ref instanceProperties);

                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1JobLoadingMode", false, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobLoadingMode", this.StartupHost == DeviceHostTypes.HostLocalIO, ref instanceProperties);

                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1CacheObjects", false, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CacheObjects", this.StartupHost == DeviceHostTypes.HostLocalIO, ref instanceProperties);

                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LEC1JobCollection", false, ref instanceProperties);
                LocalizedStrings.GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobCollection", true, ref instanceProperties);
            }

            // Each job adjusts its own visible properties, receiving itself wrapped as the single
            // target object of the event arguments.
            foreach (JobSelection js in this.JobCollection)
            {
                LECPropertyEventArgs eventArgs = new LECPropertyEventArgs(new object[] { js }, null, string.Empty);
                js.ManageBrowsableProps(eventArgs);
            }

            // Tells TypeDescriptor that this instance's property information has changed, so it is
            // read again after the renames and visibility changes above.
            TypeDescriptor.Refresh(this);
        }
        #endregion
    }
}
