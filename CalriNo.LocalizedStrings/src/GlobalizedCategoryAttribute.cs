using System;
using System.ComponentModel;

namespace CalriNo.LocalizedStrings
{
	/// <summary>
	/// A category given by string id: "id", or "CATn,id" where CATn only numbers the category in
	/// the source. The category shown is the text of the id.
	/// </summary>
	public class GlobalizedCategoryAttribute : CategoryAttribute
	{
		private readonly string categoryId;

		public GlobalizedCategoryAttribute(string category)
			: base(category)
		{
			this.categoryId = category;
		}

		/// <summary>
		/// The text of the id in the current culture. (Category itself keeps the first text it
		/// was asked for.)
		/// </summary>
		internal string LocalizedCategory
		{
			get { return this.GetLocalizedString(this.categoryId); }
		}

		protected override string GetLocalizedString(string value)
		{
			int comma = value.IndexOf(',');
			if (comma >= 0 && value.StartsWith("CAT", StringComparison.Ordinal))
				value = value.Substring(comma + 1);
			return GlobalizedPropertyDescriptor.Localize(value.Trim());
		}
	}
}
