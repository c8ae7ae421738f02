using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;

using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET {
    /// <summary>
    /// This JobSelection object is the backing data for the job selection, 
    /// or more formally the "Put me on an Input Output Word" functionality.  It has properties like an IO input
    /// address and an IO output address, as well as properties about which device to look for the job on, as well
    /// as the job name.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(JobSelectionConverter))]
    internal sealed class JobSelection : GlobalizedObject {
        #region Members ==================================================================
        internal JobSelectionCollection ownerCollection;
        private string jobName = string.Empty;
        /// <summary>
        /// Defines an array to hold references to our unboxed properties.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;
        private IOJobFileLocation jobLocation;
        private int ioWord;
        #endregion =======================================================================


        /// <summary>
        /// The devices a job file can be looked for on.
        /// </summary>
        public enum IOJobFileLocation {
            /// <summary>
            /// The flash device.
            /// </summary>
            Flash,
            USB,
            NetworkShare0,
            NetworkShare1,
            NetworkShare2,
            NetworkShare3,
            NetworkShare4,
            NetworkShare5,
            NetworkShare6,
            NetworkShare7,
            NetworkShare8,
            NetworkShare9,
            NetworkShare10,
            NetworkShare11,
        }

        #region Constructors =============================================================
        public JobSelection(JobSelectionCollection owner) {
            // Captured once per instance; ManageBrowsableProps changes browsability on this
            // collection, not on the shared type-level one.
            instanceProperties = TypeDescriptor.GetProperties(this);
            ownerCollection = owner;
        }

        public JobSelection(JobSelectionCollection owner, string encodedString, int ioWord) {
            instanceProperties = TypeDescriptor.GetProperties(this);
            ownerCollection = owner;

            // Splitting on ':' turns "FLASH::part" into "FLASH", "" and "part", so the name sits
            // at index 2. A name that itself holds ':' gives more than three pieces and takes the
            // else branch.
            string[] splitString = encodedString.Split(new char[] { ':', ':' });
            if(splitString.Length == 3) {
                this.jobName = splitString[2];
                // Matching is case-sensitive. A three-piece string with an unknown prefix keeps
                // the default location, which is Flash.
                if(splitString[0].Equals("FLASH")) {
                    this.jobLocation = IOJobFileLocation.Flash;
                } else if(splitString[0].Equals("USB")) {
                    this.jobLocation = IOJobFileLocation.USB;
                } else if(splitString[0].Equals("SHARE0")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare0;
                } else if(splitString[0].Equals("SHARE1")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare1;
                } else if(splitString[0].Equals("SHARE2")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare2;
                } else if(splitString[0].Equals("SHARE3")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare3;
                } else if(splitString[0].Equals("SHARE4")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare4;
                } else if(splitString[0].Equals("SHARE5")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare5;
                } else if(splitString[0].Equals("SHARE6")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare6;
                } else if(splitString[0].Equals("SHARE7")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare7;
                } else if(splitString[0].Equals("SHARE8")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare8;
                } else if(splitString[0].Equals("SHARE9")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare9;
                } else if(splitString[0].Equals("SHARE10")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare10;
                } else if(splitString[0].Equals("SHARE11")) {
                    this.jobLocation = IOJobFileLocation.NetworkShare11;
                }
            } else {
                // An empty or malformed string gives an empty name on Flash, the same state
                // GetJobName's empty result parses back to. A null string throws here.
                this.jobName = string.Empty;
                this.jobLocation = IOJobFileLocation.Flash;
            }
            this.ioWord = ioWord;
        }
        #endregion =======================================================================


        #region OverRide Base ============================================================
        public override String ToString() {
            String ret = Convert.ToString(ioWord) + ": ";

            // With no job this yields just the word and separator, e.g. "3: ".
            if(this.JobName.Equals(string.Empty)) {
                return ret;
            } else {
                return ret + IOJobFileLocationConverter.GetDisplayString(this.JobLocation)
                    + "\\" + this.JobName;
            }
        }

        public override bool Equals(object obj) {
            if(obj == null) return false;

            JobSelection otherJS = obj as JobSelection;
            // Comparing as object keeps this a reference check even if an equality operator is
            // overloaded.
            if((object)otherJS == null) return false;

            // Location is ignored, so two selections differing only in device count as equal.
            // GetHashCode stays consistent because it uses ioWord alone.
            return otherJS.ioWord == this.IOWord && otherJS.jobName == this.jobName;
        }

        public override int GetHashCode() {
            return this.ioWord * 2;
        }
        #endregion =======================================================================


        #region Properties ===============================================================
        /// <summary>
        /// Setting JobLocation does not change which job name property is shown; only
        /// ManageBrowsableProps does that.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [CalriNo.LocalizedStrings.GlobalizedCategory("489")]
        [ReadOnly(false)]
        [TypeConverter(typeof(IOJobFileLocationConverter))]
        [DisplayName("491")]
        [Description("491")]
        [MergableProperty(true)]
        /// <summary>
        /// The location that we need to go look for the job at.
        /// </summary>
        public IOJobFileLocation JobLocation {
            get { return jobLocation; }
            set { jobLocation = value; }
        }

        [Browsable(false)]
        [Editor(typeof(DeviceJobEditor), typeof(UITypeEditor))]
        [CalriNo.LocalizedStrings.GlobalizedCategory("489")]
        [ReadOnly(false)]
        [DisplayName("2292")]
        [Description("2292")]
        [MergableProperty(false)]
        /// <summary>
        /// The name of the job to look for on the specified device.
        /// </summary>
        public string JobName {
            get { return jobName; }
            set { jobName = value; }
        }

        [CalriNo.LocalizedStrings.GlobalizedCategory("489")]
        [DisplayName("2292")]
        [Description("2292")]
        [Browsable(false)]
        [ReadOnly(false)]
        [MergableProperty(false)]
        /// <summary>
        /// The name of the job to look for on the specified device.
        /// </summary>
        public string NetworkJobName {
            // Shares the jobName field with JobName. Only one of the two is browsable at a time,
            // so setting either one changes both.
            get { return jobName; }
            set { jobName = value; }
        }

        [Browsable(false)]
        /// <summary>
        /// The IO address that needs to be set high in between jobs
        /// </summary>
        public int IOWord {
            get { return ioWord; }
            set {
                // No range check is made on the word.
                ioWord = value;
            }
        }
        #endregion =======================================================================


        /// <summary>
        /// Copy the obj passed in to the current item.
        /// </summary>
        /// <param name="obj"></param>
        internal void Copy(JobSelection obj) {
            // The owner and property collection are not copied; Clone supplies the owner through
            // the constructor.
            this.jobName = obj.jobName;
            this.jobLocation = obj.jobLocation;
            this.ioWord = obj.ioWord;
        }

        /// <summary>
        /// Clone the object in the class, turn all its properties into a like object.
        /// </summary>
        /// <returns></returns>
        internal JobSelection Clone() {
            JobSelection ret = new JobSelection(ownerCollection);
            ret.Copy(this);
            return ret;
        }


        /// <summary>
        /// Returns a string that represents the JobSelection's job name, and where to get it from
        /// </summary>
        /// <returns></returns>
        internal string GetJobName(int index) {
            // An empty name gives an empty string whatever the location, so the device is not kept
            // for empty selections.
            if(this.jobName.Equals(string.Empty)) return string.Empty;
            
            // The prefixes match the ones the encoded-string constructor parses, e.g.
            // NetworkShare3 with "weld" gives "SHARE3::weld" and parses back the same way.
            string ret = string.Empty;
            switch(this.jobLocation) {
                case IOJobFileLocation.Flash:
                    ret = "FLASH::";
                    break;
                case IOJobFileLocation.USB:
                    ret = "USB::";
                    break;
                case IOJobFileLocation.NetworkShare0:
                    ret = "SHARE0::";
                    break;
                case IOJobFileLocation.NetworkShare1:
                    ret = "SHARE1::";
                    break;
                case IOJobFileLocation.NetworkShare2:
                    ret = "SHARE2::";
                    break;
                case IOJobFileLocation.NetworkShare3:
                    ret = "SHARE3::";
                    break;
                case IOJobFileLocation.NetworkShare4:
                    ret = "SHARE4::";
                    break;
                case IOJobFileLocation.NetworkShare5:
                    ret = "SHARE5::";
                    break;
                case IOJobFileLocation.NetworkShare6:
                    ret = "SHARE6::";
                    break;
                case IOJobFileLocation.NetworkShare7:
                    ret = "SHARE7::";
                    break;
                case IOJobFileLocation.NetworkShare8:
                    ret = "SHARE8::";
                    break;
                case IOJobFileLocation.NetworkShare9:
                    ret = "SHARE9::";
                    break;
                case IOJobFileLocation.NetworkShare10:
                    ret = "SHARE10::";
                    break;
                case IOJobFileLocation.NetworkShare11:
                    ret = "SHARE11::";
                    break;
            }

            return ret + this.jobName;
        }


        /// <summary>
        /// This function is called to determine if the job name we have stored is local on a flash
        /// drive or a USB drive, or if we need to present the job name as a lookup to a knwon network
        /// share or not.
        /// </summary>
        /// <param name="e"></param>
        internal void ManageBrowsableProps(LECPropertyEventArgs e) {
            // Flash and USB show JobName and every share shows NetworkJobName, so exactly one of
            // the two is visible.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobName", this.jobLocation == IOJobFileLocation.Flash ||
                this.jobLocation == IOJobFileLocation.USB, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NetworkJobName", this.jobLocation != IOJobFileLocation.Flash &&
                this.jobLocation != IOJobFileLocation.USB, ref this.instanceProperties);
            // At least one selected object is required, or this index throws. Both are refreshed
            // so the grid reloads the changed browsable flags.
            TypeDescriptor.Refresh(e.selectedObjects[0]);
            TypeDescriptor.Refresh(this);
        }
    }
}
