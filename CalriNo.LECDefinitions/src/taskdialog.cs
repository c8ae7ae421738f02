/*
 * Shows a Windows API Code Pack task dialog through MessageBox-style Show overloads that return a
 * WinForms DialogResult. The shorter overloads pass empty texts, false flags and no command links
 * to the full overload. That overload builds a new TaskDialog, adds either up to three command
 * links or standard buttons, maps the icons, shows it modally, copies back the footer checkbox
 * state and disposes it. The dialog and the per-link results live in static fields shared with the
 * click handlers, so a handler only acts correctly while its own dialog is the one held in td.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace CalriNo.LECDefinitions
{
    public static class taskdialog
    {
        /// <summary>
        /// Written by whichever command-link handler fires and returned by the full Show overload
        /// when links were supplied.
        /// </summary>
        private static DialogResult commandLinkDialogResult;

        /// <summary>
        /// Results configured for links 0, 1 and 2 during setup; the matching handler copies one
        /// into commandLinkDialogResult.
        /// </summary>
        private static DialogResult commandLink0DialogResult;

        private static DialogResult commandLink1DialogResult;

        private static DialogResult commandLink2DialogResult;

        /// <summary>
        /// The dialog being shown. It is static so the click handlers can close it, which allows
        /// only one dialog at a time.
        /// </summary>
        private static TaskDialog td;

        /// <summary>
        /// Plain message-box form with no sub-text, footer, details or command links; the footer
        /// checkbox result goes to a local and is discarded.
        /// </summary>
        public static DialogResult Show(IntPtr handle, string title, string mainMsg, MessageBoxButtons buttons, MessageBoxIcon mainIcon)
        {
            bool footerCheckBoxCheckedDummy = false;
            return Show(handle, title, mainMsg, "", "", ref footerCheckBoxCheckedDummy, "", "", "", "", false, buttons, mainIcon, MessageBoxIcon.None, null);
        }

        /// <summary>
        /// Same as the plain form, with sub-text added below the main instruction.
        /// </summary>
        public static DialogResult Show(IntPtr handle, string title, string mainMsg, string subMsg, MessageBoxButtons buttons, MessageBoxIcon mainIcon)
        {
            bool footerCheckBoxCheckedDummy = false;
            return Show(handle, title, mainMsg, subMsg, "", ref footerCheckBoxCheckedDummy, "", "", "", "", false, buttons, mainIcon, MessageBoxIcon.None, null);
        }        

        /// <summary>
        /// Adds an expandable details section and optional command links; links, when present,
        /// replace the standard buttons.
        /// </summary>
        public static DialogResult Show(IntPtr handle, string title, string mainMsg, string subMsg, string detailsExpandedText,
                                        string detailsExpandedLabel, string detailsCollapsedLabel, bool detailsExpanded, MessageBoxButtons xpButtons,
                                        MessageBoxIcon mainIcon, List<CommandLinkRecord> commandLinkList)
        {
            bool footerCheckBoxCheckedDummy = false;
            return Show(handle, title, mainMsg, subMsg, "", ref footerCheckBoxCheckedDummy, "", detailsExpandedText,
                        detailsExpandedLabel, detailsCollapsedLabel, detailsExpanded, xpButtons, mainIcon, MessageBoxIcon.None, commandLinkList);
        }         

        /// <summary>
        /// Adds a footer with a checkbox; footerCheckBoxChecked sets the checkbox's starting state
        /// and receives its final state after the dialog closes.
        /// </summary>
        public static DialogResult Show(IntPtr handle, string title, string mainMsg, string subMsg, string footerCheckBoxText,
                                        ref bool footerCheckBoxChecked, string footerText, MessageBoxButtons buttons, MessageBoxIcon mainIcon,
                                        MessageBoxIcon footerIcon)
        {
            return Show(handle, title, mainMsg, subMsg, footerCheckBoxText, ref footerCheckBoxChecked,
                           footerText, "", "", "", false, buttons, mainIcon, footerIcon, null);
        }

        public static DialogResult Show(IntPtr handle, string title, string mainMsg, string subMsg, string footerCheckBoxText,
                                        ref bool footerCheckBoxChecked, string footerText, string detailsExpandedText,
                                        string detailsExpandedLabel, string detailsCollapsedLabel, bool detailsExpanded,
                                        MessageBoxButtons buttons, MessageBoxIcon mainIcon, MessageBoxIcon footerIcon,
                                        List<CommandLinkRecord> commandLinkList)
        {
            // Only the first three list entries become links; any further records are ignored.
            TaskDialogCommandLink tdc0;
            TaskDialogCommandLink tdc1;
            TaskDialogCommandLink tdc2;

            td = new TaskDialog();

            td.OwnerWindowHandle = handle;

            td.StartupLocation = TaskDialogStartupLocation.CenterOwner;

            // With Cancelable false, Escape and the title-bar close button work only when a Cancel
            // button is present, so a command-link dialog ends only through one of its links.
            td.Cancelable = false;

            td.Caption = title;

            td.InstructionText = mainMsg;

            td.Text = subMsg;

            td.FooterCheckBoxText = footerCheckBoxText;

            // Seeds the checkbox from the caller's value; the final state is read back after Show.
            td.FooterCheckBoxChecked = footerCheckBoxChecked;

            td.FooterText = footerText;

            td.DetailsExpandedText = detailsExpandedText;

            td.DetailsExpandedLabel = detailsExpandedLabel;

            td.DetailsCollapsedLabel = detailsCollapsedLabel;

            td.DetailsExpanded = detailsExpanded;


            // A non-empty list switches the dialog to command links, and the buttons argument is
            // then ignored.
            if (commandLinkList != null && commandLinkList.Count > 0)
            {
                // Each link gets a fixed name and its own handler, and its result is copied to a
                // static before the dialog opens so the handler can hand it back.
                tdc0 = new TaskDialogCommandLink("commandlink0", commandLinkList[0].LinkText);
                tdc0.Click += new EventHandler(commandlink0_Click);
                tdc0.UseElevationIcon = commandLinkList[0].UseElevationIcon;
                commandLink0DialogResult = commandLinkList[0].LinkDialogResult;
                td.Controls.Add(tdc0);

                if (commandLinkList.Count > 1)
                {
                    tdc1 = new TaskDialogCommandLink("commandlink1", commandLinkList[1].LinkText);
                    tdc1.Click += new EventHandler(commandlink1_Click);
                    tdc1.UseElevationIcon = commandLinkList[1].UseElevationIcon;
                    commandLink1DialogResult = commandLinkList[1].LinkDialogResult;
                    td.Controls.Add(tdc1);
                }

                if (commandLinkList.Count > 2)
                {
                    tdc2 = new TaskDialogCommandLink("commandlink2", commandLinkList[2].LinkText);
                    tdc2.Click += new EventHandler(commandlink2_Click);
                    tdc2.UseElevationIcon = commandLinkList[2].UseElevationIcon;
                    commandLink2DialogResult = commandLinkList[2].LinkDialogResult;
                    td.Controls.Add(tdc2);
                }
            }
            else
            {
                // Any button set not listed here leaves StandardButtons at the dialog's default.
                switch (buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                        td.StandardButtons = TaskDialogStandardButtons.Ok | TaskDialogStandardButtons.Retry | TaskDialogStandardButtons.Cancel;
                        break;
                    case MessageBoxButtons.OK:
                        td.StandardButtons = TaskDialogStandardButtons.Ok;
                        break;
                    case MessageBoxButtons.OKCancel:
                        td.StandardButtons = TaskDialogStandardButtons.Ok | TaskDialogStandardButtons.Cancel;
                        break;
                    case MessageBoxButtons.RetryCancel:
                        td.StandardButtons = TaskDialogStandardButtons.Retry | TaskDialogStandardButtons.Cancel;
                        break;
                    case MessageBoxButtons.YesNo:
                        td.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        td.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No | TaskDialogStandardButtons.Cancel;
                        break;
                }
            }

            // Hand becomes Error, Asterisk and Question both become Information, and Exclamation
            // becomes Warning. Error, Stop, Information and Warning share values with these and
            // map the same way, and anything else gives no icon.
            switch (mainIcon)
            {
                case MessageBoxIcon.Hand:
                    td.Icon = TaskDialogStandardIcon.Error;
                    break;
                case MessageBoxIcon.Asterisk:
                    td.Icon = TaskDialogStandardIcon.Information;
                    break;
                case MessageBoxIcon.None:
                    td.Icon = TaskDialogStandardIcon.None;
                    break;
                case MessageBoxIcon.Question:
                    td.Icon = TaskDialogStandardIcon.Information;
                    break;
                case MessageBoxIcon.Exclamation:
                    td.Icon = TaskDialogStandardIcon.Warning;
                    break;
                default:
                    td.Icon = TaskDialogStandardIcon.None;
                    break;
            }

            // The footer icon uses the same mapping as the main icon.
            switch (footerIcon)
            {
                case MessageBoxIcon.Hand:
                    td.FooterIcon = TaskDialogStandardIcon.Error;
                    break;
                case MessageBoxIcon.Asterisk:
                    td.FooterIcon = TaskDialogStandardIcon.Information;
                    break;
                case MessageBoxIcon.None:
                    td.FooterIcon = TaskDialogStandardIcon.None;
                    break;
                case MessageBoxIcon.Question:
                    td.FooterIcon = TaskDialogStandardIcon.Information;
                    break;
                case MessageBoxIcon.Exclamation:
                    td.FooterIcon = TaskDialogStandardIcon.Warning;
                    break;
                default:
                    td.FooterIcon = TaskDialogStandardIcon.None;
                    break;
            }

            // Blocks until the dialog closes; a command-link handler runs during this call and
            // closes the dialog, which makes Show return.
            TaskDialogResult tdResult = td.Show();

            // A null checkbox state counts as unchecked; it is read before Dispose.
            footerCheckBoxChecked = (td.FooterCheckBoxChecked.HasValue && td.FooterCheckBoxChecked.Value);

            td.Dispose();

            // With links present, the result comes from the handler that fired, not from tdResult.
            if (commandLinkList != null && commandLinkList.Count > 0)
            {
                return commandLinkDialogResult;
            }
            else
            {
                // Close, CustomButtonClicked, None and any unlisted value all become
                // DialogResult.None.
                switch (tdResult)
                {
                    case TaskDialogResult.Cancel:
                        return DialogResult.Cancel;
                    case TaskDialogResult.Close:
                        return DialogResult.None;
                    case TaskDialogResult.CustomButtonClicked:
                        return DialogResult.None;
                    case TaskDialogResult.No:
                        return DialogResult.No;
                    case TaskDialogResult.None:
                        return DialogResult.None;
                    case TaskDialogResult.Ok:
                        return DialogResult.OK;
                    case TaskDialogResult.Retry:
                        return DialogResult.Retry;
                    case TaskDialogResult.Yes:
                        return DialogResult.Yes;
                    default:
                        return DialogResult.None;
                }
            }
        }

        /// <summary>
        /// Records link 0's configured result, then closes the dialog so td.Show returns.
        /// </summary>
        private static void commandlink0_Click(object sender, EventArgs e)
        {
            commandLinkDialogResult = commandLink0DialogResult;
            td.Close();
        }

        /// <summary>
        /// Same as commandlink0_Click, for link 1.
        /// </summary>
        private static void commandlink1_Click(object sender, EventArgs e)
        {
            commandLinkDialogResult = commandLink1DialogResult;
            td.Close();
        }

        /// <summary>
        /// Same as commandlink0_Click, for link 2.
        /// </summary>
        private static void commandlink2_Click(object sender, EventArgs e)
        {
            commandLinkDialogResult = commandLink2DialogResult;
            td.Close(); 
        }
    }
}
