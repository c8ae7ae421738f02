using System.Drawing;

namespace CalriNo.WinLase.Forms
{
    /// <summary>
    /// Dockable font library window (View > Font Library); it hosts MarkerLib.NET's FontLibrary.
    /// </summary>
    internal class FontLibraryForm : HostedToolForm
    {
        private CalriNo.MarkerLib.NET.FontLibrary fontLibrary;

        internal FontLibraryForm(MainForm parentForm)
            : this(parentForm, new CalriNo.MarkerLib.NET.FontLibrary())
        {
        }

        /// <summary>
        /// This constructor lets one FontLibrary be both handed to the base and kept in the field.
        /// </summary>
        private FontLibraryForm(MainForm parentForm, CalriNo.MarkerLib.NET.FontLibrary fontLibrary)
            : base(parentForm, fontLibrary, 3369, new Size(276, 260))
        {
            this.fontLibrary = fontLibrary;
            // The base constructor's LocalizeStrings ran before this field was set, so
            // LocalizeHosted skipped the library then.
            fontLibrary.LocalizeStrings();
        }

        protected override void LocalizeHosted()
        {
            if (fontLibrary != null)
                fontLibrary.LocalizeStrings();
        }
    }
}
