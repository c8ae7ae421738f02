using System.ComponentModel;
using cadcontrol = CalriNo.MarkerLib.NET;
using lib = CalriNo.MarkerLib.NET;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for InstalledFontAsPropertyConverter.
	/// </summary>
	public sealed class InstalledFontAsPropertyConverter : StringConverter
	{
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesSupported(
			ITypeDescriptorContext context)
		{
			// Specifies that this type supports a standard set of values 
			// that can be picked from a list.
			return true;
		}
    
		
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesExclusive(
			ITypeDescriptorContext context)
		{
			// Specifies that the list of standard values is not an exclusive list. 
			// If you wanted the property grid to include only the values specified 
			// in the list, then return true.
			return false;
		}

		/// <param name="context"></param>
		/// <returns></returns>
		public override StandardValuesCollection GetStandardValues(
			ITypeDescriptorContext context)
		{
			 // The list of choices is read from the library's font collection each time the list
			 // is opened, so it follows fonts added or removed at run time.
			 AllFontsCollection fontCollOwner = LECLibrary.Instance.FontCollection;
			

			// The names are returned in collection order. An empty collection gives an empty list,
			// and because the list is not exclusive the user can still type a name.
			string[] value = new string[fontCollOwner.Count];

			for (int i = 0;i < fontCollOwner.Count;i++)
					value[i] = fontCollOwner[i].Name;

			return new StandardValuesCollection(value);
		}


	}
}
