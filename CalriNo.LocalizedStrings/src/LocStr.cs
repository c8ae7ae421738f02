using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;

namespace CalriNo.LocalizedStrings
{
	/// <summary>
	/// Texts by string id, in the current UI culture. The texts come from the string tables that
	/// StringTableResourceManager reads; an id that no table gives a text for comes back as its number.
	/// </summary>
	public static partial class LocStr
	{
		private static StringTableResourceManager resourceManager =
			new StringTableResourceManager(Path.GetDirectoryName(typeof(LocStr).Assembly.Location));

		private static bool showIndexes;

		/// <summary>
		/// While set (the translation manager sets it while it is open), every text is shown as its
		/// string id.
		/// </summary>
		public static bool ShowIndexes
		{
			get { return showIndexes; }
			set { showIndexes = value; }
		}

		/// <summary>
		/// Starts over with the tables, so that texts are read again (LECLibrary calls it after the
		/// UI culture changes).
		/// </summary>
		public static void InitResourceManager()
		{
			resourceManager = new StringTableResourceManager(resourceManager.Folder);
		}

		/// <summary>
		/// The text of the id in the current UI culture, or the id itself.
		/// </summary>
		public static string GetLocStr(int id)
		{
			return GetLocStr(id, id.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The text of the id in the current UI culture, or defaultText when no table has one.
		/// </summary>
		public static string GetLocStr(int id, string defaultText)
		{
			if (showIndexes)
				return id.ToString(CultureInfo.InvariantCulture);
			string text = resourceManager.GetString(id.ToString(CultureInfo.InvariantCulture), Thread.CurrentThread.CurrentUICulture);
			return text ?? defaultText;
		}

		public static string GetLocStr(uint id)
		{
			return GetLocStr((int)id);
		}

		public static string GetLocStr(ushort id)
		{
			return GetLocStr((int)id);
		}

		/// <summary>
		/// A member of one of the string-id enums: its value is the id.
		/// </summary>
		public static string GetLocStr(Enum id)
		{
			return GetLocStr(Convert.ToInt32(id, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The cultures that have a string table of their own.
		/// </summary>
		public static List<CultureInfo> GetAvailableCultureCollection()
		{
			List<CultureInfo> cultures = new List<CultureInfo>();
			foreach (string directory in Directory.GetDirectories(resourceManager.Folder))
			{
				if (!StringTableResourceManager.HasTable(directory))
					continue;
				try
				{
					cultures.Add(CultureInfo.GetCultureInfo(Path.GetFileName(directory)));
				}
				catch (ArgumentException)
				{
					// a folder that is not named after a culture
				}
			}
			cultures.Sort(delegate(CultureInfo a, CultureInfo b) { return string.CompareOrdinal(a.Name, b.Name); });
			return cultures;
		}

		/// <summary>
		/// The string table of a culture, keyed by the ids written as numbers.
		/// </summary>
		public static ResourceSet GetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
		{
			return resourceManager.GetResourceSet(culture, createIfNotExists, tryParents);
		}
	}
}
