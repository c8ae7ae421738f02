/*
 * Holds scan-head optics settings that a property grid edits and turns them into a correction
 * table. The setters for focal length, mirror angle and adjusted field silently drop out-of-range
 * values. Reading TheoreticalFieldSize recomputes the maximum field through TableCreator and may
 * pull AdjustedFieldSize along or down with it. ManageBrowsableProps refreshes the type
 * description so grids reread values after an edit. CreateTable hands the angle, focal length and
 * adjusted field to TableCreator, dividing the lengths by 1000.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for clsScanHeadParameters.
	/// </summary>
	public sealed class ScanHeadParameters : LocalizedStrings.GlobalizedObject
	{
		private PropertyDescriptorCollection instanceProperties;

		/// <summary>
		/// Lengths here are held at 1000 times the scale TableCreator works in; every call below
		/// divides by 1000 on the way in.
		/// </summary>
		private double focalLength = 163000;
		private double mirrorDeflectionAngle = 22.5;
		private double aperture = 15;
		
		private double theoreticalFieldSize = 100000;
		private double adjustedFieldSize = 100000;

		internal ScanHeadParameters()
		{
			instanceProperties = TypeDescriptor.GetProperties(this);
		}

		public override string ToString()
		{
			return ("ScanHeadParameters");
		}

	    [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("1046")]
        [LocalizedStrings.GlobalizedCategory("CAT1,3559"), ReadOnly(false), Description("1046"), TypeConverter(typeof(DoubleDimensionConverter))] 
	    public double FocalLength
	    {
		    get { return focalLength; }
            set 
            { 
                // A value outside 10000 to 5000000 is dropped without error and the old value
                // stays; setting 5000 leaves 163000.
                if ((value < 10000.0) || (value > 5000000.0))
                {
                    return;
                }

                focalLength = value; 
            }
	    }

        [DisplayName("3709"), Description("3709")]
        [Browsable(true), ReadOnly(false),]
        [LocalizedStrings.GlobalizedCategory("CAT1,3559")]
        [TypeConverter(typeof(DoubleAngleConverter))]
        [MergableProperty(false)]
        public double MirrorDeflectionAngle
	    {
		    get { return mirrorDeflectionAngle; }
            set 
            { 
                // The same silent rejection applies: setting 35 leaves the angle unchanged.
                if ((value < 10.0) || (value > 30.0))
                {
                    return;
                }
                mirrorDeflectionAngle = value; 
            }
	    }

	    [ReadOnly(false), Browsable(true)]
        [LocalizedStrings.GlobalizedCategory("CAT1,3559")]
        [DisplayName("487"), Description("487")]
        public double Aperture
	    {
		    get { return aperture; }
            set { aperture = value; }
	    }

        [DisplayName("3710")]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        [LocalizedStrings.GlobalizedCategory("CAT1,3559")]
        [Description("3710")]
        [Browsable(true), ReadOnly(true)]
        public double TheoreticalFieldSize
	    {
		    // Each read recomputes the field from the current angle and focal length.
		    // AdjustedFieldSize follows the result unless it was set below the previous
		    // theoretical size, and it is never left above the result.
		    get
            {
                TableCreator creator = new TableCreator();

			    double previousFieldSize = theoreticalFieldSize;
			    // Max2DField writes the new size through the ref in the divided scale, and the
			    // next line multiplies it back up.
			    creator.Max2DField(mirrorDeflectionAngle, focalLength / 1000.0, ref theoreticalFieldSize);
			
			    theoreticalFieldSize = theoreticalFieldSize * 1000;
			
			    // Example: previous 100000 with adjusted 100000 and a new result of 120000 moves
			    // adjusted to 120000; adjusted 80000 stays at 80000; a new result of 70000 clamps
			    // adjusted to 70000.
			    if ((adjustedFieldSize == previousFieldSize) || (adjustedFieldSize > theoreticalFieldSize))
			    {
			        adjustedFieldSize = theoreticalFieldSize;
			    }

			    return theoreticalFieldSize;
            }
	    }

	    [Browsable(true), Description("3711"), DisplayName("3711")]
        [LocalizedStrings.GlobalizedCategory("CAT1,3559"), ReadOnly(false)]
        [TypeConverter(typeof(DoubleDimensionConverter))]
        public double AdjustedFieldSize
	    {
		    get { return adjustedFieldSize; }
            set 
            {
                // The upper bound is the theoretical size as last computed, which changes only
                // when TheoreticalFieldSize is read, so read it after changing angle or focal
                // length and before setting this.
                if ((value < 25000.0) || (value > theoreticalFieldSize))
                {
                    return;
                } 
                adjustedFieldSize = value; 
            }
	    }

		internal void ManageBrowsableProps(PropertyValueChangedEventArgs e)
		{
			// A change to AdjustedFieldSize skips the refresh; any other change, or a null
			// argument, refreshes the descriptors so the read-only theoretical size is fetched
			// again.
			if ((e != null) && (e.ChangedItem.PropertyDescriptor.Name.CompareTo("AdjustedFieldSize") == 0))
			{
				return;
			}
			
			TypeDescriptor.Refresh(this);
		}

        internal LECDefinitions.LECResponse CreateTable(string filePath, ref double kFactor)
        {
            LECDefinitions.LECResponse response;

            TableCreator creator = new TableCreator();

            // kFactor is filled by Create2DTable, and the response is returned unchanged for the
            // caller to check.
            response = creator.Create2DTable(filePath, LECDefinitions.CorrTableType.HP_2D_PINCUSION, mirrorDeflectionAngle, focalLength / 1000.0, adjustedFieldSize / 1000.0, ref kFactor);

            return response;
        }
	}
}
