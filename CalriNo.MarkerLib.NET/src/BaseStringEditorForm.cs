/*
 * Edits the string of a text or barcode object in a dialog, and the caller reads the result back
 * afterwards. The caller builds the form with the object, sets EditingMode and CodeType or
 * FaceName, calls SetText, and shows the form. Afterwards it reads GetText, CodeType, SelectedFont
 * and Justification. Every non-empty text change is checked through LECLibrary.Instance. Barcode
 * objects go to barcode validation with the symbology chosen in the combo, and other objects go to
 * text validation. The error message is shown on the bottom panel through the ErrorProvider, and
 * Apply is enabled only when the last check succeeded. The font and symbology combos fill their
 * lists only when they drop down.
 */
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    // This is the form used to edit strings (including text and barcodes) either from 
    // the object property group or from the contextc menu edit command
    internal class BaseStringEditorForm : Form
    {
        #region Local Definitions
        /// <summary>
        /// Picks which toolbar items the EditingMode setter shows. Both locked modes hide the font
        /// and symbology combos and the justify buttons, so only the character map button is left.
        /// </summary>
        internal enum EditMode
        {
            Barcode,
            Font,
            BarcodeLocked,
            FontLocked
        }
        #endregion

        #region Local Variables
        /// <summary>
        /// Kept so that GetText can return it when the text box has been emptied.
        /// </summary>
        private string originalText = string.Empty;
        /// <summary>
        /// Starts at CodeAuto and changes through the CodeType setter or when the symbology
        /// drop-down closes.
        /// </summary>
        private BarcodeType codeType = BarcodeType.CodeAuto;
        private InstalledFont selectedFont = new InstalledFont();
        /// <summary>
        /// Starts as left and is applied to the text box and the buttons when the form is first
        /// shown.
        /// </summary>
        private SimpleJustification justification = SimpleJustification.s_JustifyLeft;
        /// <summary>
        /// Its runtime type picks the validator: an LECBarcode is checked as a barcode, and
        /// anything else as plain text.
        /// </summary>
        private LECBase baseObj;
        #endregion

        #region Constructors
        internal BaseStringEditorForm(LECBase obj)
        {
            InitializeComponent();
            // Forces the window handle to exist now rather than when the form is first shown.
            if (!this.IsHandleCreated)
                this.CreateHandle();
            baseObj = obj;
            // Clears the sample error text that InitializeComponent places on panelBottom, so the
            // dialog opens with no error icon.
            errorProvider.SetError(this.panelBottom, string.Empty);
            LocalizeStrings();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set the form editing mode:
        /// Font mode set the editor to Text\font editing mode
        /// Bar mode set the editor to barcode editing mode
        /// FontLocked mode set the editor to Text mode and LOCK the font name
        /// BarLocked mode set the editor to barcode mode and LOCK the barcode symbology
        /// </summary>
        internal EditMode EditingMode
        {
            // Write-only, and it changes visibility only. An undefined value reaches the default
            // case and leaves the toolbar as it was.
            set
            {
                switch (value)
                {
                    case EditMode.Font:
                        {
                            toolStripComboBoxFontList.Visible = true;
                            toolStripComboBoxBarcodeList.Visible = false;
                            toolStripSeparator1.Visible = true;
                            toolStripButtonLeftJustify.Visible = true;
                            toolStripButtonCenterJustify.Visible = true;
                            toolStripButtonRightJustify.Visible = true;
                            toolStripSeparator2.Visible = true;
                            toolStripButtonStartCharacterMap.Visible = true;
                        } break;
                    case EditMode.Barcode:
                        {
                            toolStripComboBoxFontList.Visible = false;
                            toolStripComboBoxBarcodeList.Visible = true;
                            toolStripSeparator1.Visible = false;
                            toolStripButtonLeftJustify.Visible = false;
                            toolStripButtonCenterJustify.Visible = false;
                            toolStripButtonRightJustify.Visible = false;
                            toolStripSeparator2.Visible = true;
                            toolStripButtonStartCharacterMap.Visible = true;
                        } break;
                    case EditMode.FontLocked:
                    case EditMode.BarcodeLocked:
                        {
                            toolStripComboBoxFontList.Visible = false;
                            toolStripComboBoxBarcodeList.Visible = false;
                            toolStripSeparator1.Visible = false;
                            toolStripButtonLeftJustify.Visible = false;
                            toolStripButtonCenterJustify.Visible = false;
                            toolStripButtonRightJustify.Visible = false;
                            toolStripSeparator2.Visible = false;
                            toolStripButtonStartCharacterMap.Visible = true;
                        }
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the barcode symbology id
        /// </summary>
        internal BarcodeType CodeType
        {
            get
            {
                return codeType;
            }
            set
            {
                // A value outside BarcodeType is ignored without error and keeps the previous
                // codeType. Until the list drops down, the combo holds only this one item,
                // selected at index 0.
                if (!Enum.IsDefined(typeof(BarcodeType), value))
                    return;
                codeType = value;
                toolStripComboBoxBarcodeList.Items.Clear();
                toolStripComboBoxBarcodeList.Items.Add(codeType);
                toolStripComboBoxBarcodeList.SelectedIndex = 0;
            }
        }

        internal string FaceName
        {
            get
            {
                // Returns the name of selectedFont. If the last FaceName set matched no installed
                // font, this is still the previous font's name.
                return SelectedFont.Name;
            }
            set
            {
                // Looks for an exact, case-sensitive name match in the library font collection. On
                // a match it selects that font and switches the text box to it at the same size.
                // With no match the combo is left empty and selectedFont is unchanged.
                toolStripComboBoxFontList.Items.Clear();
                foreach (InstalledFont name in LECLibrary.Instance.FontCollection)
                {
                    if(name.Name == value)
                    {
                        selectedFont = name;
                        toolStripComboBoxFontList.Items.Add(selectedFont);
                        toolStripComboBoxFontList.SelectedIndex = 0;
                        textBox.Font = new Font(name.Name, textBox.Font.Size);
                        return;
                    }
                }
            }
        }

        internal InstalledFont SelectedFont
        {
            get
            {
                return selectedFont;
            }
        }

        internal SimpleJustification Justification
        {
            get
            {
                return justification;
            }
        }
        #endregion

        #region Methods
        // Localizes all strings
        internal void LocalizeStrings()
        {
            // Replaces the designer's English captions with strings from the localization table.
            Text = LocStr.GetLocStr(3543);
            buttonApply.Text = LocStr.GetLocStr(1247);
            buttonCancel.Text = LocStr.GetLocStr(2);
            toolStripButtonLeftJustify.ToolTipText = LocStr.GetLocStr(1158);
            toolStripButtonCenterJustify.ToolTipText = LocStr.GetLocStr(1159);
            toolStripButtonRightJustify.ToolTipText = LocStr.GetLocStr(1160);
            toolStripButtonStartCharacterMap.ToolTipText = LocStr.GetLocStr(1161);
        }

        /// <summary>
        /// Sets the text for editing
        /// </summary>
        internal void SetText(string text)
        {
            textBox.Clear();
            // originalText is stored before Text is assigned, so the TextChanged handler fired by
            // the assignment already sees it.
            originalText = text;
            textBox.Text = text;
        }

        internal string GetText()
        {
            // An emptied box gives back the text passed to SetText, so the caller never gets an
            // empty string.
            if (textBox.Text == string.Empty)
                return originalText;
            else
                return textBox.Text;
        }

        /// <summary>
        /// The barcode path uses the symbology currently shown in the combo, together with the
        /// object's QR, Code 39 and Code 128 settings. The text path also enables the justify
        /// buttons only for multi-line text. For example, "A\r\nB" has two lines, so the buttons
        /// are enabled, while "AB" has one line, so they are disabled.
        /// </summary>
        private void ValidateString(string stringToValidate)
        {
            bool err = false;
            string errorMsg = string.Empty;
            LECResponse response = LECResponse.LECSuccess;
            if(baseObj is LECBarcode)
            {
                LECBarcode obj = baseObj as LECBarcode;
                response = LECLibrary.Instance.ValidateBarcodeString((BarcodeType)toolStripComboBoxBarcodeList.SelectedItem,
                    obj.QRCodeEncodeModeType, obj.Code39Encoding, obj.Code128SubsetType, stringToValidate, ref errorMsg);
            }
            else
            {
                response = LECLibrary.Instance.ValidateTextString(stringToValidate, ref errorMsg);
                EnableJustifyControls(textBox.Lines.Length > 1);
            }
            if(response != LECResponse.LECSuccess)
            {
                errorProvider.SetError(panelBottom, errorMsg);
                err = true;
            }
            else
            {
                errorProvider.SetError(panelBottom, string.Empty);
            }
            // Apply always follows the result of the latest check and is disabled while an error
            // is shown.
            buttonApply.Enabled = !err;

        }

        private void EnableJustifyControls(bool enable)
        {
            toolStripButtonLeftJustify.Enabled = enable;
            toolStripButtonCenterJustify.Enabled = enable;
            toolStripButtonRightJustify.Enabled = enable;
        }

        private void ManageJustifyControls()
        {
            // Keeps exactly one justify button checked and matches the text box alignment to it.
            // Any other value changes nothing.
            switch (justification)
            {
                case SimpleJustification.s_JustifyLeft:
                    {
                        toolStripButtonLeftJustify.Checked = true;
                        toolStripButtonCenterJustify.Checked = false;
                        toolStripButtonRightJustify.Checked = false;
                        textBox.TextAlign = HorizontalAlignment.Left;
                    } break;
                case SimpleJustification.s_JustifyCenter:
                    {
                        toolStripButtonLeftJustify.Checked = false;
                        toolStripButtonCenterJustify.Checked = true;
                        toolStripButtonRightJustify.Checked = false;
                        textBox.TextAlign = HorizontalAlignment.Center;
                    } break;
                case SimpleJustification.s_JustifyRight:
                    {
                        toolStripButtonLeftJustify.Checked = false;
                        toolStripButtonCenterJustify.Checked = false;
                        toolStripButtonRightJustify.Checked = true;
                        textBox.TextAlign = HorizontalAlignment.Right;
                    } break;
            }
        }
        #endregion
        #region Event Handler
        // This is to force the dsiplay of the "white box to contain text" on the
        // combox started it ( I don't know why it does not work before the form is shown)
        private void BaseStringEditorForm_Shown(object sender, EventArgs e)
        {
            toolStripComboBoxBarcodeList.ComboBox.FormattingEnabled = true;
            textBox.Focus();
            // Applies the stored justification, which may have been left at its default, once the
            // form is visible.
            ManageJustifyControls();
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // An empty box skips validation and the status update, so Apply and the error keep
            // their state from the previous text.
            if (textBox.Text.Length == 0)
                return;
            ValidateString(textBox.Text);

            int totalCharacters = textBox.Text.Length;
            // Gives a 1-based column for the caret. For example, with the caret after "ab" on the
            // first line, SelectionStart is 2 and the line start is 0, so the column is 2 - 0 + 1
            // = 3.
            int currentChars = (textBox.SelectionStart - textBox.GetFirstCharIndexOfCurrentLine() + 1);
            int linetData = (textBox.GetLineFromCharIndex(textBox.SelectionStart) + 1);
            // Shows the line, column and total character count. The total includes line-break
            // characters, since it is the raw Text length.
            toolStripStatusLabelCaretPosition.Text = LocStr.GetLocStr(3545) + " " + Convert.ToString(linetData) +
                "        " + LocStr.GetLocStr(3546) + " " + Convert.ToString(currentChars) +
                "        " + LocStr.GetLocStr(3544) + " " + Convert.ToString(totalCharacters);
        }

        private void toolStripComboBoxFontList_DropDown(object sender, EventArgs e)
        {
            // Rebuilds the whole list from the library font collection on each drop-down,
            // replacing the single item added by FaceName.
            toolStripComboBoxFontList.Items.Clear();
            AllFontsCollection collection = LECLibrary.Instance.FontCollection;
            for (int index = 0; index < collection.Count; index++ )
                toolStripComboBoxFontList.Items.Add(collection[index]);
        }

        private void toolStripComboBoxFontList_DropDownClosed(object sender, EventArgs e)
        {
            // The type check also covers a closed drop-down with no selection, which keeps the
            // current font.
            if (toolStripComboBoxFontList.SelectedItem is InstalledFont)
            {
                selectedFont = toolStripComboBoxFontList.SelectedItem as InstalledFont;
                textBox.Font = new Font(selectedFont.Name, textBox.Font.Size);
            }
            textBox.Focus();
        }

        private void toolStripComboBoxBarcodeList_DropDown(object sender, EventArgs e)
        {
             // Binds every BarcodeType value as the data source and reselects the current
             // codeType, so the list opens on the active symbology.
             toolStripComboBoxBarcodeList.ComboBox.DataSource = Enum.GetValues(typeof(BarcodeType));
             toolStripComboBoxBarcodeList.ComboBox.SelectedItem = codeType;
        }

        private void toolStripComboBoxBarcodeList_DropDownClosed(object sender, EventArgs e)
        {
            // Revalidates against the newly chosen symbology first, then stores that choice in
            // codeType.
            ValidateString(textBox.Text);
            codeType = (BarcodeType)toolStripComboBoxBarcodeList.SelectedItem;
            textBox.Focus();
        }

        private void toolStripButtonLeftJustify_Click(object sender, EventArgs e)
        {
            // Each justify button stores its own value and refreshes the checked state and the
            // alignment together.
            justification = SimpleJustification.s_JustifyLeft;
            ManageJustifyControls();
        }

        private void toolStripButtonCenterJustify_Click(object sender, EventArgs e)
        {
            justification = SimpleJustification.s_JustifyCenter;
            ManageJustifyControls();
        }

        private void toolStripButtonRightJustify_Click(object sender, EventArgs e)
        {
            justification = SimpleJustification.s_JustifyRight;
            ManageJustifyControls();
        }

        private void toolStripButtonStartCharacterMap_Click(object sender, EventArgs e)
        {
            // Starts charmap.exe from the system directory through the library's process launcher.
            string sysFolder = systeminfo.System32Directory;
            string fullPath = Path.Combine(sysFolder, "charmap.exe");
            LECLibrary.Instance.StartProcess(fullPath, false, ProcessWindowStyle.Normal, string.Empty, "open", false);
        }
        #endregion

        #region Dispose and Initialize methods
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the ErrorProvider, so disposing it also releases the error icons.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCaretPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.textBox = new System.Windows.Forms.TextBox();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxFontList = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripComboBoxBarcodeList = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonLeftJustify = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCenterJustify = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRightJustify = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonStartCharacterMap = new System.Windows.Forms.ToolStripButton();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.statusStrip1.SuspendLayout();
            this.toolStripTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(411, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 26);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonApply.Enabled = false;
            this.errorProvider.SetIconAlignment(this.buttonApply, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.buttonApply.Location = new System.Drawing.Point(317, 10);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(88, 26);
            this.buttonApply.TabIndex = 1;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCaretPosition});
            this.statusStrip1.Location = new System.Drawing.Point(0, 208);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(511, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelCaretPosition
            // 
            this.toolStripStatusLabelCaretPosition.Name = "toolStripStatusLabelCaretPosition";
            this.toolStripStatusLabelCaretPosition.Size = new System.Drawing.Size(496, 17);
            this.toolStripStatusLabelCaretPosition.Spring = true;
            this.toolStripStatusLabelCaretPosition.Text = "Ln 1        Col 1        Ch 0 ";
            this.toolStripStatusLabelCaretPosition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox
            // 
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox.Font = new System.Drawing.Font("Courier New", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider.SetIconAlignment(this.textBox, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.errorProvider.SetIconPadding(this.textBox, -20);
            this.textBox.Location = new System.Drawing.Point(0, 25);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(511, 138);
            this.textBox.TabIndex = 3;
            this.textBox.Text = "Sample";
            this.textBox.WordWrap = false;
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // toolStripTop
            // 
            this.toolStripTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxFontList,
            this.toolStripComboBoxBarcodeList,
            this.toolStripSeparator1,
            this.toolStripButtonLeftJustify,
            this.toolStripButtonCenterJustify,
            this.toolStripButtonRightJustify,
            this.toolStripSeparator2,
            this.toolStripButtonStartCharacterMap});
            this.toolStripTop.Location = new System.Drawing.Point(0, 0);
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.Size = new System.Drawing.Size(511, 25);
            this.toolStripTop.TabIndex = 4;
            this.toolStripTop.Text = "toolStrip1";
            // 
            // toolStripComboBoxFontList
            // 
            this.toolStripComboBoxFontList.AutoSize = false;
            this.toolStripComboBoxFontList.Name = "toolStripComboBoxFontList";
            this.toolStripComboBoxFontList.Size = new System.Drawing.Size(200, 23);
            this.toolStripComboBoxFontList.DropDown += new System.EventHandler(this.toolStripComboBoxFontList_DropDown);
            this.toolStripComboBoxFontList.DropDownClosed += new System.EventHandler(this.toolStripComboBoxFontList_DropDownClosed);
            // 
            // toolStripComboBoxBarcodeList
            // 
            this.toolStripComboBoxBarcodeList.AutoSize = false;
            this.toolStripComboBoxBarcodeList.Name = "toolStripComboBoxBarcodeList";
            this.toolStripComboBoxBarcodeList.Size = new System.Drawing.Size(200, 23);
            this.toolStripComboBoxBarcodeList.DropDown += new System.EventHandler(this.toolStripComboBoxBarcodeList_DropDown);
            this.toolStripComboBoxBarcodeList.DropDownClosed += new System.EventHandler(this.toolStripComboBoxBarcodeList_DropDownClosed);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonLeftJustify
            // 
            this.toolStripButtonLeftJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLeftJustify.Enabled = false;
            this.toolStripButtonLeftJustify.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.left;
            this.toolStripButtonLeftJustify.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonLeftJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLeftJustify.Name = "toolStripButtonLeftJustify";
            this.toolStripButtonLeftJustify.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonLeftJustify.Click += new System.EventHandler(this.toolStripButtonLeftJustify_Click);
            // 
            // toolStripButtonCenterJustify
            // 
            this.toolStripButtonCenterJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCenterJustify.Enabled = false;
            this.toolStripButtonCenterJustify.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.center;
            this.toolStripButtonCenterJustify.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCenterJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCenterJustify.Name = "toolStripButtonCenterJustify";
            this.toolStripButtonCenterJustify.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCenterJustify.Text = "toolStripButton1";
            this.toolStripButtonCenterJustify.Click += new System.EventHandler(this.toolStripButtonCenterJustify_Click);
            // 
            // toolStripButtonRightJustify
            // 
            this.toolStripButtonRightJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRightJustify.Enabled = false;
            this.toolStripButtonRightJustify.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.right;
            this.toolStripButtonRightJustify.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRightJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRightJustify.Name = "toolStripButtonRightJustify";
            this.toolStripButtonRightJustify.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRightJustify.Text = "toolStripButton1";
            this.toolStripButtonRightJustify.Click += new System.EventHandler(this.toolStripButtonRightJustify_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonStartCharacterMap
            // 
            this.toolStripButtonStartCharacterMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStartCharacterMap.Image = global::CalriNo.MarkerLib.NET.Properties.Resources.charmap;
            this.toolStripButtonStartCharacterMap.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonStartCharacterMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStartCharacterMap.Name = "toolStripButtonStartCharacterMap";
            this.toolStripButtonStartCharacterMap.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonStartCharacterMap.Click += new System.EventHandler(this.toolStripButtonStartCharacterMap_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonApply);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.errorProvider.SetError(this.panelBottom, "Sample error...");
            this.errorProvider.SetIconAlignment(this.panelBottom, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.errorProvider.SetIconPadding(this.panelBottom, -20);
            this.panelBottom.Location = new System.Drawing.Point(0, 163);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(511, 45);
            this.panelBottom.TabIndex = 5;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // BaseStringEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 230);
            this.ControlBox = false;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.toolStripTop);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(260, 200);
            this.Name = "BaseStringEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "String Editor";
            this.Shown += new System.EventHandler(this.BaseStringEditorForm_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Created in InitializeComponent as the owner of errorProvider, and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCaretPosition;
        /// <summary>
        /// Multi-line without word wrap, so Lines holds only the lines the user typed.
        /// ValidateString relies on this to decide whether to enable the justify buttons.
        /// </summary>
        private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.ToolStrip toolStripTop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonLeftJustify;
        private System.Windows.Forms.ToolStripButton toolStripButtonCenterJustify;
        private System.Windows.Forms.ToolStripButton toolStripButtonRightJustify;
        private System.Windows.Forms.ToolStripButton toolStripButtonStartCharacterMap;
        /// <summary>
        /// Items are InstalledFont objects, which the DropDownClosed handler checks for before
        /// using one.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxFontList;
        /// <summary>
        /// Filled by Items.Add in CodeType, or by the data source in the DropDown handler.
        /// ValidateString casts its SelectedItem to BarcodeType.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxBarcodeList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.ErrorProvider errorProvider;
        #endregion
    }
}
