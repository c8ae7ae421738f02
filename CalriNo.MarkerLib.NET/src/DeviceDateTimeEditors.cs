using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Drop-down editor for the device time. DeviceTimeConverter only displays the value, so the
    /// time is set here. The date part of the value is kept.
    /// </summary>
    public class DeviceTimeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc;
        private DateTimePicker dtp;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if(context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            if(!(value is DateTime))
            {
                return value;
            }

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if(edSvc == null)
            {
                return value;
            }

            dtp = new DateTimePicker();
            SetFormat(dtp);
            dtp.Value = (DateTime)value;

            edSvc.DropDownControl(dtp);

            return dtp.Value;
        }

        protected virtual void SetFormat(DateTimePicker picker)
        {
            picker.Format = DateTimePickerFormat.Time;
            picker.ShowUpDown = true;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }

    /// <summary>
    /// Drop-down editor for the device date. DeviceDateConverter only displays the value, so the
    /// date is set here. The time of day of the value is kept.
    /// </summary>
    public class DeviceDateEditor : DeviceTimeEditor
    {
        protected override void SetFormat(DateTimePicker picker)
        {
            picker.Format = DateTimePickerFormat.Short;
        }
    }
}
