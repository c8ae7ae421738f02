/*
 * Lets a user set the layout of a dot pattern in a property grid, render it as a bitmap, preview
 * it and save it as a BMP file. Initialize binds the grid to a BitmapProperties instance kept for
 * the form's lifetime, and each edit refreshes the grid so the read-only sizes derived from the
 * other values update. Build reads those values and creates a new bitmap in the field b. It paints
 * white dots separated by black pixels on evenly spaced rows, with black quiet zones at both ends
 * of each row, then shows the result and enables Save. Save writes whatever b holds to a file
 * chosen in a dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
    public class BitmapBuilderForm : Form
    {
        private System.ComponentModel.IContainer components;
        private PropertyGrid propertyGrid;
        private Button buttonBuild;
        /// <summary>
        /// Its DialogResult is Cancel and it has no Click handler, so when the form is shown
        /// modally, clicking it closes the form with that result.
        /// </summary>
        private Button buttonClose;
        private Panel panelImage;
        private PictureBox pictureBox;
        /// <summary>
        /// Starts disabled in InitializeComponent and is enabled only at the end of a build.
        /// </summary>
        private Button buttonSave;

        /// <summary>
        /// Holds the last built bitmap. Each build replaces it, the picture box displays it and
        /// Save writes it.
        /// </summary>
        private Bitmap b;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the grid on the left and the image panel on the right, both stretching with the
        /// form, with the buttons anchored below. It also wires the grid-edit, Build and Save
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.buttonBuild = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panelImage = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid.Size = new System.Drawing.Size(298, 335);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // buttonBuild
            // 
            this.buttonBuild.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBuild.Location = new System.Drawing.Point(12, 341);
            this.buttonBuild.Name = "buttonBuild";
            this.buttonBuild.Size = new System.Drawing.Size(88, 26);
            this.buttonBuild.TabIndex = 6;
            this.buttonBuild.Text = "Build";
            this.buttonBuild.UseVisualStyleBackColor = true;
            this.buttonBuild.Click += new System.EventHandler(this.buttonBuild_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(548, 341);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(88, 26);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // panelImage
            // 
            this.panelImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelImage.Controls.Add(this.pictureBox);
            this.panelImage.Location = new System.Drawing.Point(304, 0);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(332, 335);
            this.panelImage.TabIndex = 8;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(332, 335);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSave.Enabled = false;
            this.buttonSave.Location = new System.Drawing.Point(106, 341);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(88, 26);
            this.buttonSave.TabIndex = 9;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // BitmapBuilderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 374);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonBuild);
            this.Controls.Add(this.propertyGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "BitmapBuilderForm";
            this.Text = "Pixel Array Builder";
            this.panelImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The object shown in the grid. Its attributes set each entry's label, help text and
        /// whether it can be edited. The setters accept any int, so a bad combination only shows up
        /// when Build creates or paints the bitmap.
        /// </summary>
        sealed class BitmapProperties
        {
            /// <summary>
            /// These defaults give a 1370 by 818 bitmap with 80 dots on each of 44 white rows.
            /// </summary>
            int leadinZone = 250;
            int leadoutZone = 250;
            int numWhitePixels = 80;
            int columnSpacing = 10;
            int rowCount = 44;
            int rowSpacing = 18;

            [DisplayName("Bitmap Width")]
            [Description("Width of the bitmap, in pixels")]
            [Browsable(true)]
            [ReadOnly(true)]
            public int TotalWidth
            {
                // Each white pixel is followed by a gap of ColumnSpacing, except the last, plus
                // both quiet zones. With the defaults: 79 * 10 + 80 + 250 + 250 = 1370.
                get { return (NumWhitePixels - 1) * columnSpacing + NumWhitePixels + leadinZone + leadoutZone; }
            }

            [DisplayName("Bitmap Height")]
            [Description("Height of the bitmap, in pixels")]
            [Browsable(true)]
            [ReadOnly(true)]
            public int TotalHeight
            {
                // Same pattern per row. With the defaults: 43 * 18 + 44 = 818.
                get { return (rowCount - 1) * rowSpacing + rowCount; }
            }

            /// <summary>
            /// The quiet zones are counted in TotalWidth, so enlarging one widens the bitmap
            /// instead of shrinking the dotted area.
            /// </summary>
            [DisplayName("Start Quiet Zone")]
            [Description("Number of black pixels that start each row")]
            [ReadOnly(false)]
            [Browsable(true)]
            public int LeadinZone
            {
                get { return leadinZone; }
                set { leadinZone = value; }
            }

            [DisplayName("Stop Quiet Zone")]
            [Description("Number of black pixels that end each row")]
            [Browsable(true)]
            [ReadOnly(false)]
            public int LeadoutZone
            {
                get { return leadoutZone; }
                set { leadoutZone = value; }
            }

            [DisplayName("White Pixel Count")]
            [Description("Number of white pixels in each row")]
            [Browsable(true)]
            [ReadOnly(false)]
            public int NumWhitePixels
            {
                get { return numWhitePixels; }
                set { numWhitePixels = value; }
            }

            [DisplayName("White Pixel Spacing")]
            [Description("Spacing between white pixels in each row")]
            [Browsable(true)]
            [ReadOnly(false)]
            public int ColumnSpacing
            {
                get { return columnSpacing; }
                set { columnSpacing = value; }
            }

            [DisplayName("Row Count")]
            [Description("Number of rows with white pixels")]
            [Browsable(true)]
            [ReadOnly(false)]
            public int RowCount
            {
                get { return rowCount; }
                set { rowCount = value; }
            }

            [DisplayName("Row Spacing")]
            [Description("Spacing between rows with white pixels")]
            [Browsable(true)]
            [ReadOnly(false)]
            public int RowSpacing
            {
                get { return rowSpacing; }
                set { rowSpacing = value; }
            }
        }

        /// <summary>
        /// One instance is kept for the form's life, so edited values carry over from one build to
        /// the next.
        /// </summary>
        private BitmapProperties bitmapProperties = new BitmapProperties();

        public BitmapBuilderForm()
        {
            InitializeComponent();
        }

        internal void Initialize()
        {
            // Must be called after construction, or the grid shows nothing to edit.
            propertyGrid.SelectedObject = bitmapProperties;
        }

        private void buttonBuild_Click(object sender, EventArgs e)
        {
            // A zero or negative size throws ArgumentException. For example, RowCount 0 gives a
            // height of -18.
            b = new Bitmap(bitmapProperties.TotalWidth, bitmapProperties.TotalHeight);

            // Both counters start at their spacing, so row 0 and the first column after the
            // lead-in are white.
            int columnCount = bitmapProperties.ColumnSpacing;
            // Counts the rows skipped since the last white row. With RowSpacing 18 it climbs from
            // 1 to 18 over rows 1 to 18, so row 19 is white.
            int rowPosition = bitmapProperties.RowSpacing;
            for (int i = 0; i < b.Height; i++)
            {
                // White rows fall every RowSpacing + 1 pixels: 0, 19, 38 and so on with the
                // defaults. The last one, 817, is the final row. Rows in between are never written
                // and keep the new bitmap's initial pixels.
                if (rowPosition == bitmapProperties.RowSpacing)
                {
                    // the row spacing has been exceeded, so reset
                    //  and draw a white row here
                    rowPosition = 0;
                    // Reset on every white row so each row starts with a dot at column LeadinZone,
                    // which lines the dots up into columns.
                    columnCount = bitmapProperties.ColumnSpacing;
                    for (int j = 0; j < b.Width; j++)
                    {
                        // The quiet zones are black on every white row, whatever the column
                        // counter says.
                        if(j < bitmapProperties.LeadinZone || j >= b.Width - bitmapProperties.LeadoutZone)
                        {
                            b.SetPixel(j, i, Color.Black);
                        }
                        else if (columnCount == bitmapProperties.ColumnSpacing)
                        {
                            b.SetPixel(j, i, Color.White);
                            // White columns fall every ColumnSpacing + 1 pixels. With the defaults
                            // they run from 250 to 1119, just before the lead-out starts at 1120.
                            columnCount = 0;
                        }
                        else
                        {
                            // Gap pixels count up to ColumnSpacing. With a spacing of 10, after a
                            // dot at 250 the pixels 251 to 260 are black and 261 is the next dot.
                            b.SetPixel(j, i, Color.Black);
                            columnCount++;
                        }
                    }
                }
                else
                {
                    rowPosition++;
                }
            }

            // The picture box uses CenterImage, which does not scale, so a bitmap larger than the
            // panel is shown cropped around its centre.
            pictureBox.Image = b;
            // Save is enabled only from here on, so b is set whenever buttonSave_Click runs.
            buttonSave.Enabled = true;
        }


        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Redraws the grid so TotalWidth and TotalHeight show values recomputed from the edit.
            propertyGrid.Refresh();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog fd = new SaveFileDialog();
            // The filter offers only .bmp, and a cancelled dialog writes nothing.
            fd.Filter = "Windows Bitmap|*.bmp";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // Always uses BMP encoding, whatever extension the typed file name has.
                b.Save(fd.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }
    }
}
