/*
 * Holds a device's editable friendly name next to the name it started with. Edits are cut to 20
 * characters, and a flag records whether the result differs from the original. Clone and Equals
 * use the current name.
 */
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;


namespace CalriNo.MarkerLib.NET
{
    internal sealed class PCIeNameRecord : GlobalizedObject
    {
        private PropertyDescriptorCollection instanceProperties;

        internal string deviceName;

        internal string originalFriendlyName;

        public bool friendlyNameInvalid;

        private object owner;

        private string friendlyName = string.Empty;

        /// <summary>
        /// Unlike the setter, the constructor stores friendlyName as given, without cutting it to
        /// 20 characters.
        /// </summary>
        public PCIeNameRecord(string deviceName, string friendlyName)
        {
            instanceProperties = TypeDescriptor.GetProperties(this);

            this.deviceName = deviceName;
            this.friendlyName = friendlyName;
            originalFriendlyName = friendlyName;
        }

        public override string ToString()
        {
            return this.deviceName;
        }

        [Browsable(false)]
        public object Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        [GlobalizedCategory("CAT1,219"),
        DisplayName("219"),
        Description("219"),
        Browsable(true),
        ReadOnly(false)]
        public string FriendlyName
        {
            get { return friendlyName; }

            set
            {
                friendlyName = value;

                // Truncation happens before the comparison below, so a 25-character entry whose
                // first 20 characters match the original leaves the flag false.
                if (friendlyName.Length > 20)
                {
                    friendlyName = friendlyName.Substring(0, 20);
                }

                friendlyNameInvalid = friendlyName != originalFriendlyName;
            }
        }

        /// <summary>
        /// The copy takes the current name as its original, so its friendlyNameInvalid starts
        /// false.
        /// </summary>
        public PCIeNameRecord Clone()
        {
            PCIeNameRecord pcie = new PCIeNameRecord(deviceName, friendlyName);

            pcie.Owner = this.Owner;

            return pcie;
        }

        /// <summary>
        /// Compares Owner by reference and the current names with ordinal string equality;
        /// deviceName and the original are not compared.
        /// </summary>
        public bool Equals(PCIeNameRecord src)
        {
            if (src.Owner != Owner)
            {
                return false;
            }

            if (src.friendlyName != this.friendlyName)
            {
                return false;
            }
            
            return true;
        }

        public void ManageBrowsableProps()
        {

        }
    }
}
