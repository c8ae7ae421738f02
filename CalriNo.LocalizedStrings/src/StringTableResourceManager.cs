using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;

namespace CalriNo.LocalizedStrings
{
	/// <summary>
	/// The resource manager behind LocStr. Its resource sets are the string tables the translation
	/// manager writes: a ".tlf" file (a header line, then line i holds the text of string id i).
	/// The neutral table is "localizedstrings.tlf" beside this assembly;
	/// the table of a culture is the same file in a folder named after the culture, as satellite
	/// resources are laid out. The keys of every set are the string ids written as numbers.
	/// </summary>
	internal sealed class StringTableResourceManager : ResourceManager
	{
		internal const string TableName = "localizedstrings";

		private readonly string folder;

		/// <summary>
		/// Sets read so far, by culture name. A culture without a table is kept as null so its
		/// folder is looked at only once.
		/// </summary>
		private readonly Dictionary<string, ResourceSet> tables = new Dictionary<string, ResourceSet>();

		internal StringTableResourceManager(string folder)
		{
			this.folder = folder;
		}

		internal string Folder
		{
			get { return this.folder; }
		}

		/// <summary>
		/// The set of the culture. Without a table of its own, tryParents walks up to the parent
		/// cultures and ends at the neutral set, which always exists (empty when there is no neutral
		/// table). createIfNotExists gives an empty set to a culture that has none yet.
		/// </summary>
		public override ResourceSet GetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
		{
			if (culture == null)
				culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			lock (this.tables)
			{
				ResourceSet set = this.Table(culture);
				for (CultureInfo parent = culture; set == null && tryParents && !parent.Equals(CultureInfo.InvariantCulture); )
				{
					parent = parent.Parent;
					set = this.Table(parent);
				}
				if (set == null && createIfNotExists)
				{
					set = new ResourceSet(new TableReader(new Hashtable()));
					this.tables[culture.Name] = set;
				}
				return set;
			}
		}

		protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
		{
			return this.GetResourceSet(culture, createIfNotExists, tryParents);
		}

		/// <summary>
		/// The text of the key from the first of the culture and its parents whose table has it, or
		/// null.
		/// </summary>
		public override string GetString(string name, CultureInfo culture)
		{
			if (culture == null)
				culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			for (CultureInfo c = culture; ; c = c.Parent)
			{
				ResourceSet set;
				lock (this.tables)
				{
					set = this.Table(c);
				}
				string text = set == null ? null : set.GetString(name);
				if (text != null || c.Equals(CultureInfo.InvariantCulture))
					return text;
			}
		}

		public override string GetString(string name)
		{
			return this.GetString(name, null);
		}

		/// <summary>
		/// True when the folder holds a string table.
		/// </summary>
		internal static bool HasTable(string directory)
		{
			return File.Exists(Path.Combine(directory, TableName + ".tlf"));
		}

		private ResourceSet Table(CultureInfo culture)
		{
			ResourceSet set;
			if (this.tables.TryGetValue(culture.Name, out set))
				return set;
			bool neutral = culture.Equals(CultureInfo.InvariantCulture);
			string directory = neutral ? this.folder : Path.Combine(this.folder, culture.Name);
			Hashtable entries = null;
			if (File.Exists(Path.Combine(directory, TableName + ".tlf")))
				entries = ReadTranslationFile(Path.Combine(directory, TableName + ".tlf"));
			else if (neutral)
				entries = new Hashtable();
			set = entries == null ? null : new ResourceSet(new TableReader(entries));
			this.tables[culture.Name] = set;
			return set;
		}

		/// <summary>
		/// A file as TranslationManagerForm.SaveToFile writes it: line 0 is the header, line i the
		/// text of id i. An empty line is an id without text.
		/// </summary>
		internal static Hashtable ReadTranslationFile(string fileName)
		{
			Hashtable entries = new Hashtable();
			using (StreamReader sr = new StreamReader(fileName, true))
			{
				string line = sr.ReadLine();
				for (int id = 1; (line = sr.ReadLine()) != null; id++)
				{
					if (line.Length > 0)
						entries[id.ToString(CultureInfo.InvariantCulture)] = line;
				}
			}
			return entries;
		}

		/// <summary>
		/// Hands the entries of a table to a ResourceSet.
		/// </summary>
		private sealed class TableReader : IResourceReader
		{
			private readonly Hashtable entries;

			internal TableReader(Hashtable entries)
			{
				this.entries = entries;
			}

			public IDictionaryEnumerator GetEnumerator()
			{
				return this.entries.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

			public void Close()
			{
			}

			public void Dispose()
			{
			}
		}
	}
}
