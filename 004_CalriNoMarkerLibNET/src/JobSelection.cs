/*
 * Holds one I/O job assignment: an I/O word number, a storage location and a job name, edited in a
 * property grid. It is stored as a compact "LOCATION::Name" string. The three-argument constructor
 * parses that string and GetJobName builds it back, so their two location tables must stay in
 * step. Equality and hashing use only the I/O word and the name. Clone and Copy duplicate the
 * three values under the same owner collection, and ManageBrowsableProps switches which name
 * property is visible as the location changes.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECUtilities;

namespace CalriNo.MarkerLib.NET
{
    #region JobSelection
    [TypeConverter(typeof(JobSelectionConverter))]
    internal sealed class JobSelection : GlobalizedObject
    {
        /// <summary>
        /// Each value maps one-to-one to a prefix: FLASH, USB, or SHARE0 to SHARE11, in both the
        /// parsing constructor and GetJobName.
        /// </summary>
        public enum IOJobFileLocation : int
        {
            Flash           = 0,
            USB             = 1,
            NetworkShare0   = 2,
            NetworkShare1   = 3,
            NetworkShare2   = 4,
            NetworkShare3   = 5,
            NetworkShare4   = 6,
            NetworkShare5   = 7,
            NetworkShare6   = 8,
            NetworkShare7   = 9,
            NetworkShare8   = 10,
            NetworkShare9   = 11,
            NetworkShare10  = 12,
            NetworkShare11  = 13
        }
        /// <summary>
        /// Captured per instance at construction; ManageBrowsableProps edits the Browsable flags
        /// inside it.
        /// </summary>
        private System.ComponentModel.PropertyDescriptorCollection instanceProperties;

        // These are here only for the PCL to XML encoding to the viewer control cache
        // They should not be used for anything else
        internal JobSelectionCollection ownerCollection;

        /// <summary>
        /// Holds Flash (value 0) until it is set, including when the parser meets a prefix it does
        /// not know.
        /// </summary>
        private IOJobFileLocation jobLocation;
        [TypeConverter(typeof(IOJobFileLocationConverter)), MergableProperty(true),
        GlobalizedCategory("489"), DisplayName("491"), Description("491"), Browsable(true), ReadOnly(false)]
        public IOJobFileLocation JobLocation
        {
            get { return jobLocation; }
            set { jobLocation = value; }
        }

        private string jobName = string.Empty;
        /// <summary>
        /// Visible for Flash and USB, using the device job editor. NetworkJobName exposes the same
        /// field as a plain text box for shares.
        /// </summary>
        [GlobalizedCategory("489"), DisplayName("2292"), Description("2292"), Browsable(false), ReadOnly(false), MergableProperty(false),
        Editor(typeof(DeviceJobEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string JobName
        {
            get { return jobName; }
            set { jobName = value; }
        }
        /// <summary>
        /// This is just a copy of the JobName property with a different display name. This is just to make the edit box show up
        /// when using a network file location, rather then a drop down selector box.
        /// </summary>
        [GlobalizedCategory("489"), DisplayName("2292"), Description("2292"), Browsable(false), ReadOnly(false), MergableProperty(false)]
        public string NetworkJobName
        {
            get { return jobName; }
            set { jobName = value; }
        }

        /// <summary>
        /// The I/O word this job is bound to. It starts the ToString text and alone drives
        /// GetHashCode.
        /// </summary>
        private int ioWord;
        [Browsable(false)]
        public int IOWord
        {
            get { return ioWord; }
            set { ioWord = value; }
        }

        /* Data Format:
         FLASH::JobA
         FLASH::           //No job selection. Load from IO
         SHARE0::JobB      //Share0
         SHARE1::JobA      //Share1
         ...
         SHARE9::JobA      //Share9
         USB::JobA         //USB Port
        */
        public JobSelection(JobSelectionCollection owner)
        {
            // Fetched for this instance so ManageBrowsableProps can later change property
            // visibility on it.
            this.instanceProperties = System.ComponentModel.TypeDescriptor.GetProperties(this);
            this.ownerCollection = owner;
        }

        public JobSelection(JobSelectionCollection owner, string encodedString, int ioWord)
        {
            this.instanceProperties = System.ComponentModel.TypeDescriptor.GetProperties(this);
            this.ownerCollection = owner;
            // Both separators are ':', so "FLASH::JobA" splits into "FLASH", "" and "JobA". The
            // empty middle entry is why a well-formed string gives exactly three parts.
            string[] parsedStrings = encodedString.Split(':', ':');
            // Any other count falls to the else branch and resets to Flash with no name. For
            // example, ":" gives two parts, and a name containing ':' gives more than three.
            if (parsedStrings.Length == 3)
            {
                // "FLASH::" yields an empty third part, so the name is empty, meaning no job is
                // chosen.
                this.jobName = parsedStrings[2];
                // Matching is exact and case sensitive. An unmatched prefix keeps the name but
                // leaves the location at its current value, which is Flash for a new object.
                if (parsedStrings[0].Equals("FLASH"))
                    this.jobLocation = IOJobFileLocation.Flash;
                else if (parsedStrings[0].Equals("USB"))
                    this.jobLocation = IOJobFileLocation.USB;
                else if (parsedStrings[0].Equals("SHARE0"))
                    this.jobLocation = IOJobFileLocation.NetworkShare0;
                else if (parsedStrings[0].Equals("SHARE1"))
                    this.jobLocation = IOJobFileLocation.NetworkShare1;
                else if (parsedStrings[0].Equals("SHARE2"))
                    this.jobLocation = IOJobFileLocation.NetworkShare2;
                else if (parsedStrings[0].Equals("SHARE3"))
                    this.jobLocation = IOJobFileLocation.NetworkShare3;
                else if (parsedStrings[0].Equals("SHARE4"))
                    this.jobLocation = IOJobFileLocation.NetworkShare4;
                else if (parsedStrings[0].Equals("SHARE5"))
                    this.jobLocation = IOJobFileLocation.NetworkShare5;
                else if (parsedStrings[0].Equals("SHARE6"))
                    this.jobLocation = IOJobFileLocation.NetworkShare6;
                else if (parsedStrings[0].Equals("SHARE7"))
                    this.jobLocation = IOJobFileLocation.NetworkShare7;
                else if (parsedStrings[0].Equals("SHARE8"))
                    this.jobLocation = IOJobFileLocation.NetworkShare8;
                else if (parsedStrings[0].Equals("SHARE9"))
                    this.jobLocation = IOJobFileLocation.NetworkShare9;
                else if (parsedStrings[0].Equals("SHARE10"))
                    this.jobLocation = IOJobFileLocation.NetworkShare10;
                else if (parsedStrings[0].Equals("SHARE11"))
                    this.jobLocation = IOJobFileLocation.NetworkShare11;
            }
            else // String is empty ':'
            {
                this.jobName = string.Empty;
                this.jobLocation = IOJobFileLocation.Flash;
            }
            // Stored whichever branch ran.
            this.ioWord = ioWord;
        }

        public override string ToString()
        {
            // For example, ioWord 3 with an empty name gives "3: ". With the name JobA it gives
            // "3: ", then the location's display text, a backslash and "JobA".
            string str = Convert.ToString(this.ioWord) + ": ";
            if (this.JobName.Equals(string.Empty))
                return str;
            return str + IOJobFileLocationConverter.GetDisplayString(this.JobLocation) + "\\" + this.JobName;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            JobSelection jobSelection = obj as JobSelection;
            if ((object) jobSelection == null)
                return false;

            // Location is not compared, so two selections with the same I/O word and name on
            // different locations count as equal.
            return jobSelection.ioWord == this.IOWord && jobSelection.jobName == this.jobName;
        }

        public override int GetHashCode()
        {
            // Equal objects always share ioWord, so this hash stays consistent with Equals. All
            // selections on one I/O word land in the same bucket.
            return this.ioWord * 2;
        }

        /// <summary>
        /// Copies from passed JobSelection
        /// </summary>
        internal void Copy(JobSelection obj)
        {
            // Copies only the three data fields. ownerCollection and the descriptor set stay as
            // they are on this object.
            this.jobName = obj.jobName;
            this.jobLocation = obj.jobLocation;
            this.ioWord = obj.ioWord;
        }

        internal JobSelection Clone()
        {
            // The new object gets its own descriptor set from the constructor, then takes the
            // three values through Copy.
            JobSelection cloneJobSelection = new JobSelection(this.ownerCollection);
            cloneJobSelection.Copy(this);
            return cloneJobSelection;
        }

        /* Data Format:
         FLASH::JobA
         FLASH::           //No job selection. Load from IO
         SHARE0::JobB      //Share0
         SHARE1::JobA      //Share1
         ...
         SHARE9::JobA      //Share9
         USB::JobA         //USB Port
        */
        internal string GetJobName(int index)
        {
            // An empty name gives an empty string whatever the location, not "FLASH::".
            if (this.jobName.Equals(string.Empty))
                return string.Empty;

            string locationName = string.Empty;
            // These prefixes must match the strings tested in the parsing constructor, or a saved
            // selection would not read back to the same location. For example, NetworkShare2 with
            // JobB gives "SHARE2::JobB".
            switch (this.jobLocation)
            {
                case JobSelection.IOJobFileLocation.Flash:
                    locationName = "FLASH::";
                    break;
                case JobSelection.IOJobFileLocation.USB:
                    locationName = "USB::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare0:
                    locationName = "SHARE0::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare1:
                    locationName = "SHARE1::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare2:
                    locationName = "SHARE2::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare3:
                    locationName = "SHARE3::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare4:
                    locationName = "SHARE4::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare5:
                    locationName = "SHARE5::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare6:
                    locationName = "SHARE6::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare7:
                    locationName = "SHARE7::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare8:
                    locationName = "SHARE8::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare9:
                    locationName = "SHARE9::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare10:
                    locationName = "SHARE10::";
                    break;
                case JobSelection.IOJobFileLocation.NetworkShare11:
                    locationName = "SHARE11::";
                    break;
            }
            return locationName + this.jobName;
        }

        /// <summary>
        /// This function handles making the JobName property show up and the NetworkJobname property disappear
        /// depending on if the passed parameter is a network location selection or not
        /// </summary>
        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // Flash and USB show JobName, and every other location shows NetworkJobName, so
            // exactly one of the two is browsable at a time.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("JobName", this.JobLocation == IOJobFileLocation.Flash || this.JobLocation == IOJobFileLocation.USB, ref this.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("NetworkJobName", this.JobLocation != IOJobFileLocation.Flash && this.JobLocation != IOJobFileLocation.USB, ref this.instanceProperties);
            // Refreshing the first selected grid object and this instance makes the grid rebuild
            // with the new visibility. e.selectedObjects must hold at least one item, or this
            // indexing throws.
            TypeDescriptor.Refresh(e.selectedObjects[0]);
            TypeDescriptor.Refresh(this);
        }
    }
    #endregion
}
