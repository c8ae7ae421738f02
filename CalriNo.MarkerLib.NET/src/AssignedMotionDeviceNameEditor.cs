using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalriNo.MarkerLib.NET
{

	/// <summary>
	/// This class provides a custom UI to edit required base motion device name. 
	/// </summary>
	public class AssignedMotionDeviceNameEditor : UITypeEditor
	{
		//Service object that provide methods to show and close drop down controls.
        private IWindowsFormsEditorService edSvc = null;
        private OpenFileDialog ofd = null;
        private ListBox lb = null;
	
        /// <summary>
        /// Edit the specified object's value using the editor style indicated by GetEditStyle.
        /// </summary>
        /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information. </param>
        /// <param name="provider">
        /// An <see cref="System.IServiceProvider"/> that this editor can use to obtain services. </param>
        /// <param name="value">
        /// The object to edit.</param>
        /// <returns>
        /// The new value of the object. If the value of the object has not changed, this should return the same object it was passed.
        /// </returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Ensure that the context and the provider are available.
            if (context == null || context.Instance == null || provider == null)
            {
                // Without a target instance or a service provider there is nothing to filter
                // against, so the value passes through unchanged.
                return value;
            }

            
            // Smart motion is coming in.
            LECSmartMotion motion = context.Instance as LECSmartMotion;
            if (motion == null)
            {
                return value;
            }


            // Uses the IWindowsFormsEditorService to display a drop-down UI in the Properties window.
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // Ensure that the edSvc object is not null.
            if (edSvc == null)
            {
                // Outside a Properties window host there is no drop-down service; the value is
                // returned untouched.
                return value;
            }
            
            // Create the control
            lb = new ListBox();
            
            // A mouse-up on the list ends the modal DropDownControl call below, so one click both
            // selects and closes.
            lb.MouseUp += new MouseEventHandler(this.OnMouseUp);

            lb.Sorted = false;
            lb.BorderStyle = BorderStyle.None;

            // Only devices whose motor kind matches the axis type are listed; AIR, WORM and PIEZZO
            // pair by name across the two enumerations, and any other kind never appears.
            foreach (BaseMotionDevice cur in LECLibrary.Instance.DefaultMotion.MotionDeviceColl)
            {
                 // motion is non-null here because other instances returned earlier.
                 if ((cur.MotionType == CalriNo.LECDefinitions.DeviceMotorType.AIR &&
                     motion.AxisType == CalriNo.LECDefinitions.MotorType.AIR) ||
                     (cur.MotionType == CalriNo.LECDefinitions.DeviceMotorType.WORM &&
                     motion.AxisType == CalriNo.LECDefinitions.MotorType.WORM) ||
                     (cur.MotionType == CalriNo.LECDefinitions.DeviceMotorType.PIEZZO &&
                     motion.AxisType == CalriNo.LECDefinitions.MotorType.PIEZZO))
					 {
                        lb.Items.Add(cur.Name);
                     }

            }
            
            // The list shows at most 10 rows before scrolling; one extra row of height is added,
            // so 3 items give 4 rows and 25 items give 11 rows.
            int nItems = Math.Min(lb.Items.Count, 10);
            lb.Height = lb.GetItemHeight(0) * (nItems + 1);

            // Shows the drop-down UI in the Properties window.
            edSvc.DropDownControl(lb);

            // DropDownControl blocks until the drop-down closes, so the selection is read only
            // after the user is done.
            if (lb.SelectedItem == null)
            {
                // Closing the drop-down without a selection keeps the old value.
                return value;
            }
            else
            {
                return lb.SelectedItem.ToString();
            }
        }
      
		/// <summary>
		/// Gets the editing style of the Edit method.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information. </param>
		/// <returns>
		/// A <see cref="System.Drawing.Design.UITypeEditorEditStyle"/> value that indicates the style of editor used by the EditValue method.
		/// </returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

            
        /// <summary>
        /// This is the event handler for closing the drop down on mouse up event. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (edSvc != null)
            {
                //Close the drop down.
                edSvc.CloseDropDown();
            }
        }

        
        
        /// <summary>
        /// This is the event handler for closing the drop down when value is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValueChanged(object sender, EventArgs e)
        {
            if (edSvc != null)
            {
                //Close the drop down.
                edSvc.CloseDropDown();
            }
        }
	}


}
