/*
 * Holds the settings for one command link of the task dialog: its text, whether it shows the
 * elevation shield, and the DialogResult returned when that link is clicked.
 */
using System;
using System.Windows.Forms;

namespace CalriNo.LECDefinitions
{
    public sealed class CommandLinkRecord
    {
        private string linkText = String.Empty;
        private bool useElevationIcon;
        private DialogResult linkDialogResult;
        private string linkTextPrepend = String.Empty;

        /// <summary>
        /// Arguments are stored as given with no checks, so a null text replaces the empty default.
        /// </summary>
        public CommandLinkRecord(string linkText, bool useElevationIcon, DialogResult dr, string linkTextPrepend)
        {
            this.linkText = linkText;
            this.useElevationIcon = useElevationIcon;
            this.linkDialogResult = dr;
            this.linkTextPrepend = linkTextPrepend;
        }

        public string LinkText
        {
            get { return linkText; }
            set { linkText = value; }
        }

        public bool UseElevationIcon
        {
            get { return useElevationIcon; }
            set { useElevationIcon = value; }
        }

        public DialogResult LinkDialogResult
        {
            get { return linkDialogResult; }
            set { linkDialogResult = value; }
        }

        public string LinkTextPrepend
        {
            get { return linkTextPrepend; }
            set { linkTextPrepend = value; }
        }
    }
}
