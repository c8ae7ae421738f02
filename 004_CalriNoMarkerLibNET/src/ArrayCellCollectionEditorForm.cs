/*
 * Hosts a collection editor form with an extra panel that holds a property grid and a Build
 * button. The grid edits one ArrayBuildProperties instance, which is the column and row counts and
 * pitches, the start position, order and path, and the preview mode. The constructor builds the
 * controls, loads every value and the form size from application settings, and starts with the
 * panel hidden. ShowWorkspace shows or hides the panel and relabels the workspace button. Closing
 * the form writes the same values back to settings. Clicking Build raises BuildButtonClick with
 * the live settings object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    internal partial class ArrayCellCollectionEditorForm : BaseCollectionEditorForm
    {
        // An instance of the following object will be hosted in a property grid
        // control for the purpose of reading/setting properties associated
        // with the User Interface for constructing an array of a single cell.
        internal sealed class ArrayBuildProperties : GlobalizedObject
        {
            private PropertyDescriptorCollection instanceProperties;

            internal ArrayBuildProperties()
            {
                // Convert this so we can use lower level PropertyDescriptor methods
                instanceProperties = TypeDescriptor.GetProperties(this);
            }

            // Within the IDE, the Cell Array User Interface presents itself as follows:
            //
            // ----------------------------------------------------------------------
            // |  Key In    |               | Workspace >>
            // ----------------------------------------------------------------------
            // |
            // |
            // |
            // ----------------------------------------------------------------------
            //
            // When the Workspace button is pressed, the form is resized and the property grid
            // containing this class is displayed in the right half space of the User
            // Interface, as shown below:
            //
            // ----------------------------------------------------------------------
            // |  Key In    | Workspace >> |   -------------------
            // ----------------------------   | |                 |
            // |                              | |     Property    |
            // |                              | |       Grid      |
            // |                              | |                 |
            // ------------------------------ | ------------------
            //                                | |    Build  <<  |
            //                                  ------------------
            // During this time, the property grid supports all public get/set methods
            // defined in the 4 property categories.

            private int columnCount = 1;
            /// <summary>
            /// The category, description and display name are given as keys for the globalized
            /// attributes. ColumnCount and RowCount use the same description and display-name key
            /// and differ only in their category.
            /// </summary>
            [GlobalizedCategory("CAT1,233"),
             Description("612"),
             ReadOnly(false),
             Browsable(true),
             DisplayName("612")]
            public int ColumnCount
            {
                get
                {
                    return columnCount;
                }
                // A value below 1 is dropped without an error, so the count keeps its last
                // accepted value. For example, typing 0 when the count is 3 leaves it at 3.
                set
                {
                    if (value < 1)
                    {
                        return;
                    }
                    columnCount = value;
                }
            }

            private double columnPitch;
            [GlobalizedCategory("CAT1,233"),
             Description("613"),
             ReadOnly(false),
             Browsable(true),
             DisplayName("613"),
             TypeConverter(typeof(DoubleDimensionConverter))]
            public double ColumnPitch
            {
                get
                {
                    return columnPitch;
                }
                // A pitch of zero is accepted and only negative values are ignored. The
                // DoubleDimensionConverter on the property converts the value to and from text in
                // the grid.
                set
                {
                    if (value < 0)
                    {
                        return;
                    }
                    columnPitch = value;
                }
            }

            private int rowCount = 1;
            [GlobalizedCategory("CAT2,234"),
             Description("612"),
             ReadOnly(false),
             Browsable(true),
             DisplayName("612")]
            public int RowCount
            {
                get
                {
                    return rowCount;
                }
                // Uses the same rule as ColumnCount: a row count below 1 leaves the previous value
                // in place.
                set
                {
                    if (value < 1)
                    {
                        return;
                    }
                    rowCount = value;
                }
            }

            private double rowPitch;
            [GlobalizedCategory("CAT2,234"),
             Description("613"),
             ReadOnly(false),
             Browsable(true),
             DisplayName("613"),
             TypeConverter(typeof(DoubleDimensionConverter))]
            public double RowPitch
            {
                get
                {
                    return rowPitch;
                }
                // Uses the same rule as ColumnPitch: zero is allowed and a negative pitch is
                // ignored.
                set
                {
                    if (value < 0)
                    {
                        return;
                    }
                    rowPitch = value;
                }
            }

            private ArrayMarkingStartPosition startLocation;
            [GlobalizedCategory("CAT3,1072"),
             Description("3973"),
             ReadOnly(false),
             Browsable(true),
             DisplayName("3973"),
             TypeConverter(typeof(ArrayMarkingStartPositionConverter))]
            public ArrayMarkingStartPosition StartLocation
            {
                get
                {
                    return startLocation;
                }
                set
                {
                    startLocation = value;
                }
            }

            private ArrayMarkingOrder arrayOrder;
            [GlobalizedCategory("CAT3,1072"),
             Description("3974"),
             ReadOnly(false),
             Browsable(true),
             DisplayName("3974"),
             TypeConverter(typeof(ArrayMarkingOrderConverter))]
            public ArrayMarkingOrder ArrayOrder
            {
                get
                {
                    return arrayOrder;
                }
                set
                {
                    arrayOrder = value;
                }
            }

            private ArrayMarkingPath arrayPath;
            [GlobalizedCategory("CAT3,1072"),
             Description("3975"),
             ReadOnly(false),
             Browsable(true),
             DisplayName("3975"),
             TypeConverter(typeof(ArrayMarkingPathConverter))]
            public ArrayMarkingPath ArrayPath
            {
                get
                {
                    return arrayPath;
                }
                set
                {
                    arrayPath = value;
                }
            }

            /// <summary>
            /// Initialize replaces this default with the persisted setting right after
            /// construction.
            /// </summary>
            private PreviewMode cellPreviewMode = PreviewMode.MarkingCartLocation;
            [GlobalizedCategory("CAT4,626"),
             Description("3984"),
             ReadOnly(false),
             Browsable(true),
             DisplayName("3984"),
             TypeConverter(typeof(PreviewModeConverter))]
            public PreviewMode CellPreviewMode
            {
                get
                {
                    return cellPreviewMode;
                }
                set
                {
                    cellPreviewMode = value;
                }
            }

            internal void ManageBrowsableProps()
            {
            }
        }

        /// <summary>
        /// One instance serves the whole life of the form. The grid edits it, FormClosing saves it
        /// and Build passes it to handlers by reference.
        /// </summary>
        private ArrayBuildProperties arrayProps = new ArrayBuildProperties();

        public ArrayCellCollectionEditorForm()
        {
            // InitializeComponent must run first, because Initialize uses propertyGridArrayBuilder
            // and panelArrayBuilder, which it creates.
            InitializeComponent();

            Initialize();
        }

        /// <summary>
        /// Handlers receive the sender, a one-element object array holding arrayProps, and the
        /// original click arguments.
        /// </summary>
        public event CollectionChangeHandler BuildButtonClick;

        internal override void LocalizeStrings()
        {
            base.LocalizeStrings();
        }

        private void Initialize()
        {
            // Initial properties are obtained from the persisted settings.

            Size = Properties.Settings.Default.CellArrayEditorFormSize;   // Current size of this dialog.

            // Each value goes through its property setter. A stored count below 1 or a negative
            // pitch is therefore ignored, and the field keeps its default of 1 or 0.
            arrayProps.ColumnCount = Properties.Settings.Default.CellArrayBuilderColumnCount;
            arrayProps.RowCount = Properties.Settings.Default.CellArrayBuilderRowCount;
            arrayProps.ColumnPitch = Properties.Settings.Default.CellArrayBuilderColumnPitch;
            arrayProps.RowPitch = Properties.Settings.Default.CellArrayBuilderRowPitch;
            arrayProps.ArrayOrder = Properties.Settings.Default.CellArrayBuilderArrayOrder;
            arrayProps.ArrayPath = Properties.Settings.Default.CellArrayBuilderArrayPath;
            arrayProps.StartLocation = Properties.Settings.Default.CellArrayBuilderStartLocation;
            arrayProps.CellPreviewMode = Properties.Settings.Default.CellArrayBuilderCellPreviewMode;

            // The grid is bound only after all values are loaded, so its first display shows the
            // persisted settings.
            this.propertyGridArrayBuilder.SelectedObject = arrayProps;
            arrayProps.ManageBrowsableProps();

            // The workspace button is visible, but the builder panel starts hidden.
            WorkspaceButtonVisible = true;
            ShowWorkspace(false);
        }

        /// <summary>
        /// Switches the workspace button label between two localized strings and toggles the panel
        /// that holds the grid and the Build button. Nothing else about the layout changes here.
        /// </summary>
        protected override void ShowWorkspace(bool show)
        {
            if (show)
            {
                WorkspaceButtonText = LocStr.GetLocStr(3972); // "Hide Workspace / Cacher Espace de travail"
                panelArrayBuilder.Visible = true;
            }
            else
            {
                WorkspaceButtonText = LocStr.GetLocStr(3971); // "Show Workspace / Montrer Espace de travail"
                panelArrayBuilder.Visible = false;
            }
        }

        protected override int GetListIndex(int currentIndex)
        {
            // Returns the index shifted up by one; for example, currentIndex 0 yields 1.
            return currentIndex + 1;
        }

        /// <summary>
        /// Mirrors Initialize by writing the form size and every arrayProps value back to the same
        /// settings keys, so the next form opens with them.
        /// </summary>
        private void ArrayCellCollectionEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Persist this form's properties
            Properties.Settings.Default.CellArrayEditorFormSize = Size;

            // Persist its arrayProps fields
            Properties.Settings.Default.CellArrayBuilderColumnCount = arrayProps.ColumnCount;
            Properties.Settings.Default.CellArrayBuilderRowCount = arrayProps.RowCount;
            Properties.Settings.Default.CellArrayBuilderColumnPitch = arrayProps.ColumnPitch;
            Properties.Settings.Default.CellArrayBuilderRowPitch = arrayProps.RowPitch;
            Properties.Settings.Default.CellArrayBuilderArrayOrder = arrayProps.ArrayOrder;
            Properties.Settings.Default.CellArrayBuilderArrayPath = arrayProps.ArrayPath;
            Properties.Settings.Default.CellArrayBuilderStartLocation = arrayProps.StartLocation;
            Properties.Settings.Default.CellArrayBuilderCellPreviewMode = arrayProps.CellPreviewMode;
        }

        private void buttonBuildArray_Click(Object sender, EventArgs e)
        {
            // The event is raised synchronously, so the button stays disabled while every handler
            // runs and is enabled again afterwards.
            this.buttonBuildArray.Enabled = false;
            // With no subscribers, a click only toggles the button's enabled state.
            if (BuildButtonClick != null)
            {
                // The array holds the live arrayProps reference, not a copy. Any change a handler
                // makes appears in the grid's object and is saved when the form closes.
                BuildButtonClick(sender, new object[] { this.arrayProps }, e);
            }
            this.buttonBuildArray.Enabled = true;
        }
    }
}
