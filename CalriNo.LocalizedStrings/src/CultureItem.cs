using System;
using System.Globalization;

namespace CalriNo.LocalizedStrings
{
	/// <summary>
	/// A culture as an entry of a language list. Null stands for the system's own UI culture.
	/// </summary>
	public class CultureItem
	{
		public CultureInfo cultureInfo;

		public CultureItem(CultureInfo cultureInfo)
		{
			this.cultureInfo = cultureInfo ?? CultureInfo.InstalledUICulture;
		}

		public override string ToString()
		{
			return this.cultureInfo.NativeName;
		}
	}
}
