using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Represents the width and height of an object.
	/// </summary>
	[TypeConverter(typeof(ObjSizeConverter))]
	public sealed class ObjSize : GlobalizedObject
	{
		/// <summary>
		/// Internal constructor
		/// </summary>
		internal ObjSize()
		{
		}
		
		/// <summary>
		/// Internal construtor
		/// </summary>
		internal ObjSize(double width, double height)
		{
			this.width = width;
			this.height = height;
		}
		
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source"></param>
		public ObjSize(ObjSize source)
		{
			this.width = source.width;
			this.height = source.height;
		}

		/// <summary>
		/// Overridden Equals function for ObjSize
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if(obj == null)
				return false;
			else
			{
				ObjSize size = obj as ObjSize;
				if(size == null)
					return false;
				else
				{
					if((size.Height == this.Height)
						&&(size.Width == this.Width))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Overridden GetHashCode.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Truncates the area, so 2.5 by 3 hashes to 7. Equal sizes always give equal hashes.
			return (int)(this.Height*this.Width);
		}

		#region Object Properties
		/// <summary>
		/// Get/Set the width of the object that options are being set for.
		/// Useful for objects like bitmaps where the width of the object needs
		/// to be known to align the laser properly to the object.
		/// </summary>
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[GlobalizedCategoryAttribute("3154")]
		[MergableProperty(true)]
		[DisplayName("1650")]
		[Description("1650")]
		[Browsable(true)]
		[ReadOnly(false)]
		public double Width
		{
			get { return this.width; }
			set 
			{ 
				// Zero or negative widths are ignored and the old value is kept.
				if(value <= 0) return;
				this.width = value; 
			}
		}

		/// <summary>
		/// Get/Set the height of the object that options are being set for.
		/// Useful for objects like bitmaps where the height of the object needs
		/// to be known to align the laser properly to the object.
		/// </summary>
		[TypeConverter(typeof(DoubleDimensionConverter))]
		[Description("1651")]
		[MergableProperty(true)]
		[GlobalizedCategoryAttribute("3154")]
		[DisplayName("1651")]
		[Browsable(true)]
		[ReadOnly(false)]
		public double Height
		{
			get { return this.height; }
			set 
			{ 
				// Zero or negative heights are ignored and the old value is kept.
				if(value <= 0) return;
				this.height = value; 
			}
		}
		#endregion

		#region Private Internal Methods


		/// <summary>
		/// "Copies" the values contained in on ObjSize
		/// object to another ObjSize object.
		/// </summary>
		/// <param name="source">The source object</param>
		internal void Copy(ObjSize source)
		{
			this.width = source.width;
			this.height = source.height;
		}
		#endregion

		#region Private Member Variables
		private double width;
		private double height;

		#endregion

	}
}
