/*
 * A single positive length for an object, shown in a property grid through a float dimension
 * converter. It supports copying from another instance and equality on the stored value.
 */
using System.ComponentModel;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	[TypeConverterAttribute(typeof(ObjLengthConverter))]
	public sealed class ObjLength : GlobalizedObject
	{
		float length;

		internal ObjLength(float length)
		{
			this.length = length;
		}

		public ObjLength(ObjLength source)
		{
            length = source.length;
		}

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
 
            ObjLength target = obj as ObjLength;
            if ((object)target == null)
                return false;

            // Return true if the fields match:
            return (target.Length == this.Length);
        }

        /// <summary>
        /// Scales by ten before truncating, so one decimal place affects the hash; for example,
        /// 2.35 gives 23.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)(this.Length * 10.0f);
        }
    
        [GlobalizedCategoryAttribute("3154"),
		DisplayName("3892"),
		Description("3892"),
		TypeConverterAttribute(typeof(FloatDimensionConverter)),
		Browsable(true),
		ReadOnly(false),
		MergableProperty(true)]
		public float Length
		{
			get {return length;}
            set
            {
                // Zero and negative lengths are ignored without error and the previous length is
                // kept.
                if (value <= 0)
                    return;
                length = value;
            }
		}
		
		internal void Copy(ObjLength source)
		{
            length = source.length;
        }
    }
}
