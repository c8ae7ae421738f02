using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using CalriNo.LocalizedStrings;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// CalriNo.LocalizedStrings: property-grid metadata by string id, string tables per culture
    /// (the language option and the property grid of every object).
    /// </summary>
    public class LocalizedStringsTests : IDisposable
    {
        // A culture no other test uses; its table is written beside the library and removed after.
        private const string TableCulture = "nb-NO";
        private readonly string tableFolder;
        /// <summary>
        /// This is captured when xUnit builds the instance for a test, so Dispose restores the
        /// thread's culture even after a failed assert.
        /// </summary>
        private readonly CultureInfo savedCulture = Thread.CurrentThread.CurrentUICulture;

        public LocalizedStringsTests()
        {
            // This test expects LocStr to find its table in the culture folder beside the LocStr
            // assembly.
            this.tableFolder = Path.Combine(Path.GetDirectoryName(typeof(LocStr).Assembly.Location), TableCulture);
            Directory.CreateDirectory(this.tableFolder);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = this.savedCulture;
            LocStr.ShowIndexes = false;
            // The folder is removed before InitResourceManager runs again, so the reloaded manager
            // no longer sees the nb-NO table and later tests get plain ids.
            Directory.Delete(this.tableFolder, true);
            LocStr.InitResourceManager();
        }

        /// <summary>
        /// A table written line by line as TranslationManagerForm.SaveToFile writes it (header line,
        /// then line i for id i; rows without text are empty lines).
        /// </summary>
        private void WriteTranslationFile(params string[] rows)
        {
            using (TextWriter tw = new StreamWriter(Path.Combine(this.tableFolder, "localizedstrings.tlf")))
            {
                // The header comes first, so the first row is id 1. "Fil", null, "Lagre" give ids
                // 1, 2 (empty) and 3.
                tw.WriteLine("OxCODE,MS Sans Serif,8,1252");
                foreach (string row in rows)
                    tw.WriteLine(row);
            }
            // This is called after the writer is closed, so the manager reads the complete file.
            LocStr.InitResourceManager();
        }

        private sealed class Sample : GlobalizedObject
        {
            internal PropertyDescriptorCollection instanceProperties;

            public Sample()
            {
                // Each instance keeps its own collection, and the SetProperty calls change it by
                // ref. That is why changes on one Sample leave the other untouched.
                this.instanceProperties = TypeDescriptor.GetProperties(this);
            }

            /// <summary>
            /// Both categories are expected to read "Mål", the text of id 2. DisplayName "1" reads
            /// "Bredde" and Description "3" reads "Høyde".
            /// </summary>
            [GlobalizedCategory("CAT4,2"), DisplayName("1"), Description("3"), Browsable(true), ReadOnly(false)]
            public int Width { get; set; }

            [GlobalizedCategoryAttribute("2"), DisplayName("3"), Browsable(true), ReadOnly(false)]
            public int Height { get; set; }

            [Browsable(false)]
            public int Hidden { get; set; }
        }

        [Fact]
        public void PropertyGridShowsTheTextsOfTheIdsAndWhatTheOwnerSets()
        {
            this.WriteTranslationFile("Bredde", "Mål", "Høyde");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(TableCulture);
            Sample sample = new Sample();
            Sample other = new Sample();

            // Filtering on Browsable(true) drops Hidden, leaving two properties.
            PropertyDescriptorCollection grid = TypeDescriptor.GetProperties(sample, new Attribute[] { BrowsableAttribute.Yes });
            Assert.Equal(2, grid.Count);
            Assert.Equal("Bredde", grid["Width"].DisplayName);
            Assert.Equal("Mål", grid["Width"].Category);
            Assert.Equal("Høyde", grid["Width"].Description);
            Assert.Equal("Mål", grid["Height"].Category);
            Assert.Null(grid["Hidden"]);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Height", false, ref sample.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Hidden", true, ref sample.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsReadOnly("Width", true, ref sample.instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("Width", LocStr.GetLocStr(1) + " (mm)", ref sample.instanceProperties);

            grid = TypeDescriptor.GetProperties(sample, new Attribute[] { BrowsableAttribute.Yes });
            Assert.Null(grid["Height"]);
            Assert.NotNull(grid["Hidden"]);
            Assert.True(grid["Width"].IsReadOnly);
            Assert.Equal("Bredde (mm)", grid["Width"].DisplayName);
            Assert.Equal("Bredde (mm)", GlobalizedPropertyDescriptor.GetPropertyDisplayName("Width", ref sample.instanceProperties));

            // The changes belong to the one instance.
            grid = TypeDescriptor.GetProperties(other, new Attribute[] { BrowsableAttribute.Yes });
            Assert.NotNull(grid["Height"]);
            Assert.False(grid["Width"].IsReadOnly);
            Assert.Equal("Bredde", grid["Width"].DisplayName);
        }

        [Fact]
        public void SavedTranslationIsWhatGetLocStrReturnsOnceItsCultureIsChosen()
        {
            this.WriteTranslationFile("Fil", null, "Lagre");

            // Before the culture is chosen, id 3 reads as its number.
            Assert.Equal("3", LocStr.GetLocStr(3));
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(TableCulture);
            Assert.Equal("Lagre", LocStr.GetLocStr(3));
            Assert.Equal("Fil", LocStr.GetLocStr((ushort)1));
            // An empty row and an id past the table have no text.
            Assert.Equal("2", LocStr.GetLocStr(2));
            Assert.Equal("Standard", LocStr.GetLocStr(9, "Standard"));

            // While ShowIndexes is set, the id is shown even where a text exists. Dispose clears
            // it too, in case an assert throws first.
            LocStr.ShowIndexes = true;
            Assert.Equal("3", LocStr.GetLocStr(3));
            LocStr.ShowIndexes = false;

            Assert.Contains(LocStr.GetAvailableCultureCollection(), c => c.Name == TableCulture);
            // The translation manager fills its grid from the set, keyed by the ids.
            ResourceSet rs = LocStr.GetResourceSet(new CultureInfo(TableCulture), true, false);
            // Keys are converted to int so that the lookup by the boxed int 3 matches.
            Hashtable rows = new Hashtable();
            IDictionaryEnumerator idEnum = rs.GetEnumerator();
            while (idEnum.MoveNext()) rows[Convert.ToInt32(idEnum.Key)] = idEnum.Value;
            // The empty row for id 2 makes no entry, so there are two ids, not three.
            Assert.Equal(2, rows.Count);
            Assert.Equal("Lagre", rows[3]);
        }
    }
}
