/*
 * A menu item that gives up its shortcut keys whenever the focused control, found by walking down
 * from the first open form, is a TextBox.
 */
using System.Windows.Forms;



namespace CalriNo.WinLase.Forms
{
    public class MenuItemTextboxSafe : ToolStripMenuItem
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning false leaves the key unhandled here, so text editing keys reach the
            // focused text box.
            if (getActiveControl(Application.OpenForms[0].ActiveControl) is TextBox)
                return false;

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Follows ActiveControl down through nested containers to the innermost focused control,
        /// or null if a container has none.
        /// </summary>
        private Control getActiveControl(Control control)
        {
            if (control is ContainerControl)
                return getActiveControl((control as ContainerControl).ActiveControl);
            else
                return control;
        }


        
    }


}
