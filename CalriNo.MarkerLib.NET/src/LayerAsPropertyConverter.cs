/*
 * Fills a property grid drop-down with the layer names of the job that owns the edited mark, and
 * falls back to the single name "Layer" when no mark can be found. The list is not exclusive, so
 * other typed names are accepted.
 */
using System.Configuration;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace CalriNo.MarkerLib.NET
{
    public sealed class LayerAsPropertyConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            LECMark tempMark = null;

            // Make sure instance is a Mark or array of Marks
            if (context.Instance != null)
            {
                if (context.Instance is LECMark)
                {
                    tempMark = context.Instance as LECMark;
                }
                else if (context.Instance is LECBase[])
                {
                    // With several objects selected, the grid passes an array and only its first
                    // element decides which job's layers are listed; if that element is not a
                    // mark, the fallback applies.
                    LECBase[] vars = context.Instance as LECBase[];
                    if (vars[0] is LECMark)
                    {
                        tempMark = (vars[0] as LECMark);
                    }
                }
            }

            // Names come from tempMark.ParentJob.LayerColl in its own order, so three layers give
            // three entries.
            if (tempMark != null)
            {
                // Get the number of current layers
                int count = tempMark.ParentJob.LayerColl.Count;

                // Setting the LayerNames
                string[] arrLayerNames = new string[count];
                for (int i = 0; i < count; i++)
                {
                    arrLayerNames[i] = tempMark.ParentJob.LayerColl[i].Name;
                }
                return new StandardValuesCollection(arrLayerNames);

            }
            else
                return new StandardValuesCollection(new string[] { "Layer" });
        }
    }
}
