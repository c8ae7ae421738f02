using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public partial class AboutForm : Form
    {        
        /// <summary>
        /// Stored by the constructor before LocalizeStrings runs, because the version label reads
        /// it there.
        /// </summary>
        string appVersion = string.Empty;

        public AboutForm(string appVersion)
        {
            InitializeComponent();

            // Forces the window handle to exist as soon as the form is built, even before it is
            // shown.
            if (!IsHandleCreated) CreateHandle();

            this.appVersion = appVersion;

            this.LocalizeStrings();
        }

        void LocalizeStrings()
        {
            this.Text = LocStr.GetLocStr(199) + " " + LECLibrary.Instance.AppName;
            this.buttonOK.Text = LocStr.GetLocStr(1);
            this.buttonCopyInfo.Text = LocStr.GetLocStr(3874);
            this.labelProductName.Text = LocStr.GetLocStr(4001) + ": " + LECLibrary.Instance.AppName + " " + LECLibrary.Instance.LicenseDescriptor;
            // The version is appended directly after the localized prefix with no separator, so
            // any spacing must come from one of the two strings.
            this.labelProductVersion.Text = LocStr.GetLocStr(200) + appVersion;
            // The end year is taken from the system clock each time the form is built.
            this.labelCopyright.Text = "Copyright © 1996 - " + DateTime.Now.Year.ToString() + " Contoso Photonics, Inc.";            
            this.labelInstalledProducts.Text = LocStr.GetLocStr(3875);
        }

        /// <summary>
        /// Rebuilds the installed-products list from scratch, so calling it again does not
        /// duplicate entries.
        /// </summary>
        internal void EnumerateProductCodes()
        {
            // Clear the current list of installed products
            this.listBoxInstalledProducts.Items.Clear();

            // Both buffers start null, and each is parsed only if the native call fills it.
            byte[] proCodesCMAct = null;
            byte[] proCodesCMAct32 = null;

            // Get the product codes 
            LECResponse productCodesRes = MarkerLibPInvoke.GetProductCodes(ref proCodesCMAct, 
                                                                           ref proCodesCMAct32);

            switch (productCodesRes)
            {
                case LECResponse.LEC_SUCCESS:
                // Both results share the parsing path, so any buffer the call did fill is still
                // read.
                case LECResponse.LEC_GENERAL_ERROR: // Known to happen when no dongles are attached
                    WinLaseProductCode winLaseProductCode = (WinLaseProductCode)0;
                    int companyCode = 0;
                    int serialNumber = 0;
                    string serialNumberString = string.Empty;

                    // Check both available product codes, 64-bit and 32-bit                    
                    if (proCodesCMAct32 != null)
                    {
                        // Reinterprets the bytes as 32-bit integers, and length / 4 drops any
                        // trailing bytes; for example, 12 bytes give 3 ints read as product code,
                        // company code and serial number.
                        int[] productCodeBuffer = new int[(int)(proCodesCMAct32.Length / 4)];
                        System.Buffer.BlockCopy(proCodesCMAct32, 0, productCodeBuffer, 0, proCodesCMAct32.Length);

                        winLaseProductCode = (WinLaseProductCode)productCodeBuffer[0];
                        companyCode = productCodeBuffer[1];
                        serialNumber = productCodeBuffer[2];

                        // For example, company code 5 and serial 1234 give "5-1234".
                        serialNumberString = Convert.ToString(companyCode) + "-" + Convert.ToString(serialNumber);

                        // If the product codes represent a known value
                        if (Enum.IsDefined(typeof(WinLaseProductCode), winLaseProductCode))
                        {
                            // Entries from the 32-bit buffer are flagged as hardlock and listed
                            // first, while codes the enum does not define are not listed.
                            this.listBoxInstalledProducts.Items.Add(new ProductCodeRecord(winLaseProductCode.ToString(), winLaseProductCode, serialNumberString, true));
                        }
                    }

                    if (proCodesCMAct != null)
                    {
                        int[] productCodeBuffer = new int[(int)(proCodesCMAct.Length / 4)];
                        System.Buffer.BlockCopy(proCodesCMAct, 0, productCodeBuffer, 0, proCodesCMAct.Length);

                        winLaseProductCode = (WinLaseProductCode)productCodeBuffer[0];
                        companyCode = productCodeBuffer[1];
                        serialNumber = productCodeBuffer[2];

                        serialNumberString = Convert.ToString(companyCode) + "-" + Convert.ToString(serialNumber);

                        // If the product codes represent a known value
                        if (Enum.IsDefined(typeof(WinLaseProductCode), winLaseProductCode))
                        {
                            // Entries from the other buffer are flagged as not hardlock.
                            this.listBoxInstalledProducts.Items.Add(new ProductCodeRecord(winLaseProductCode.ToString(), winLaseProductCode, serialNumberString, false));
                        }
                    }

                    break;

                // The failure entry is a plain string, so selecting it leaves Copy Info disabled.
                default:
                    // Not really a product code, but a failure to obtain the product code
                    this.listBoxInstalledProducts.Items.Add(LocStr.GetLocStr(2975) + " " + productCodesRes.ToString());
                    break;
            }
        }

        private void listBoxInstalledProducts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The type test is what keeps failure strings from enabling the copy.
            this.buttonCopyInfo.Enabled = this.listBoxInstalledProducts.SelectedItem is ProductCodeRecord;
        }

        private void buttonCopyInfo_Click(object sender, EventArgs e)
        {
            if (!(this.listBoxInstalledProducts.SelectedItem is ProductCodeRecord))
                return;

            ProductCodeRecord pcr = this.listBoxInstalledProducts.SelectedItem as ProductCodeRecord;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = LocStr.GetLocStr(81);
            // The suggested file name is the enum name of the product code.
            sfd.FileName = pcr.productCode.ToString();
            sfd.Filter = "Text Files|*.txt";

            if (sfd.ShowDialog() != DialogResult.OK)
                return;

            // The hardlock flag picks the license type text, which is spelled differently from the
            // list display.
            string hardlockType = "CMAct";

            if (pcr.hardlock)
                hardlockType = "CMStick";

            string[] text = new string[]
            {
                "License Name: " + pcr.name,
                "Product Code: " + pcr.productCode.ToString(),
                "Serial Number: " + pcr.serialNumber,
                "License Type: " + hardlockType,
            };

            // Writes four lines, one per field of the selected record.
            File.WriteAllLines(sfd.FileName, text);
        }

        /// <summary>
        /// Holds one parsed license; the list box shows it through ToString.
        /// </summary>
        private class ProductCodeRecord
        {
            public string name = string.Empty;
            public WinLaseProductCode productCode;
            public string serialNumber = string.Empty;
            public bool hardlock;

            public ProductCodeRecord(string name, WinLaseProductCode productCode, string serialNumber, bool hardlock)
            {
                this.name = name;
                this.productCode = productCode;
                this.serialNumber = serialNumber;
                this.hardlock = hardlock;
            }

            /// <summary>
            /// Builds the list text, for example "Name (CmAct) 5-1234".
            /// </summary>
            public override string ToString()
            {
                string result = this.name;

                // Add the hardlock type
                if (this.hardlock)
                    result += " (CmStick)";
                else
                    result += " (CmAct)";
                
                // Add the product code and S/N
                result += " " + this.serialNumber;

                return result;
            }
        }        
    }
}
