using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CalriNo.WinLase
{
    /// <summary>
    /// A most-recently-used file list behind a File > Recent Files submenu. The newest file is
    /// first, a file is listed once, and at most maxFiles are kept. The list lives in the current
    /// user's registry under Software\&lt;application name&gt;\&lt;menu item name&gt;, so the job and
    /// graphic lists (two menu items) stay apart. Choosing an entry raises FileSelected; a handler
    /// that answers false has the entry removed.
    /// </summary>
    internal class MruList
    {
        /// <summary>
        /// Called with the chosen file; answer true to keep the entry in the list, false to remove it.
        /// </summary>
        internal delegate bool FileSelectedEventHandler(String fileName);

        internal event FileSelectedEventHandler FileSelected;

        private readonly string registryPath;
        private readonly ToolStripMenuItem menuItem;
        private readonly int maxFiles;
        private readonly List<string> files = new List<string>();

        internal MruList(string appName, ToolStripMenuItem menuItem, int maxFiles)
        {
            this.menuItem = menuItem;
            this.maxFiles = maxFiles;

            // The library's application name may be empty; the program's product name stands in.
            if (string.IsNullOrEmpty(appName))
                appName = Application.ProductName;
            registryPath = @"Software\" + appName + @"\" + menuItem.Name;

            LoadFiles();
            ShowFiles();
        }

        /// <summary>
        /// Puts the file at the top of the list (moving it there if it is listed already).
        /// </summary>
        internal void AddFile(string fileName)
        {
            RemoveFromList(fileName);
            files.Insert(0, fileName);
            while (files.Count > maxFiles)
                files.RemoveAt(files.Count - 1);

            SaveFiles();
            ShowFiles();
        }

        /// <summary>
        /// Takes the file off the list.
        /// </summary>
        internal void RemoveFile(string fileName)
        {
            RemoveFromList(fileName);

            SaveFiles();
            ShowFiles();
        }

        private void RemoveFromList(string fileName)
        {
            files.RemoveAll(f => string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
        }

        private void LoadFiles()
        {
            files.Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath))
            {
                if (key == null)
                    return;

                for (int i = 0; i < maxFiles; i++)
                {
                    string fileName = key.GetValue("File" + i) as string;
                    if (string.IsNullOrEmpty(fileName))
                        break;
                    files.Add(fileName);
                }
            }
        }

        private void SaveFiles()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath))
            {
                foreach (string name in key.GetValueNames())
                    key.DeleteValue(name, false);

                for (int i = 0; i < files.Count; i++)
                    key.SetValue("File" + i, files[i]);
            }
        }

        /// <summary>
        /// Rebuilds the submenu: one numbered item per file, newest first.
        /// </summary>
        private void ShowFiles()
        {
            menuItem.DropDownItems.Clear();
            for (int i = 0; i < files.Count; i++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem((i + 1) + " " + files[i]);
                item.Tag = files[i];
                item.Click += new EventHandler(item_Click);
                menuItem.DropDownItems.Add(item);
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            string fileName = (string)((ToolStripMenuItem)sender).Tag;

            if (FileSelected != null && !FileSelected(fileName))
            {
                RemoveFile(fileName);
            }
        }
    }
}
