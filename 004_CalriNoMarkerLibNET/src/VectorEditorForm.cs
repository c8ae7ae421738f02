/*
 * A dialog that shows vectors in a list editor beside a property grid, with a splitter between
 * them. It keeps its location, size and splitter position in application settings between
 * sessions. A caller runs Initialize with the vectors and field size, shows the form, then reads
 * the results back with GetObjectCount and GetEditedVectors. The splitter and resize handlers keep
 * the right-hand pane at a fixed width when the form changes size.
 */
using System;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{

    public partial class VectorEditorForm : Form
    {
        /// <summary>
        /// Width in pixels from the splitter to the right edge of the client area. Resize subtracts
        /// it from the new width, so only the left pane grows or shrinks. With a client width of
        /// 582 and the split at 300 this is 282; widening the form to 700 moves the split to 418.
        /// </summary>
        private int currentSplitPositionFromRight = 135;

        public VectorEditorForm()
        {
            InitializeComponent();
            if ( !IsHandleCreated )
            {
                CreateHandle();
            }
            LocalizeStrings();
        }

        /// <summary>
        /// Method used to translate all the strings used within a user control.
        /// </summary>
        private void LocalizeStrings()
        {
            Text = CalriNo.LocalizedStrings.LocStr.GetLocStr( 1325 );
            vectorListEditor.LocalizeStrings();
        }

        /// <summary>
        /// Initializes vector editor form
        /// </summary>
        internal CalriNo.LECDefinitions.LECResponse Initialize( float[] vectors, double fieldSize )
        {
            // Saved layout is restored before SetVectors, so the editor receives its vectors at
            // the size the user last left it.
            Location = Properties.FormSettings.Default.NodeEditorLocation;
            Size = Properties.FormSettings.Default.NodeEditorSize;
            splitter1.SplitPosition = Properties.FormSettings.Default.NodeEditorSplitterLocation;
            vectorListEditor.ZoomObjectsButtonVisible = true;
            vectorListEditor.ZoomSelectionButtonVisible = true;
            vectorListEditor.ZoomFullButtonVisible = true;
            return vectorListEditor.SetVectors( vectors, fieldSize );
        }

        internal int GetObjectCount()
        {
            return vectorListEditor.GetObjectCount();
        }

        internal float[] GetEditedVectors( int index )
        {
            return vectorListEditor.GetVectors( index );
        }

        private void VectorEditorForm_Shown( object sender, EventArgs e )
        {
            vectorListEditor.OnFormShow();
            // Recomputed once the form is shown, because Initialize may have restored a size and
            // splitter position that differ from the designer defaults.
            this.currentSplitPositionFromRight = this.ClientRectangle.Width - splitter1.SplitPosition;
        }

        /// <summary>
        /// Saves form settings
        /// </summary>
        private void VectorEditorForm_FormClosed( object sender, FormClosedEventArgs e )
        {
            Properties.FormSettings.Default.NodeEditorLocation = this.Location;
            Properties.FormSettings.Default.NodeEditorSize = this.Size;
            Properties.FormSettings.Default.NodeEditorSplitterLocation = splitter1.SplitPosition;
            // Save persists the three values assigned just above.
            Properties.FormSettings.Default.Save();
        }

        private void splitter1_SplitterMoved( object sender, SplitterEventArgs e )
        {
            this.currentSplitPositionFromRight = this.ClientRectangle.Width - splitter1.SplitPosition;
        }

        private void VectorEditorForm_Resize( object sender, EventArgs e )
        {
            splitter1.SplitPosition = this.ClientRectangle.Width - this.currentSplitPositionFromRight;
        }
    }
}
