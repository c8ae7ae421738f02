/*
 * A user control that shows the font folder through a FolderExplorer limited to adding, deleting
 * and exporting files. Adding lets the user pick .fnt files and passes each valid one to
 * LECLibrary.InstallFont, and deleting passes each selected file's base name to RemoveFont; both
 * ask first when GetFontRecordPropsByName finds a record for that name. After any install or
 * removal, the font library is rebuilt, the explorer is re-rooted through RefreshList and
 * FontLibraryChanged is raised. Exporting copies the selected font files into a folder the user
 * chooses and leaves the library unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET {

	public sealed partial class FontLibrary : UserControl {

		/// <summary>
		/// Resolved once per instance when the field is initialized; RefreshList re-roots the
		/// explorer at this same path every time.
		/// </summary>
		private readonly string rootFolder = LECLibrary.Instance.GetPath(LECFolderLocation.Font);
		/// <summary>
		/// Reused across selections and cleared at the start of each one, so the inspector receives
		/// only the fonts from the latest selection.
		/// </summary>
		private List<InstalledFont> objectList = new List<InstalledFont>();

		public FontLibrary() {
			InitializeComponent();
		}

		/// <summary>
		/// The explorer's permissions are all set before RefreshList assigns its root folder, so
		/// the first listing is made with these settings.
		/// </summary>
		protected override void OnCreateControl() {
			base.OnCreateControl();
			if(!this.IsHandleCreated)
				this.CreateHandle();
			folderExplorer.ControlAllowDrop = true;
			folderExplorer.AllowAllFilesBrowsing = true;
			folderExplorer.AllowNewFolder = false;
			folderExplorer.AllowNewFile = false;
			folderExplorer.AllowAddFile = true;
			folderExplorer.AllowMoveFile = false;
			folderExplorer.AllowSaveAs = false;
			folderExplorer.AllowRename = false;
			folderExplorer.AllowCopy = false;
			folderExplorer.AllowDelete = true;
			folderExplorer.AllowExportFile = true;
			RefreshList();
		}

		/// <summary>
		/// Runs the explorer's own localization first, then writes the add-file label, so this
		/// font-specific text is the last value set.
		/// </summary>
		public void LocalizeStrings() {
			folderExplorer.LocalizeStrings();
			folderExplorer.AddFileDisplayText = LocStr.GetLocStr((int)LangID.Add_Font);
		}

		/// <summary>
		/// Called on control creation and after each install or removal, with a new DirectoryInfo
		/// each time so the listing matches the folder on disk.
		/// </summary>
		private void RefreshList() {
			folderExplorer.FileFilters = LECCommonLib.FileManagement.GetFileExtensionsByLocation(LECFolderLocation.Font);
			folderExplorer.RootFolder = new DirectoryInfo(rootFolder);
		}

		//**************************************************************************
		//**************************************************************************
		// Local Event handling
		//**************************************************************************
		//**************************************************************************

		private void folderExplorer_DragEnter(object sender, DragEventArgs e) {
		}

		private void folderExplorer_DragOver(object sender, DragEventArgs e) {
		}

		private void folderExplorer_DragDrop(object sender, DragEventArgs e) {
		}

		/// <summary>
		/// Directories are skipped. Each file is looked up by its name without extension, and if
		/// any lookup fails the method returns before the property inspector is updated. An entry
		/// whose bytes FromBytes rejects is left out, but the loop goes on.
		/// </summary>
		private void folderExplorer_OnSelectionChanged(object sender, object[] selections) {
			objectList.Clear();
			byte[] b = null;
			LECResponse err = LECResponse.taOK;
			foreach(object o in selections) {
				if(o is FileSystemInfo) {
					FileSystemInfo t = o as FileSystemInfo;
					if((t.Attributes & FileAttributes.Directory) > 0)
						continue;
					InstalledFont f = new InstalledFont();
					err = MarkerLibPInvoke.GetFontRecordPropsByName(Path.GetFileNameWithoutExtension(t.Name), ref b);
					if(err != LECResponse.taOK)
						return;
					err = f.FromBytes(b);
					if(err == LECResponse.taOK)
						objectList.Add(f);
				}
			}
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, objectList.ToArray());
		}

		/// <summary>
		/// Adding is only allowed when exactly one item is selected and that item is a directory.
		/// Any other selection returns without showing a dialog.
		/// </summary>
		private void folderExplorer_AddFileClick(object sender, object[] fileSystemInfoArray, EventArgs e) {
			if(fileSystemInfoArray.Length != 1)
				return;
			if(!(fileSystemInfoArray[0] is FileSystemInfo))
				return;
			FileSystemInfo fsi = fileSystemInfoArray[0] as FileSystemInfo;
			if((fsi.Attributes & FileAttributes.Directory) == 0)
				return;
			try {
				string[] fileNames = null;
				using(OpenFileDialog openFileDialog1 = new OpenFileDialog()) {
					openFileDialog1.Title = LocStr.GetLocStr((int)LangID.Message86);
					openFileDialog1.InitialDirectory = Settings.Default.FontLibraryImportInitialDirectory;
					openFileDialog1.FileName = "*.fnt";
					openFileDialog1.Filter = "WinLase Laser Font|*.fnt";
					openFileDialog1.Multiselect = true;
					if(openFileDialog1.ShowDialog() == DialogResult.OK) {
						// FileName holds the first selected file, so its directory is remembered
						// as the starting folder for the next import.
						Settings.Default.FontLibraryImportInitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
						fileNames = openFileDialog1.FileNames;
					} else
						return;
				}

				bool refresh = false;
				bool allFiles = false;
				byte[] bits = null;
				LECResponse err = LECResponse.taOK;
				string destinationParent = fsi.FullName;
				InstalledFont f;
				// Files that InstalledFont.FromFile rejects are skipped without a message. A file
				// that loads is checked by its base name against fonts already in the library.
				foreach(string sourceFile in fileNames) {
					f = new InstalledFont();
					err = f.FromFile(sourceFile);
					if(err == LECResponse.taOK) {
						err = MarkerLibPInvoke.GetFontRecordPropsByName(Path.GetFileNameWithoutExtension(sourceFile), ref bits);
						// After the taskdialog sets allFiles through ref, later name clashes skip
						// the prompt and go straight to InstallFont.
						if(err == LECResponse.taOK && bits != null && allFiles == false) {
							DialogResult result = taskdialog.Show(this.Handle,
								LocStr.GetLocStr((int)LangID.Message86),
								LocStr.GetLocStr((int)LangID.NameOfFontFile_0_IsAlreadyInUseInThelibrary_OverwriteFile),
								Path.GetFileNameWithoutExtension(sourceFile),
								LocStr.GetLocStr((int)LangID.Do_this_for_all_the_files),
								ref allFiles,
								String.Empty,
								MessageBoxButtons.YesNoCancel,
								MessageBoxIcon.Exclamation,
								MessageBoxIcon.None);

							// No leaves this font as it is and moves on to the next selected file.
							if(result == DialogResult.No)
								continue;
							// Cancel stops the loop at once; files already installed in this pass
							// are still refreshed below.
							if(result == DialogResult.Cancel)
								break;
						}
						LECLibrary.Instance.InstallFont(sourceFile);
						refresh = true;
					}
				}
				// Only runs if at least one font was installed. RefreshFontLibrary rebuilds the
				// library under a wait cursor, then the explorer is re-rooted and listeners are
				// told, with the click's original EventArgs.
				if(refresh) {
					Cursor.Current = Cursors.WaitCursor;
					LECLibrary.Instance.RefreshFontLibrary();
					Cursor.Current = Cursors.Default;
					RefreshList();
					LECLibrary.Instance.FontLibraryChanged(this, e);
				}
			} catch(Exception exc) {
				// If an exception is thrown after some fonts were installed, the refresh block is
				// skipped for them.
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "FontLibrary.folderExplorer_ImportFileClick - EXCEPTION -" + exc.Message);
				taskdialog.Show(this.Handle, "FontLibrary", LocStr.GetLocStr((int)LangID.Exception), exc.Message + "\r\n\r\n" + exc.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Directories are skipped. A file gets a confirmation prompt only when a font record
		/// exists for its base name; a file with no record goes straight to RemoveFont without
		/// asking.
		/// </summary>
		private void folderExplorer_DeleteClick(object sender, object[] fileSystemInfoArray, EventArgs e) {
			if(fileSystemInfoArray.Length == 0)
				return;
			try {
				bool refresh = false;
				bool allFiles = false;
				byte[] bits = null;
				LECResponse err = LECResponse.taOK;
				foreach(object o in fileSystemInfoArray) {
					if(o is FileSystemInfo) {
						FileSystemInfo t = o as FileSystemInfo;
						if((t.Attributes & FileAttributes.Directory) > 0)
							continue;
						err = MarkerLibPInvoke.GetFontRecordPropsByName(Path.GetFileNameWithoutExtension(t.Name), ref bits);
						if(err == LECResponse.taOK && bits != null && allFiles == false) {
							DialogResult result = taskdialog.Show(this.Handle,
								LocStr.GetLocStr((int)LangID.Delete),
								LocStr.GetLocStr((int)LangID.Error2890),
								Path.GetFileNameWithoutExtension(t.Name),
								LocStr.GetLocStr((int)LangID.Do_this_for_all_the_files),
								ref allFiles,
								String.Empty,
								MessageBoxButtons.YesNoCancel,
								MessageBoxIcon.Exclamation,
								MessageBoxIcon.None);

							if(result == DialogResult.No)
								continue;
							// Unlike export, Cancel here only breaks the loop, so fonts removed
							// before it still trigger the refresh below.
							if(result == DialogResult.Cancel)
								break;
						}
						LECLibrary.Instance.RemoveFont(Path.GetFileNameWithoutExtension(t.Name));
						refresh = true;
					}
				}

				if(refresh) {
					Cursor.Current = Cursors.WaitCursor;
					LECLibrary.Instance.RefreshFontLibrary();
					Cursor.Current = Cursors.Default;
					RefreshList();
					LECLibrary.Instance.FontLibraryChanged(this, e);
				}
			} catch(Exception exc) {
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "FontLibrary.folderExplorer_DeleteClick - EXCEPTION -" + exc.Message);
				taskdialog.Show(this.Handle, "FontLibrary", LocStr.GetLocStr((int)LangID.Exception), exc.Message + "\r\n\r\n" + exc.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The chosen folder is saved to settings and then read back as the destination. Files
		/// without a font record in the library are skipped, and nothing in the library is
		/// refreshed because it is not changed.
		/// </summary>
		private void folderExplorer_ExportFileClick(object sender, object[] fileSystemInfoArray, EventArgs e) {
			if(fileSystemInfoArray.Length == 0)
				return;
			try {
				using(FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog()) {
					folderBrowserDialog1.SelectedPath = Settings.Default.FontLibraryExportInitialDirectory;
					folderBrowserDialog1.Description = LocStr.GetLocStr((int)LangID.FolderBrowserDialogDescription);
					if(folderBrowserDialog1.ShowDialog() == DialogResult.OK)
						Settings.Default.FontLibraryExportInitialDirectory = folderBrowserDialog1.SelectedPath;
					else
						return;
				}
				bool allFiles = false;
				byte[] bits = null;
				string destinationPath = Settings.Default.FontLibraryExportInitialDirectory;
				foreach(object o in fileSystemInfoArray) {
					if(o is FileSystemInfo) {
						FileSystemInfo t = o as FileSystemInfo;
						if((t.Attributes & FileAttributes.Directory) > 0)
							continue;
						if(MarkerLibPInvoke.GetFontRecordPropsByName(Path.GetFileNameWithoutExtension(t.Name), ref bits) != LECResponse.taOK)
							continue;
						// Keeps the file's own name and extension; for example, folder D and name
						// Sans.fnt give D\Sans.fnt.
						string sourcePath = Path.Combine(destinationPath, t.Name);
						// The prompt only appears when a file of that name already exists in the
						// destination and "do this for all" has not been chosen.
						if(File.Exists(sourcePath) && allFiles == false) {
							DialogResult result = taskdialog.Show(this.Handle,
								LocStr.GetLocStr((int)LangID.Message87),
								LocStr.GetLocStr((int)LangID.NameOfFontFile_0_IsAlreadyInUseInThelibrary_OverwriteFile),
								Path.GetFileNameWithoutExtension(sourcePath),
								LocStr.GetLocStr((int)LangID.Do_this_for_all_the_files),
								ref allFiles,
								String.Empty,
								MessageBoxButtons.YesNoCancel,
								MessageBoxIcon.Exclamation,
								MessageBoxIcon.None);

							if(result == DialogResult.No)
								continue;
							// Cancel leaves the whole method, so files not yet reached are not
							// copied.
							if(result == DialogResult.Cancel)
								return;
						}
						// Overwrite is passed as true, because any clash was already confirmed by
						// the prompt above or by allFiles.
						File.Copy(t.FullName, sourcePath, true);
					}
				}
			} catch(Exception exc) {
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "FontLibrary.folderExplorer_ExportFileClick - EXCEPTION -" + exc.Message);
				taskdialog.Show(this.Handle, "FontLibrary", LocStr.GetLocStr((int)LangID.Exception), exc.Message + "\r\n\r\n" + exc.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

	}
}
