/*
 * Holds the settings of a property-grid panel that builds a grid of cells inside a cell collection
 * editor. The nested ArrayBuildProperties object is filled from saved application settings when
 * the form is created, edited in the grid, and written back to those settings when the form
 * closes. The Build button hands that object to BuildButtonClick subscribers. The panel is hidden
 * at start, and ShowWorkspace switches it on and off together with the workspace button caption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET
{
    class ArrayCellCollectionEditorForm : BaseCollectionEditorForm
    {
        private IContainer components;
        private Panel panelArrayBuilder;
        private Button buttonBuildArray;
        private PropertyGrid propertyGridArrayBuilder;

        /// <summary>
        /// Object shown in the property grid holding the array layout: counts, pitches, start
        /// corner, order, path and preview mode. The count and pitch setters drop out-of-range
        /// input and keep the previous value, so setting ColumnCount to 0 leaves it at its last
        /// valid value, which is 1 on a new object.
        /// </summary>
        internal sealed class ArrayBuildProperties : GlobalizedObject
        {
            /// <summary>
            /// Descriptor set captured in the constructor; ManageBrowsableProps rewrites display
            /// names in it by reference.
            /// </summary>
            private PropertyDescriptorCollection instanceProperties;
            private int _columnCount = 1;
            private double _columnPitch;
            private int _rowCount = 1;
            private double _rowPitch;
            private ArrayMarkingStartPosition _startLocation;
            private ArrayMarkingOrder _arrayOrder;
            private ArrayMarkingPath _arrayPath;
            private PreviewMode _cellPreviewMode = PreviewMode.JumpToDotMode;

            internal ArrayBuildProperties()
            {
                this.instanceProperties = TypeDescriptor.GetProperties(this);
            }

            [GlobalizedCategory("CAT1,233")]
            [DisplayName("612")]
            [Description("612")]
            [Browsable(true)]
            [ReadOnly(false)]
            public int ColumnCount
            {
                get
                {
                    return _columnCount;
                }
                set
                {
                    // Counts below one are ignored rather than clamped, so the grid reverts to the
                    // old value.
                    if (value < 1) 
                        return;
                    _columnCount = value;
                }
            }

            [GlobalizedCategory("CAT1,233")]
            [DisplayName("613")]
            [Description("613")]
            [Browsable(true)]
            [ReadOnly(false)]
            [TypeConverter(typeof(DoubleDimensionConverter))]
            public double ColumnPitch
            {
                set 
                {
                    // Negative pitches are dropped; zero is accepted, which places every column at
                    // the same position.
                    if (value < 0)
                        return;
                    _columnPitch = value;
                }
                get 
                { 
                    return _columnPitch; 
                }
            }

            [GlobalizedCategory("CAT2,234")]
            [DisplayName("612")]
            [Description("612")]
            [Browsable(true)]
            [ReadOnly(false)]
            public int RowCount
            {
                get
                {
                    return _rowCount;
                }
                set
                {
                    // Same rule as ColumnCount: a row count under one is ignored.
                    if (value < 1) 
                        return;
                    _rowCount = value;
                }
            }

            [GlobalizedCategory("CAT2,234")]
            [DisplayName("613")]
            [Description("613")]
            [Browsable(true)]
            [ReadOnly(false)]
            [TypeConverter(typeof(DoubleDimensionConverter))]
            public double RowPitch
            {
                set 
                {
                    // Same rule as ColumnPitch: negative input is ignored and zero is kept.
                    if (value < 0)
                        return;
                    _rowPitch = value;
                }
                get 
                { 
                    return _rowPitch;
                }
            }

            [GlobalizedCategory("CAT3,1072")]
            [DisplayName("3973")]
            [Description("3973")]
            [Browsable(true)]
            [ReadOnly(false)]
            [TypeConverter(typeof(ArrayMarkingStartPositionConverter))]
            public ArrayMarkingStartPosition StartLocation
            {
                get
                {
                    return _startLocation;
                }
                set
                {
                    _startLocation = value;
                }
            }

            [GlobalizedCategory("CAT3,1072")]
            [DisplayName("3974")]
            [Description("3974")]
            [Browsable(true)]
            [ReadOnly(false)]
            [TypeConverter(typeof(ArrayMarkingOrderConverter))]
            public ArrayMarkingOrder ArrayOrder
            {
                get
                {
                    return _arrayOrder;
                }
                set
                {
                    _arrayOrder = value;
                }
            }

            [GlobalizedCategory("CAT3,1072")]
            [DisplayName("3975")]
            [Description("3975")]
            [Browsable(true)]
            [ReadOnly(false)]
            [TypeConverter(typeof(ArrayMarkingPathConverter))]
            public ArrayMarkingPath ArrayPath
            {
                get
                {
                    return _arrayPath;
                }
                set
                {
                    _arrayPath = value;
                }
            }

            [GlobalizedCategory("CAT4,626")]
            [DisplayName("3984")]
            [Description("3984")]
            [Browsable(true)]
            [ReadOnly(false)]
            [TypeConverter(typeof(PreviewModeConverter))]
            public PreviewMode CellPreviewMode
            {
                get
                {
                    return _cellPreviewMode;
                }
                set
                {
                    _cellPreviewMode = value;
                }
            }

            /// <summary>
            /// Both pitch labels use the same text key with the current display unit appended, so
            /// they differ only by their grid category; Refresh makes the grid re-read the changed
            /// descriptors.
            /// </summary>
            internal void ManageBrowsableProps()
            {
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("ColumnPitch",
                    LocStr.GetLocStr(613) + LECLibrary.DisplayUnitsString,
                    ref this.instanceProperties);
                GlobalizedPropertyDescriptor.SetPropertyDisplayName("RowPitch",
                    LocStr.GetLocStr(613) + LECLibrary.DisplayUnitsString,
                    ref this.instanceProperties);

                TypeDescriptor.Refresh(this);
            }
        }

        public ArrayCellCollectionEditorForm()
            : base()
        {
            // Must run before Initialize, which uses the grid and panel controls created here.
            InitializeComponent();
            this.Initialize();
        }

        /// <summary>
        /// Adds nothing of its own; localization is left to the base class.
        /// </summary>
        internal override void LocalizeStrings()
        {
            base.LocalizeStrings();    
        }

        /// <summary>
        /// Restores the window size and the last-used array settings, then binds the grid and hides
        /// the builder panel.
        /// </summary>
        private void Initialize()
        {
            Size =  Settings.Default.CellArrayEditorFormSize;

            // Saved values pass through the validating setters, so an out-of-range stored count or
            // pitch leaves the default in place.
            arrayProps.ColumnCount = Settings.Default.CellArrayBuilderColumnCount;
            arrayProps.RowCount = Settings.Default.CellArrayBuilderRowCount;
            arrayProps.ColumnPitch = Settings.Default.CellArrayBuilderColumnPitch;
            arrayProps.RowPitch = Settings.Default.CellArrayBuilderRowPitch;
            arrayProps.ArrayOrder = Settings.Default.CellArrayBuilderArrayOrder;
            arrayProps.ArrayPath = Settings.Default.CellArrayBuilderArrayPath;
            arrayProps.StartLocation = Settings.Default.CellArrayBuilderStartLocation;
            arrayProps.CellPreviewMode = Settings.Default.CellArrayBuilderCellPreviewMode;

            // The grid is bound first and the unit labels are set afterwards; the Refresh inside
            // ManageBrowsableProps then updates the grid that is already showing the object.
            propertyGridArrayBuilder.SelectedObject = arrayProps;   
            arrayProps.ManageBrowsableProps();
            // The workspace button is shown, but the panel starts hidden, with the caption chosen
            // by ShowWorkspace.
            WorkspaceButtonVisible = true;
            ShowWorkspace(false);
        }

        /// <summary>
        /// Raised by the Build button with the build settings wrapped as the only element of an
        /// object array.
        /// </summary>
        public event CollectionChangeHandler BuildButtonClick;

        // Array build
        private ArrayBuildProperties arrayProps = new ArrayBuildProperties();

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not from finalization.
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
            this.panelArrayBuilder = new System.Windows.Forms.Panel();
            this.propertyGridArrayBuilder = new System.Windows.Forms.PropertyGrid();
            this.buttonBuildArray = new System.Windows.Forms.Button();
            this.panelArrayBuilder.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelArrayBuilder
            // 
            this.panelArrayBuilder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                AnchorStyles.Left | AnchorStyles.Right;
            this.panelArrayBuilder.Controls.Add(this.propertyGridArrayBuilder);
            this.panelArrayBuilder.Controls.Add(this.buttonBuildArray);
            this.panelArrayBuilder.Location = new System.Drawing.Point(254, 28);
            this.panelArrayBuilder.Name = "panelArrayBuilder";
            this.panelArrayBuilder.Size = new System.Drawing.Size(293, 238);
            this.panelArrayBuilder.TabIndex = 13;
            // 
            // propertyGridArrayBuilder
            // 
            this.propertyGridArrayBuilder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.propertyGridArrayBuilder.HelpVisible = false;
            this.propertyGridArrayBuilder.LineColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGridArrayBuilder.Location = new System.Drawing.Point(3, 3);
            this.propertyGridArrayBuilder.Name = "propertyGridArrayBuilder";
            this.propertyGridArrayBuilder.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridArrayBuilder.Size = new System.Drawing.Size(287, 200);
            this.propertyGridArrayBuilder.TabIndex = 8;
            this.propertyGridArrayBuilder.ToolbarVisible = false;
            // 
            // buttonBuildArray
            // 
            this.buttonBuildArray.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBuildArray.Location = new System.Drawing.Point(3, 209);
            this.buttonBuildArray.Name = "buttonBuildArray";
            this.buttonBuildArray.Size = new System.Drawing.Size(90, 26);
            this.buttonBuildArray.TabIndex = 7;
            this.buttonBuildArray.Text = "<< Build";
            this.buttonBuildArray.UseVisualStyleBackColor = true;
            this.buttonBuildArray.Click += new System.EventHandler(this.buttonBuildArray_Click);
            // 
            // ArrayCellCollectionEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(559, 311);
            this.Controls.Add(this.panelArrayBuilder);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ArrayCellCollectionEditorForm";
            this.Text = "ArrayCellCollectionEditorForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ArrayCellCollectionEditorForm_FormClosing);
            this.Controls.SetChildIndex(this.panelArrayBuilder, 0);
            this.panelArrayBuilder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The panel visibility and the button caption (text keys 3972 when shown, 3971 when
        /// hidden) always change together.
        /// </summary>
        protected override void ShowWorkspace(bool show)
        {
            if (show)
            {
                WorkspaceButtonText = LocStr.GetLocStr(3972);
                this.panelArrayBuilder.Visible = true;
            }
            else
            {
                WorkspaceButtonText = LocStr.GetLocStr(3971);
                this.panelArrayBuilder.Visible = false;
            }
        }

        /// <summary>
        /// Maps an editor position to a collection position one higher, so editor index 0 addresses
        /// list index 1.
        /// </summary>
        protected override int GetListIndex(int currentIndex)
        {
            return currentIndex + 1;  // Index for mark buffer in front
        }

        /// <summary>
        /// Mirror of Initialize: stores the window size and every builder value into the settings
        /// so the next form starts with them.
        /// </summary>
        private void ArrayCellCollectionEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.CellArrayEditorFormSize = Size;
            Settings.Default.CellArrayBuilderColumnCount = arrayProps.ColumnCount;
            Settings.Default.CellArrayBuilderRowCount = arrayProps.RowCount;
            Settings.Default.CellArrayBuilderColumnPitch = arrayProps.ColumnPitch;
            Settings.Default.CellArrayBuilderRowPitch = arrayProps.RowPitch;
            Settings.Default.CellArrayBuilderArrayOrder = arrayProps.ArrayOrder;
            Settings.Default.CellArrayBuilderArrayPath = arrayProps.ArrayPath;
            Settings.Default.CellArrayBuilderStartLocation = arrayProps.StartLocation;
            Settings.Default.CellArrayBuilderCellPreviewMode = arrayProps.CellPreviewMode;
        }

        private void buttonBuildArray_Click(object sender, System.EventArgs e)
        {
            // The button stays disabled while subscribers run synchronously, so a second click
            // cannot start another build during the first.
            buttonBuildArray.Enabled = false;
            // With no subscribers the click does nothing beyond toggling the button.
            if (BuildButtonClick != null)
                BuildButtonClick(sender, new object[] { arrayProps }, e);
            buttonBuildArray.Enabled = true;
        }
    }
}
