/*
 * Shows a folder's subfolders and matching files as a tree, keeps a multi-selection of its own,
 * and raises events so the host carries out most file actions. Setting RootFolder runs
 * RefreshTreeView, which walks the folders recursively, tags each node with its FileInfo or
 * DirectoryInfo, and fills fileList and folderList. Mouse down changes selectedObjects and
 * re-enables the tools, and mouse up restyles the nodes and tells listeners. The tool and menu
 * clicks pass the selection, or the root folder, to the host through events. Drag and drop copies
 * files into a folder here directly. FileFilters must be set before RootFolder unless the
 * all-files button is checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Threading;
using CalriNo.MarkerLib.NET;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// User control that shows a folder tree filtered by file extension, keeps its own
    /// multi-selection and raises events so the host carries out the file actions. The tree's
    /// native selection is never used; the selected items live in selectedObjects.
    /// </summary>
    internal sealed class FolderExplorer : UserControl
    {
        /// <summary>
        /// The array holds node Tags (FileInfo or DirectoryInfo) taken from the selection. It is
        /// empty for new file and new folder, and holds only the root folder for add file.
        /// </summary>
        public delegate void FileActionHandler(object sender, object[] fileSystemInfoArray, EventArgs e);
        /// <summary>
        /// The name argument is the text typed into the rename form, which has no extension,
        /// because nodes show file names without their extension.
        /// </summary>
        public delegate void FileRenameHandler(object sender, object fileSystemInfo, string name, EventArgs e);
        /// <summary>
        /// folderInfo is whatever the form returns as SelectedFolder after it was offered
        /// FolderListWithRoot. deleteOriginal is true for a move and false for save-as.
        /// </summary>
        public delegate void FileSaveAsHandler(object sender, object fileSystemInfo, object folderInfo, string fileName, bool deleteOriginal, EventArgs e);
        /// <summary>
        /// Listeners receive a new array made by ToArray, so changing it has no effect on
        /// selectedObjects.
        /// </summary>
        public delegate void SelectionChangedHandler(object sender, object[] selections);

        /// <summary>
        /// Null until RootFolder is set. The tree walk starts here, and drag-drop and add file use
        /// it as their default target.
        /// </summary>
        private DirectoryInfo rootFolder;
        /// <summary>
        /// Holds node Tags in the order they were added. Ctrl-clicks append at the end, and Shift
        /// ranges are added from top to bottom. The mouse handlers, EnableFileDependentControls,
        /// ChangeSelection and the click handlers all read this one list, so any code that changes
        /// it should call EnableFileDependentControls and then ChangeSelection.
        /// </summary>
        private List<object> selectedObjects = new List<object>();
        /// <summary>
        /// A one-shot flag. RefreshTreeView sets it, and the first WalkDirectoryTree call clears it
        /// before going down any further.
        /// </summary>
        bool newTree = true;
        /// <summary>
        /// Null by default. WalkDirectoryTree calls Contains on it for every file while the
        /// all-files button is unchecked, so it has to be set before the first walk in that mode.
        /// </summary>
        List<string> fileFilters;
        List<object> fileList = new List<object>();
        List<object> folderList = new List<object>();
        /// <summary>
        /// All the Allow flags start false. Nothing hides a tool until one of the Allow setters
        /// runs, because ManageToolVisibility is called only from those setters, so the designer's
        /// visible state stays until then.
        /// </summary>
        bool allowAllFilesBrowsing = false;
        bool allowNewFolder = false;
        bool allowNewFile = false;
        bool allowAddFile = false;
        bool allowMoveFile = false;
        bool allowSaveAs = false;
        bool allowCopy = false;
        bool allowDelete = false;
        bool allowExportFile = false;
        bool allowRename = false;
        /// <summary>
        /// Null until DefaultObjectPath is set. FileInfo.FullName.Equals(null) returns false, so
        /// while it is null no file blocks delete or rename.
        /// </summary>
        string defaultObjectPath;

        /// <summary>
        /// Owns imageList and contextMenuStrip, which InitializeComponent creates with this
        /// container, and Dispose releases them with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Starts empty. GetImageIndex adds each icon the first time its key is asked for, so the
        /// image positions depend on the order in which file types are met during the walk.
        /// </summary>
        private ImageList imageList;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonAllFiles;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonNewFolder;
        private ToolStripButton toolStripButtonNewFile;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonSaveFileAs;
        private ToolStripButton toolStripButtonDeleteFile;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem newFileToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem newFolderToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        /// <summary>
        /// Docked to fill under the tool strip, with lines hidden. All of its mouse, drag and
        /// BeforeSelect handlers are wired in InitializeComponent.
        /// </summary>
        private DbTreeView treeView;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripButton toolStripButtonMoveFile;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButtonAddFile;
        private ToolStripButton toolStripButtonExportFile;
        private ToolStripMenuItem moveFileToolStripMenuItem;
        private ToolStripMenuItem addFileToolStripMenuItem;
        private ToolStripMenuItem exportFileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;

        /// <summary>
        /// InitializeComponent has to run before the reflection call, because treeView is null
        /// until it does.
        /// </summary>
        public FolderExplorer()
        {
            InitializeComponent();

            // Enable optimized double buffering on the tree view
            System.Reflection.MethodInfo OptimizedDoubleBufferMethod = typeof(Control).GetMethod("SetStyle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // SetStyle is protected on Control, so it can only be called on the tree view through
            // reflection. Double buffering cuts the flicker when nodes are restyled on every
            // selection change.
            OptimizedDoubleBufferMethod.Invoke(treeView, new object[] { ControlStyles.OptimizedDoubleBuffer, true });
        }

        /// <summary>
        /// Creates the handle up front so the tree view exists before RootFolder or the Allow flags
        /// are set. It then starts with an empty selection, which leaves only the "no selection"
        /// tools enabled.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (!IsHandleCreated)
            {
                CreateHandle();
            }

            this.selectedObjects.Clear();
            // Applies the empty-selection enabling whatever the Allow flags are. Hidden tools are
            // enabled too, but they stay out of sight.
            this.EnableFileDependentControls();
        }

        /// <summary>
        /// Each event is raised only when a handler is attached. With none attached, the matching
        /// tool click does nothing.
        /// </summary>
        public event SelectionChangedHandler OnSelectionChanged;
        public event FileActionHandler NewFileClick;
        public event FileActionHandler NewFolderClick;
        public event FileSaveAsHandler SaveAsClick;
        public event FileActionHandler CopyClick;
        public event FileActionHandler DeleteClick;
        public event FileRenameHandler RenameClick;
        public event FileActionHandler AddFileClick;
        public event FileActionHandler ExportFileClick;
        /// <summary>
        /// This event passes on the clicked menu item as its sender, not this control, unlike the
        /// other events.
        /// </summary>
        public event ProfileLibrary.ContextMenuEventHandler PropertiesItemClick;

        /// <summary>
        /// Setting the root rebuilds the whole tree and clears the selection. Listeners are then
        /// told the selection is now empty, so they see an empty array even if they had never been
        /// told about a selection.
        /// </summary>
        internal DirectoryInfo RootFolder
        {
            get { return this.rootFolder; }
            set 
            {
                this.rootFolder = value;
                this.RefreshTreeView();

                if (OnSelectionChanged != null)
                {
                    OnSelectionChanged(this, this.selectedObjects.ToArray());
                }
            }
        }

        /// <summary>
        /// Holds extensions with the leading dot (for example ".prb"), because they are compared
        /// with Path.GetExtension output. The list's Contains is case-sensitive, so ".PRB" does not
        /// match ".prb". It must be set before the tree is built unless all-files browsing is
        /// checked.
        /// </summary>
        internal List<string> FileFilters
        {
            get { return this.fileFilters; }
            set { this.fileFilters = value; }
        }

        /// <summary>
        /// Passes straight through to the tree view. The designer sets AllowDrop to true, so drops
        /// are accepted until the host turns it off.
        /// </summary>
        internal bool ControlAllowDrop
        {
            get { return this.treeView.AllowDrop; }
            set { this.treeView.AllowDrop = value; }
        }

        /// <summary>
        /// Only shows or hides the all-files button. It neither checks it nor rebuilds the tree;
        /// the filter depends on the button's Checked state, which only its click handler changes.
        /// </summary>
        internal bool AllowAllFilesBrowsing
        {
            get { return this.allowAllFilesBrowsing; }
            set 
            { 
                this.allowAllFilesBrowsing = value;
                this.ManageToolVisibility();
            }
        }

        /// <summary>
        /// Write-only. It sets both the tooltip and the menu text, and a later LocalizeStrings call
        /// overwrites both, so call this after localizing.
        /// </summary>
        internal string NewFolderDisplayText
        {
            set
            {
                this.toolStripButtonNewFolder.ToolTipText = value;
                this.newFolderToolStripMenuItem.Text = value;
            }
        }

        internal bool AllowNewFolder
        {
            get { return this.allowNewFolder; }
            set
            {
                this.allowNewFolder = value;
                this.ManageToolVisibility();
            }
        }

        internal string NewFileDisplayText
        {
            set
            {
                this.toolStripButtonNewFile.ToolTipText = value;
                this.newFileToolStripMenuItem.Text = value;
            }
        }

        internal bool AllowNewFile
        {
            get { return this.allowNewFile; }
            set
            {
                this.allowNewFile = value;
                this.ManageToolVisibility();
            }
        }

        internal string AddFileDisplayText
        {
            set
            {
                this.toolStripButtonAddFile.ToolTipText = value;
                this.addFileToolStripMenuItem.Text = value;
            }
        }

        internal bool AllowAddFile
        {
            get { return this.allowAddFile; }
            set
            {
                this.allowAddFile = value;
                this.ManageToolVisibility();
            }
        }

        internal string MoveFileDisplayText
        {
            set
            {
                this.toolStripButtonMoveFile.ToolTipText = value;
                this.moveFileToolStripMenuItem.Text = value;
            }
        }

        internal bool AllowMoveFile
        {
            get { return this.allowMoveFile; }
            set
            {
                this.allowMoveFile = value;
                this.ManageToolVisibility();
            }
        }

        internal string SaveFileAsDisplayText
        {
            set
            {
                this.toolStripButtonSaveFileAs.ToolTipText = value;
                this.saveAsToolStripMenuItem.Text = value;
            }
        }

        internal bool AllowSaveAs
        {
            get { return this.allowSaveAs; }
            set
            {
                this.allowSaveAs = value;
                this.ManageToolVisibility();
            }
        }

        internal string CopyDisplayText
        {
            set
            {
                this.toolStripButtonCopy.ToolTipText = value;
                this.copyToolStripMenuItem.Text = value;
            }
        }

        internal bool AllowCopy
        {
            get { return this.allowCopy; }
            set
            {
                this.allowCopy = value;
                this.ManageToolVisibility();
            }
        }

        internal string DeleteDisplayText
        {
            set
            {
                this.toolStripButtonDeleteFile.ToolTipText = value;
                this.deleteToolStripMenuItem.Text = value;
            }
        }

        internal bool AllowDelete
        {
            get { return this.allowDelete; }
            set
            {
                this.allowDelete = value;
                this.ManageToolVisibility();
            }
        }

        internal string ExportFileDisplayText
        {
            set
            {
                this.toolStripButtonExportFile.ToolTipText = value;
                this.exportFileToolStripMenuItem.Text = value;
            }
        }

        internal bool AllowExportFile
        {
            get { return this.allowExportFile; }
            set
            {
                this.allowExportFile = value;
                this.ManageToolVisibility();
            }
        }

        /// <summary>
        /// Only the menu item changes, because rename has no toolbar button.
        /// </summary>
        internal string RenameDisplayText
        {
            set
            {
                this.renameToolStripMenuItem.Text = value;
            }
        }

        internal bool AllowRename
        {
            get { return this.allowRename; }
            set
            {
                this.allowRename = value;
                this.ManageToolVisibility();
            }
        }

        /// <summary>
        /// Holds every file node's FileInfo added by the last tree walk, in walk order. It is
        /// cleared and refilled on each refresh.
        /// </summary>
        internal List<object> FileList
        {
            get { return this.fileList; }
            set { this.fileList = value; }
        }

        /// <summary>
        /// Holds subfolders only. The root folder itself never has a node and is not in this list.
        /// </summary>
        internal List<object> FolderList
        {
            get { return this.folderList; }
            set { this.folderList = value; }
        }

        /// <summary>
        /// Builds a new list on every call with the root first, followed by the subfolders, so that
        /// folder pickers can also target the root.
        /// </summary>
        internal List<object> FolderListWithRoot
        {
            // When RootFolder has not been set, the first entry is null.
            get 
            {
                List<object> list = new List<object>();
                list.Add(this.RootFolder);
                list.AddRange(this.folderList);

                return list;
            }
        }

        /// <summary>
        /// Full path of the object that may not be deleted or renamed. It is compared exactly, case
        /// included, with FileInfo.FullName.
        /// </summary>
        internal string DefaultObjectPath
        {
            set { this.defaultObjectPath = value; }
        }

        /// <summary>
        /// Each toolbar button and its menu twin read the same string id, so the two always show
        /// the same wording. Rename and properties have menu items only. This overwrites anything
        /// set through the DisplayText properties.
        /// </summary>
        internal void LocalizeStrings()
        {
            this.toolStripButtonAllFiles.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(3373);
            this.toolStripButtonNewFile.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(4366);
            this.toolStripButtonNewFolder.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(308);
            this.toolStripButtonMoveFile.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(278);
            this.toolStripButtonSaveFileAs.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(81);
            this.toolStripButtonCopy.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(303);
            this.toolStripButtonDeleteFile.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(84);
            this.toolStripButtonAddFile.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(2288);
            this.toolStripButtonExportFile.ToolTipText = CalriNo.LocalizedStrings.LocStr.GetLocStr(87);            

            this.newFileToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(4366);
            this.newFolderToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(308);
            this.moveFileToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(278);
            this.saveAsToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(81);
            this.copyToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(303);
            this.deleteToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(84);
            this.renameToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2492);
            this.addFileToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(2288);
            this.exportFileToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(87);
            this.propertiesToolStripMenuItem.Text = CalriNo.LocalizedStrings.LocStr.GetLocStr(41);
        }

        private bool IsDefault(string currentPath)
        {
            return this.defaultObjectPath.Equals(currentPath);
        }

        /// <summary>
        /// Matches the full path exactly, case included. Files are searched before folders, and the
        /// search stops at the first match. If nothing matches, the selection stays cleared, but
        /// the controls and listeners are not updated.
        /// </summary>
        internal void SetSelectedObjectByName(string name)
        {
            // The selection is emptied before the search, so an unknown name leaves nothing
            // selected. The bold styling on the tree stays until the next ChangeSelection.
            this.selectedObjects.Clear();

            foreach (FileSystemInfo file in this.FileList)
            {
                if (file.FullName.Equals(name))
                {
                    this.selectedObjects.Add(file);
                    // Only the first match is selected, even if the same path appears twice in the
                    // lists.
                    this.EnableFileDependentControls();
                    this.ChangeSelection();
                    return;
                }
            }

            foreach (FileSystemInfo folder in this.FolderList)
            {
                if (folder.FullName.Equals(name))
                {
                    this.selectedObjects.Add(folder);
                    this.EnableFileDependentControls();
                    this.ChangeSelection();
                    return;
                }
            }
        }

        /// <summary>
        /// The order matters. newTree must be set before the walk so that the root folder is not
        /// added as a node. BeginUpdate/EndUpdate wrap the rebuild so it repaints once. The
        /// selection is cleared because the old node tags are gone.
        /// </summary>
        private void RefreshTreeView()
        {
            this.newTree = true;
            this.treeView.BeginUpdate();
            this.treeView.Nodes.Clear();
            this.selectedObjects.Clear();
            this.fileList.Clear();
            this.folderList.Clear();
            // Passing null as the parent, together with newTree, puts the root's files and
            // subfolders at the top level of the tree.
            this.WalkDirectoryTree(this.rootFolder, null);
            // Every folder is opened after the rebuild, so the whole tree is visible at once.
            this.treeView.ExpandAll();
            // This has to come after the walk, because it sets ShowPlusMinus from
            // folderList.Count, which the walk has just refilled.
            this.EnableFileDependentControls();
            this.treeView.EndUpdate();
        }

        /// <summary>
        /// Recursive walk. On the first call newTree is true and no node is made for the root, so
        /// dirNode stays null. The root's files and subfolders are then added directly at the top
        /// level of the tree. Every later call makes a folder node and records the folder in
        /// folderList.
        /// </summary>
        private void WalkDirectoryTree(DirectoryInfo root, TreeNode parent)
        {
            FileInfo[] files = null;
            DirectoryInfo[] subDirs = null;
            TreeNode dirNode = null;

            if (this.newTree)
            {
                this.newTree = false;
            }
            else
            {
                // The node shows the folder's Name, not its full path; the DirectoryInfo kept in
                // Tag carries the full path.
                dirNode = new TreeNode(root.Name);
                if (parent == null)
                {
                    // A null parent here means a first-level subfolder, because the root itself
                    // has no node and passes null down.
                    this.treeView.Nodes.Add(dirNode);                    
                }
                else
                {
                    parent.Nodes.Add(dirNode);
                }
                dirNode.Tag = root;
                dirNode.ImageIndex = this.GetImageIndex("Folder");

                // Folders are recorded depth-first in pre-order. Example: root holding S1 (which
                // holds T) and S2 gives [S1, T, S2].
                this.folderList.Add(root);
            }

            
            // If the folder cannot be read, files stays null. In that case neither its files nor
            // its subfolders are walked, but its own node (if any) stays in the tree.
            try
            {
                // With the "*.*" pattern every file is returned; filtering by extension happens in
                // the loop below.
                files = root.GetFiles("*.*");
            }
            catch (System.UnauthorizedAccessException e)
            {
                // Only UnauthorizedAccessException is logged. DirectoryNotFoundException, for
                // example a folder removed between the listing and the walk, is passed over
                // silently.
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "FolderExplorer.WalkDirectoryTree - UnauthorizedAccessException -" + e.Message);
            }
            catch (System.IO.DirectoryNotFoundException)
            {
            }

       
            if (files != null)
            {
                TreeNode fileNode;
                foreach (FileInfo file in files)
                {
                    // Example: with the filters {".prb"} and the all-files button unchecked,
                    // "a.prb" is shown as "a" and "a.txt" is skipped. Names are shown without
                    // their extension, so "a.prb" and "a.fnt" in one folder both appear as "a".
                    if (this.toolStripButtonAllFiles.Checked || this.fileFilters.Contains(Path.GetExtension(file.Name)))
                    {
                        // The node text drops the extension, but the FileInfo in Tag keeps the
                        // full name.
                        fileNode = new TreeNode(Path.GetFileNameWithoutExtension(file.Name));
                        if (dirNode == null)
                        {
                            this.treeView.Nodes.Add(fileNode);                            
                        }
                        else
                        {
                            dirNode.Nodes.Add(fileNode);
                        }
                        fileNode.Tag = file;
                        // The icon key is the raw extension, so ".PRB" in capitals falls to the
                        // default image, while ".prb" gets the profile image.
                        fileNode.ImageIndex = this.GetImageIndex(Path.GetExtension(file.Name));
                        // fileList follows walk order. Example: root with a.prb and folder S
                        // holding b.prb gives [a.prb, b.prb].
                        this.fileList.Add(file);
                        
                    }
                }

                subDirs = root.GetDirectories();

                foreach (DirectoryInfo sub in subDirs)
                {
                    // Recursion starts only after every file of this folder has been added, so
                    // inside each folder the files come before the subfolders in the tree.
                    this.WalkDirectoryTree(sub, dirNode);
                }
            }            
        }
       
        /// <summary>
        /// Adds each icon to the image list the first time its key is needed and reuses it
        /// afterwards. All unknown keys share the single "Default" image. The returned value is the
        /// image's position in the list, not the key.
        /// </summary>
        private int GetImageIndex(string key)
        {
            // Keys are compared case-sensitively. "Folder" is used for folder nodes, and file
            // extensions are used for file nodes.
            switch (key)
            {
                case ".fnt":
                    if (this.treeView.ImageList.Images.IndexOfKey(key) == -1)
                    {
                        this.treeView.ImageList.Images.Add(key, Properties.Resources.lasertextobj);
                    }
                    return this.treeView.ImageList.Images.IndexOfKey(key);

                case ".prb":
                    if (this.treeView.ImageList.Images.IndexOfKey(key) == -1)
                    {
                        this.treeView.ImageList.Images.Add(key, Properties.Resources.profile);
                    }
                    return this.treeView.ImageList.Images.IndexOfKey(key);

                case "TrueType":
                    if (this.treeView.ImageList.Images.IndexOfKey(key) == -1)
                    {
                        this.treeView.ImageList.Images.Add(key, Properties.Resources.truetypetextobj);
                    }
                    return this.treeView.ImageList.Images.IndexOfKey(key);

                case "Folder":
                    if (this.treeView.ImageList.Images.IndexOfKey(key) == -1)
                    {
                        this.treeView.ImageList.Images.Add(key, Properties.Resources.folder);
                    }
                    return this.treeView.ImageList.Images.IndexOfKey(key);

                default:
                    // Every unknown key maps to one shared "Default" entry, so the list holds at
                    // most one image for all unrecognized types.
                    if (this.treeView.ImageList.Images.IndexOfKey("Default") == -1)
                    {
                        this.treeView.ImageList.Images.Add("Default", Properties.Resources._default);
                    }
                    return this.treeView.ImageList.Images.IndexOfKey("Default");
            }
        }

        /// <summary>
        /// Shows the selection by restyling the nodes whose Tag is in selectedObjects: bold and
        /// blue for selected nodes, regular and black for the rest. This takes the place of the
        /// native highlight, which BeforeSelect always cancels.
        /// </summary>
        private void ChangeSelection()
        {
            // BeginUpdate and EndUpdate wrap the restyling, so the tree repaints once and not for
            // each node.
            this.treeView.BeginUpdate();
            controlsutil.SetNodesToStyleByTag(this.treeView, this.selectedObjects, FontStyle.Bold, FontStyle.Regular, Color.Blue, Color.Black);
            this.treeView.EndUpdate();

            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(this, this.selectedObjects.ToArray());
            }
        }

        /// <summary>
        /// Returns null when nothing is selected. Because DirectoryInfo derives from
        /// FileSystemInfo, the FileSystemInfo filter returns folders as well as files; the
        /// DirectoryInfo filter returns folders only. The first pass sizes the array and the second
        /// pass fills it in selection order.
        /// </summary>
        private string[] GetSelectedFilesArray(Type filter)
        {
            if (this.selectedObjects.Count == 0)
            {
                return null;
            }

            // The filter is checked in each test, so no item is counted twice. Example: selection
            // [x.prb, folder S] with the FileSystemInfo filter gives 2 paths, and with the
            // DirectoryInfo filter gives only S. Any other filter type gives an empty array, not
            // null.
            int count = 0;

            foreach (object item in this.selectedObjects)
            {
                if (item is FileSystemInfo && filter == typeof(FileSystemInfo))
                {
                    count++;
                }

                if (item is DirectoryInfo && filter == typeof(DirectoryInfo))
                {
                    count++;
                }
            }

            string[] files = new string[count];
            count = 0;

            foreach (object item in this.selectedObjects)
            {
                if (item is FileSystemInfo && filter == typeof(FileSystemInfo))
                {
                    files[count++] = (item as FileSystemInfo).FullName;
                }

                if (item is DirectoryInfo && filter == typeof(DirectoryInfo))
                {
                    files[count++] = (item as DirectoryInfo).FullName;
                }
            }

            return files;
        }

        /// <summary>
        /// Copies marking-device files into a local folder. Every item must be an LECDeviceFile.
        /// Existing names are only reported; the copy still runs with overwrite set. Copying stops
        /// at the first device response other than success, so any files after that one are not
        /// copied.
        /// </summary>
        private void CopyFilesFromDeviceToPC(List<object> collection, string path)
        {
            // Names are checked in the target folder before the copy starts, and only the file
            // name is used, not any device location.
            List<string> existing = new List<string>();

            LECDeviceFile deviceFile = null;

            foreach (object file in collection)
            {
                 deviceFile = file as LECDeviceFile;
                 if (File.Exists(Path.Combine(path, deviceFile.FileName)))
                {
                    existing.Add(deviceFile.FileName);
                }
            }

            if (existing.Count > 0)
            {
                MessageBox.Show("File(s) exist!");
            }
           
            // The wait cursor is set after the warning box is closed, so it covers only the device
            // copies.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            LECResponse retval = LECResponse.RESP_SUCCESS;
            foreach (object file in collection)
            {

                deviceFile = file as LECDeviceFile;
                // The device file name is used as both the source name and the local name, and the
                // last argument asks for overwrite.
                retval = deviceFile.Device.CopyFileFromDevice(deviceFile.FileName, deviceFile.FileName, deviceFile.Location, string.Empty, path, true);

                if (retval != LECResponse.RESP_SUCCESS)
                {
                    MessageBox.Show("Continue or quit? Error: " + retval.ToString());
                    break;                    
                }
            }

            // This is reached after a break too, so the cursor is reset whether the loop ends
            // early or not.
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Copies local files flat into the target folder and overwrites files with the same name.
        /// Example: "C:\a\x.prb" dropped on "D:\p" becomes "D:\p\x.prb". Any exception ends the
        /// remaining copies and is logged and shown to the user.
        /// </summary>
        private void CopyFiles(string[] files, string path)
        {
            try
            {
                List<string> existing = new List<string>();

                foreach (string file in files)
                {
                    // Only the file name is kept. Two sources with the same name from different
                    // folders both land on the same target path, and the later one wins.
                    if (File.Exists(Path.Combine(path, Path.GetFileName(file))))
                    {
                        existing.Add(Path.GetFileName(file));
                    }
                }

                if (existing.Count > 0)
                {
                    MessageBox.Show("File(s) exist!");
                }

                Cursor.Current = Cursors.WaitCursor;

                foreach (string file in files)
                {
                    // Copies run in array order, and overwrite is true, so the earlier warning
                    // does not stop a copy.
                    File.Copy(file, Path.Combine(path, Path.GetFileName(file)), true);
                }

                Cursor.Current = Cursors.Default;
            }
            catch (Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "FolderExplorer.CopyFiles - EXCEPTION -" + e.Message);
                // Concatenating a null InnerException adds nothing, so the message then ends with
                // the blank line.
                taskdialog.Show(this.Handle, "CopyFiles", CalriNo.LocalizedStrings.LocStr.GetLocStr(4363), e.Message + "\r\n\r\n" + e.InnerException, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows or hides each tool and its menu item from the Allow flags. Each separator is shown
        /// only when there are visible items in the groups on both sides of it, so no separator
        /// appears at an edge or next to another separator.
        /// </summary>
        private void ManageToolVisibility()
        {
            this.toolStripButtonAllFiles.Visible = this.allowAllFilesBrowsing;
            // Example: all-files on, with only copy allowed, hides this separator, because nothing
            // from the creation group follows it.
            this.toolStripSeparator1.Visible = (this.allowAllFilesBrowsing && (this.allowNewFolder || this.allowNewFile || this.allowAddFile || this.allowMoveFile || this.allowSaveAs));
            
            this.toolStripButtonNewFile.Visible = this.allowNewFile;
            this.newFileToolStripMenuItem.Visible = this.allowNewFile;

            this.toolStripButtonNewFolder.Visible = this.allowNewFolder;
            this.newFolderToolStripMenuItem.Visible = this.allowNewFolder;

            this.moveFileToolStripMenuItem.Visible = this.allowMoveFile;
            this.toolStripButtonMoveFile.Visible = this.allowMoveFile;

            this.toolStripButtonSaveFileAs.Visible = this.allowSaveAs;
            this.saveAsToolStripMenuItem.Visible = this.allowSaveAs;

            // The toolbar separator2 and the menu separator4 stand at the same place between the
            // creation group and copy/delete, so they share one rule. Example: new file plus
            // delete shows both, and new file alone hides both.
            this.toolStripSeparator2.Visible = ((this.allowNewFolder || this.allowNewFile || this.allowAddFile || this.allowMoveFile || this.allowSaveAs) && (this.allowCopy || this.allowDelete));
            this.toolStripSeparator4.Visible = ((this.allowNewFolder || this.allowNewFile || this.allowAddFile || this.allowMoveFile || this.allowSaveAs) && (this.allowCopy || this.allowDelete));

            this.toolStripButtonCopy.Visible = this.allowCopy;
            this.copyToolStripMenuItem.Visible = this.allowCopy;

            this.toolStripButtonDeleteFile.Visible = this.allowDelete;
            this.deleteToolStripMenuItem.Visible = this.allowDelete;


            // Only the toolbar has this separator, between copy/delete and export. Rename has no
            // toolbar button, so it plays no part here.
            this.toolStripSeparator3.Visible = ((this.allowCopy || this.allowDelete) && this.allowExportFile);
            // Menu separator between copy/delete and rename. Example: delete and rename both
            // allowed shows it, and rename alone hides it.
            this.toolStripSeparator5.Visible = ((this.allowCopy || this.allowDelete) && this.allowRename);

            this.renameToolStripMenuItem.Visible = this.allowRename;
            this.toolStripSeparator6.Visible = (this.allowRename && this.allowExportFile);

            this.toolStripButtonAddFile.Visible = this.allowAddFile;
            this.addFileToolStripMenuItem.Visible = this.allowAddFile;

            this.toolStripButtonExportFile.Visible = this.allowExportFile;
            this.exportFileToolStripMenuItem.Visible = this.allowExportFile;

            // Depends on export alone, because the properties item after it is never hidden by
            // this method.
            this.toolStripSeparator7.Visible = this.allowExportFile;
        }

        /// <summary>
        /// Enables tools based on how many items are selected and what kind they are. Whenever the
        /// default object is selected, delete and rename stay off. Move, save-as and copy need
        /// exactly one file. Export with several items selected needs every item to be a file. The
        /// Allow flags only limit delete and rename here; visibility is handled separately by
        /// ManageToolVisibility.
        /// </summary>
        private void EnableFileDependentControls()
        {
            // Delete and rename start from their Allow flags and can only be turned off below. The
            // other tools ignore their flags here.
            bool enableDelete = this.allowDelete;
            bool enableRename = this.allowRename;

            foreach (object item in this.selectedObjects)
            {
                // Only FileInfo items are compared, so a folder whose path equals the default path
                // does not block delete or rename.
                if (item is FileInfo)
                {
                    FileInfo file = item as FileInfo;
                    if (file.FullName.Equals(this.defaultObjectPath))
                    {
                        enableDelete = false;
                        enableRename = false;
                    }
                }
            }

            // The expand glyphs are only shown when at least one subfolder exists; top-level files
            // alone do not need them.
            this.treeView.ShowPlusMinus = this.folderList.Count > 0;

            // With nothing selected, only the tools that create or add are enabled, and properties
            // is disabled.
            if (this.selectedObjects.Count == 0)
            {
                this.toolStripButtonAllFiles.Enabled = true;
                this.toolStripButtonNewFile.Enabled = true;
                this.toolStripButtonNewFolder.Enabled = true;
                this.toolStripButtonMoveFile.Enabled = false;
                this.toolStripButtonSaveFileAs.Enabled = false;
                this.toolStripButtonCopy.Enabled = false;
                this.toolStripButtonDeleteFile.Enabled = false;
                this.toolStripButtonAddFile.Enabled = true;
                this.toolStripButtonExportFile.Enabled = false;

                this.newFileToolStripMenuItem.Enabled = true;
                this.newFolderToolStripMenuItem.Enabled = true;
                this.moveFileToolStripMenuItem.Enabled = false;
                this.saveAsToolStripMenuItem.Enabled = false;
                this.copyToolStripMenuItem.Enabled = false;
                this.deleteToolStripMenuItem.Enabled = false;
                this.renameToolStripMenuItem.Enabled = false;
                this.addFileToolStripMenuItem.Enabled = true;
                this.exportFileToolStripMenuItem.Enabled = false;
                this.propertiesToolStripMenuItem.Enabled = false;
            }
            else if (this.selectedObjects.Count == 1)
            {
                this.toolStripButtonAllFiles.Enabled = true;
                this.toolStripButtonNewFile.Enabled = false;
                this.toolStripButtonNewFolder.Enabled = false;
                // With one item, a folder disables move, save-as and copy, but export stays
                // enabled for folders as well as files.
                this.toolStripButtonMoveFile.Enabled = (!(this.selectedObjects[0] is DirectoryInfo));
                this.toolStripButtonSaveFileAs.Enabled = (!(this.selectedObjects[0] is DirectoryInfo));
                this.toolStripButtonCopy.Enabled = (!(this.selectedObjects[0] is DirectoryInfo));
                this.toolStripButtonDeleteFile.Enabled = enableDelete;
                this.toolStripButtonAddFile.Enabled = true;
                this.toolStripButtonExportFile.Enabled = true;

                this.newFileToolStripMenuItem.Enabled = false;
                this.newFolderToolStripMenuItem.Enabled = false;
                this.moveFileToolStripMenuItem.Enabled = (!(this.selectedObjects[0] is DirectoryInfo));
                this.saveAsToolStripMenuItem.Enabled = (!(this.selectedObjects[0] is DirectoryInfo));
                this.copyToolStripMenuItem.Enabled = (!(this.selectedObjects[0] is DirectoryInfo));
                this.deleteToolStripMenuItem.Enabled = enableDelete;
                this.renameToolStripMenuItem.Enabled = enableRename;
                this.addFileToolStripMenuItem.Enabled = true;
                this.exportFileToolStripMenuItem.Enabled = true;                
                this.propertiesToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.toolStripButtonAllFiles.Enabled = true;
                this.toolStripButtonNewFile.Enabled = false;
                this.toolStripButtonNewFolder.Enabled = false;
                this.toolStripButtonMoveFile.Enabled = false;
                this.toolStripButtonSaveFileAs.Enabled = false;
                this.toolStripButtonCopy.Enabled = false;
                this.toolStripButtonDeleteFile.Enabled = enableDelete;
                this.toolStripButtonAddFile.Enabled = true;
                // Example: three files enable export. Two files and one folder give a count of 1,
                // which disables it.
                this.toolStripButtonExportFile.Enabled = (this.CountDirectoryObjects() == 0);

                this.newFileToolStripMenuItem.Enabled = false;
                this.newFolderToolStripMenuItem.Enabled = false;
                this.moveFileToolStripMenuItem.Enabled = false;
                this.saveAsToolStripMenuItem.Enabled = false;
                this.copyToolStripMenuItem.Enabled = false;
                this.deleteToolStripMenuItem.Enabled = enableDelete;
                this.renameToolStripMenuItem.Enabled = false;
                this.addFileToolStripMenuItem.Enabled = true;
                this.exportFileToolStripMenuItem.Enabled = (this.CountDirectoryObjects() == 0);                
                this.propertiesToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Counts the selected DirectoryInfo items. The multi-selection branch calls it twice, once
        /// for the button and once for the menu item.
        /// </summary>
        private int CountDirectoryObjects()
        {
            int count = 0;
            foreach (object item in this.selectedObjects)
            {
                if (item is DirectoryInfo)
                {
                    count++;
                }
            }

            return count;
        }

        #region tree view events
        /// <summary>
        /// A drag starts only from a node that is already selected. Plain clicks on a selected node
        /// keep the whole selection, so all selected paths are carried as a file drop. Folders can
        /// be included in that drop because they are FileSystemInfo too.
        /// </summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                // Only TreeNode items start a drag; anything else is passed over.
                if (e.Item is TreeNode)
                {
                    TreeNode node = e.Item as TreeNode;
                    if (!this.selectedObjects.Contains(node.Tag))
                    {
                        return;
                    }

                    // Every node built by the walk carries a FileSystemInfo, so this check passes
                    // for any node of this tree.
                    if (node.Tag is FileSystemInfo)
                    {
                        string[] dragFiles = this.GetSelectedFilesArray(typeof(System.IO.FileSystemInfo));
                        if (dragFiles != null)
                        {
                            if (dragFiles.Length > 0)
                            {
                                // The drag carries plain path strings in FileDrop format, so other
                                // programs and this tree's own DragDrop can accept it. Copy is the
                                // only effect offered.
                                this.DoDragDrop(new DataObject(DataFormats.FileDrop, dragFiles), DragDropEffects.Copy);
                            }
                        }
                    }
                }
            }
            catch { };
        }

        private void treeView_DragEnter(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Sets the allowed effect for each position. Over empty space, the drop goes to the root.
        /// Over a folder node, it goes into that folder. Over a file node, the drop is refused. In
        /// both accepted cases, the payload must pass the extension check against fileFilters.
        /// </summary>
        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // DragEventArgs gives screen coordinates, so they are turned into client
                // coordinates before the node lookup.
                TreeNode node = this.treeView.GetNodeAt(this.treeView.PointToClient(new Point(e.X, e.Y)));
                if (node == null)
                {
                    // A List<object> payload is checked before FileDrop, so when both formats are
                    // present the list decides the effect.
                    if (e.Data.GetDataPresent(typeof(List<object>)))
                    {
                        List<object> source = (List<object>)e.Data.GetData(typeof(List<object>));
                        if (LECLibrary.CheckFileDestination(source, this.fileFilters))
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }

                        return;
                    }
                    else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        string[] sourceFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                        if (LECLibrary.CheckFileDestination(sourceFiles, this.fileFilters))
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }

                        return;
                    }
                }

                // If node is null and the payload has neither format, reading node.Tag throws, and
                // the catch below sets the effect to None.
                if (node.Tag is DirectoryInfo)
                {
                    // Pauses briefly and then expands the folder under the cursor, so a drag can
                    // open nested folders by hovering over them.
                    Thread.Sleep(200);
                    node.Expand();

                    if (e.Data.GetDataPresent(typeof(List<object>)))
                    {
                        List<object> source = (List<object>)e.Data.GetData(typeof(List<object>));
                        if (LECLibrary.CheckFileDestination(source, this.fileFilters))
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }

                        return;
                    }
                    else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        string[] sourceFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                        if (LECLibrary.CheckFileDestination(sourceFiles, this.fileFilters))
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }

                        return;
                    }
                }

                // Reached for file nodes, or for a folder whose payload has neither format.
                e.Effect = DragDropEffects.None;
            }
            catch
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The drop target defaults to the root folder. Only a folder node changes the target; a
        /// drop on a file node still goes to the root. A device list is copied only when its first
        /// item is an LECDeviceFile.
        /// </summary>
        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                TreeNode node = this.treeView.GetNodeAt(this.treeView.PointToClient(new Point(e.X, e.Y)));

                // If no folder node is under the cursor, the drop goes to the root folder.
                string destinationFolder = this.rootFolder.FullName;

                if (node != null)
                {
                    if (node.Tag is DirectoryInfo)
                    {
                        DirectoryInfo directory = node.Tag as DirectoryInfo;
                        destinationFolder = directory.FullName;
                    }
                }

                // A list payload takes priority over FileDrop. A list whose first item is not an
                // LECDeviceFile copies nothing.
                if (e.Data.GetDataPresent(typeof(List<object>)))
                {
                    List<object> source = (List<object>)e.Data.GetData(typeof(List<object>));
                    if (source.Count > 0)
                    {
                        if (source[0] is LECDeviceFile)
                        {
                            CopyFilesFromDeviceToPC(source, destinationFolder);
                        }
                    }
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] sourceFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // Files are copied flat into the target, and any subfolder structure in the
                    // dropped paths is lost.
                    this.CopyFiles(sourceFiles, destinationFolder);
                }

                MessageBox.Show("Need to add new node");
            }
            catch
            {
                // Exceptions from the device copy or the lookup end up here, and only the cursor
                // is reset.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Always cancels the native selection so that mouse handling alone controls
        /// selectedObjects and its highlighting.
        /// </summary>
        private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Updates selectedObjects on mouse down. Listeners are notified later, on mouse up. A
        /// click on empty space clears the selection. Ctrl toggles the clicked item. Shift selects
        /// a range. A plain click on an unselected item replaces the selection, and a plain click
        /// on a selected item leaves the selection unchanged so it can be dragged.
        /// </summary>
        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseEventArgs.Location is already in the tree's client coordinates, so no
            // conversion is needed.
            TreeNode node = this.treeView.GetNodeAt(e.Location);
           
            if (node == null)
            {
                // The tools are updated now, but listeners hear of the empty selection only on
                // mouse up.
                this.selectedObjects.Clear();
                this.EnableFileDependentControls();

                // A right click on empty space opens the menu with only the creation items
                // enabled.
                if (e.Button == MouseButtons.Right)
                {
                    // Display the shortcut menu
                    this.contextMenuStrip.Show(this.treeView.PointToScreen(e.Location));
                }
                return;
            }

            // Ctrl is checked before Shift, so holding both toggles the item and selects no range.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (this.selectedObjects.Contains(node.Tag))
                {
                    this.selectedObjects.Remove(node.Tag);
                }
                else
                {
                    // A Ctrl-click appends at the end, so selectedObjects holds click order, not
                    // tree order.
                    this.selectedObjects.Add(node.Tag);
                }             
            }
            else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // With nothing selected, Shift selects every node from the top visible node down
                // to the clicked one, following NextNode, which only steps through siblings.
                if (this.selectedObjects.Count == 0)
                {
                    TreeNode n = node.TreeView.TopNode;
                    while (n != null)
                    {
                        this.selectedObjects.Add(n.Tag);
                        if (n == node)
                        {
                            break;
                        }
                        n = n.NextNode;
                    }
                }
                else
                {
                    // Finds the selected sibling nearest to the clicked node. firstNode is the
                    // last selected node above the click; lastNode is the first selected node
                    // below it, and it is used only when no node above is selected. Example:
                    // siblings A..E with B selected, click D: B..D is selected. With E selected,
                    // click B: B..E is selected.
                    TreeNode firstNode = null;
                    TreeNode lastNode = null;
                    TreeNode n = node.TreeView.TopNode;
                    // on is true until the walk passes the clicked node, then false. Selected
                    // nodes met before the click become firstNode, and those after it are
                    // candidates for lastNode. If no sibling of the clicked node is selected, both
                    // stay null and the Clear below leaves nothing selected.
                    bool on = true;
                    while (n != null)
                    {
                        if (this.selectedObjects.Contains(n.Tag))
                        {
                            if (on)
                            {
                                firstNode = n;
                                lastNode = null;
                            }
                            else
                            {
                                firstNode = null;
                                if (lastNode == null)
                                {
                                    lastNode = n;
                                }
                            }
                        }

                        if (n == node)
                        {
                            on = !on;
                        }

                        n = n.NextNode;
                    }

                    this.selectedObjects.Clear();

                    if (firstNode != null)
                    {
                        n = firstNode;
                        while (n != null)
                        {
                            this.selectedObjects.Add(n.Tag);
                            if (n == node)
                            {
                                break;
                            }
                            n = n.NextNode;
                        }                        
                    }
                    else if (lastNode != null)
                    {
                        n = node;
                        while (n != null)
                        {
                            this.selectedObjects.Add(n.Tag);
                            if (n == lastNode)
                            {
                                break;
                            }
                            n = n.NextNode;
                        }
                    }
                }
            }
            else
            {
                // A plain click on a node that is already selected keeps the whole selection, so a
                // drag can carry it.
                if (!this.selectedObjects.Contains(node.Tag))
                {
                    this.selectedObjects.Clear();
                    this.selectedObjects.Add(node.Tag);
                }
            }

            // Tools are enabled from the new selection right away, while the restyling and
            // notification wait for mouse up.
            this.EnableFileDependentControls();
            
            // The menu opens after the selection update, so its enabled items match the node that
            // was just clicked.
            if (e.Button == MouseButtons.Right)
            {
                // Display the shortcut menu
                this.contextMenuStrip.Show(this.treeView.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Notifies listeners once per click, after the selection has been updated in MouseDown.
        /// </summary>
        private void treeView_MouseUp(object sender, MouseEventArgs e)
        {            
            // Runs on every mouse up, even when the selection did not change, so listeners can be
            // notified more than once for the same selection.
            this.ChangeSelection();
        }
        #endregion

        #region tool strip events
        /// <summary>
        /// Toggles between filtered and all-files browsing and rebuilds the tree, which also clears
        /// the selection.
        /// </summary>
        private void toolStripButtonAllFiles_Click(object sender, EventArgs e)
        {
            // The button is toggled here by hand, because the designer does not set CheckOnClick.
            // The rebuild then reads the new Checked state.
            this.toolStripButtonAllFiles.Checked = !this.toolStripButtonAllFiles.Checked;
            this.RefreshTreeView();
        }

        private void NewFile_Click(object sender, System.EventArgs e)
        {
            if (this.NewFileClick != null)
            {
                // An empty array is sent because nothing from the selection is passed; the host
                // chooses where to create.
                this.NewFileClick(this, new object[] { }, e);
            }
        }

        private void NewFolder_Click(object sender, System.EventArgs e)
        {
            if (this.NewFolderClick != null)
            {
                // This is sent the same way as new file, with an empty array and no target folder.
                this.NewFolderClick(this, new object[] { }, e);
            }
        }

        /// <summary>
        /// Only works with exactly one item selected. A move is sent as a save-as with
        /// deleteOriginal set to true. Text entry is disabled in the form, so the node's current
        /// name is sent with the chosen folder.
        /// </summary>
        private void MoveFile_Click(object sender, System.EventArgs e)
        {
            if (this.selectedObjects.Count != 1)
            {
                return;
            }

            // The node is found only to place the form over it and to take its text; the event
            // itself sends the selected object.
            TreeNode node = controlsutil.FindNodeByTag(this.treeView, this.selectedObjects[0]);
            if (node == null)
            {
                return;
            }

            // Node bounds are in client coordinates, so they are turned into screen coordinates to
            // place the form at the node's top-left corner.
            Point location =  this.treeView.PointToScreen(new Point(node.Bounds.X, node.Bounds.Y));
            FramelessGetTextForm form = new FramelessGetTextForm(location);
            form.TextFieldText = node.Text;
            form.TitleText = CalriNo.LocalizedStrings.LocStr.GetLocStr(278);
            form.TextLabelText = CalriNo.LocalizedStrings.LocStr.GetLocStr(219);
            form.FolderLabelText = CalriNo.LocalizedStrings.LocStr.GetLocStr(1220);
            form.EnableTextEntry = false;
            form.BrowseFolder = true;
            form.FolderList = this.FolderListWithRoot;

            DialogResult result = form.ShowDialog(this);

            // Only Cancel stops here; any other dialog result goes on to raise the event.
            if (result == DialogResult.Cancel)
            {
                return;
            }

            if (this.SaveAsClick != null)
            {
                this.SaveAsClick(this, this.selectedObjects[0], form.SelectedFolder, form.TextFieldText, true, e);
            }
        }

        /// <summary>
        /// Works the same way as a move, but lets the user edit the name and sends deleteOriginal
        /// as false, so the original is kept.
        /// </summary>
        private void SaveFileAs_Click(object sender, System.EventArgs e)
        {
            if (this.selectedObjects.Count != 1)
            {
                return;
            }

            TreeNode node = controlsutil.FindNodeByTag(this.treeView, this.selectedObjects[0]);
            if (node == null)
            {
                return;
            }
            
            Point location = this.treeView.PointToScreen(new Point(node.Bounds.X, node.Bounds.Y));
            FramelessGetTextForm form = new FramelessGetTextForm(location);
            form.TextFieldText = node.Text;
            form.TitleText = CalriNo.LocalizedStrings.LocStr.GetLocStr(81);
            form.TextLabelText = CalriNo.LocalizedStrings.LocStr.GetLocStr(219);
            form.FolderLabelText = CalriNo.LocalizedStrings.LocStr.GetLocStr(1220);
            // Unlike a move, the name can be edited here, and the typed text is sent as fileName.
            form.EnableTextEntry = true;
            form.BrowseFolder = true;
            form.FolderList = this.FolderListWithRoot;

            DialogResult result = form.ShowDialog(this);

            if (result == DialogResult.Cancel)
            {
                return;
            }

            if (this.SaveAsClick != null)
            {
                this.SaveAsClick(this, this.selectedObjects[0], form.SelectedFolder, form.TextFieldText, false, e);
            }
        }

        /// <summary>
        /// Only the first selected item is passed. The buttons enable copy only when exactly one
        /// file is selected.
        /// </summary>
        private void Copy_Click(object sender, EventArgs e)
        {
            if (this.CopyClick != null)
            {
                // The item is wrapped in a one-element array to fit the shared FileActionHandler
                // signature.
                this.CopyClick(this, new object[] {this.selectedObjects[0]}, e);
            }
        }

        private void DeleteFile_Click(object sender, System.EventArgs e)
        {
            if (this.DeleteClick != null)
            {
                // Every selected item is sent in selection order, and folders are included.
                this.DeleteClick(this, this.selectedObjects.ToArray(), e);
            }
        }

        /// <summary>
        /// Raises RenameClick only when the name was changed. The name compared and sent has no
        /// extension, because node text is the file name without its extension.
        /// </summary>
        private void Rename_Click(object sender, EventArgs e)
        {
            if (this.selectedObjects.Count != 1)
            {
                return;
            }

            TreeNode node = controlsutil.FindNodeByTag(this.treeView, this.selectedObjects[0]);
            if (node == null)
            {
                return;
            }
            
            Point location = this.treeView.PointToScreen(new Point(node.Bounds.X, node.Bounds.Y));
            FramelessGetTextForm form = new FramelessGetTextForm(location);
            form.TextFieldText = node.Text;
            form.TitleText = CalriNo.LocalizedStrings.LocStr.GetLocStr(2492);
            form.TextLabelText = CalriNo.LocalizedStrings.LocStr.GetLocStr(219);
            form.FolderLabelText = CalriNo.LocalizedStrings.LocStr.GetLocStr(1220);
            form.EnableTextEntry = true;
            // Only a name is asked for, with no folder list, because a rename stays in the same
            // folder.
            form.BrowseFolder = false;

            DialogResult result = form.ShowDialog(this);

            if (result == DialogResult.Cancel)
            {
                return;
            }

            // The comparison is case-sensitive, so changing "a" to "A" counts as a change and
            // raises the event.
            if (form.TextFieldText.Equals(node.Text))
            {
                return;
            }

            if (this.RenameClick != null)
            {
                this.RenameClick(this, this.selectedObjects[0], form.TextFieldText, e);
            }
        }

        /// <summary>
        /// Always passes the root folder as the target, whatever is selected.
        /// </summary>
        private void AddFile_Click(object sender, System.EventArgs e)
        {
            if (this.AddFileClick != null)
            {
                // The selection is ignored; only the root folder is sent.
                this.AddFileClick(this, new object[] {this.RootFolder}, e);
            }
        }

        private void ExportFile_Click(object sender, System.EventArgs e)
        {
            if (this.ExportFileClick != null)
            {
                // Every selected item is sent. With a single selection this can be a folder,
                // because export stays enabled for one folder.
                this.ExportFileClick(this, this.selectedObjects.ToArray(), e);
            }
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.PropertiesItemClick != null)
            {
                // The menu item is passed on as sender, not this control.
                this.PropertiesItemClick(sender, e);
            }
        }
        #endregion        

        protected override void Dispose(bool disposing)
        {
            // components holds the image list and the context menu. The tree view and tool strip
            // are children in Controls, and base.Dispose disposes them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Each toolbar button and its menu item share one Click handler, so the enabling and
        /// visibility code sets both together. The tree view is added before the tool strip, so the
        /// docked tool strip takes the top and the tree fills the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAllFiles = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonNewFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSaveFileAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonExportFile = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.exportFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.treeView = new DbTreeView();
            this.toolStrip.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAllFiles,
            this.toolStripSeparator1,
            this.toolStripButtonNewFolder,
            this.toolStripButtonNewFile,
            this.toolStripButtonAddFile,
            this.toolStripButtonMoveFile,
            this.toolStripButtonSaveFileAs,
            this.toolStripSeparator2,
            this.toolStripButtonCopy,
            this.toolStripButtonDeleteFile,
            this.toolStripSeparator3,
            this.toolStripButtonExportFile});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(270, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButtonAllFiles
            // 
            this.toolStripButtonAllFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAllFiles.Image = Properties.Resources.showall;
            this.toolStripButtonAllFiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonAllFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAllFiles.Name = "toolStripButtonAllFiles";
            this.toolStripButtonAllFiles.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAllFiles.Click += new System.EventHandler(this.toolStripButtonAllFiles_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonNewFolder
            // 
            this.toolStripButtonNewFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewFolder.Image = Properties.Resources.newfolder;
            this.toolStripButtonNewFolder.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewFolder.Name = "toolStripButtonNewFolder";
            this.toolStripButtonNewFolder.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNewFolder.ToolTipText = "New Folder";
            this.toolStripButtonNewFolder.Click += new System.EventHandler(this.NewFolder_Click);
            // 
            // toolStripButtonNewFile
            // 
            this.toolStripButtonNewFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewFile.Image = Properties.Resources.newbtn;
            this.toolStripButtonNewFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewFile.Name = "toolStripButtonNewFile";
            this.toolStripButtonNewFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNewFile.ToolTipText = "New";
            this.toolStripButtonNewFile.Click += new System.EventHandler(this.NewFile_Click);
            // 
            // toolStripButtonAddFile
            // 
            this.toolStripButtonAddFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddFile.Image = Properties.Resources.addfile;
            this.toolStripButtonAddFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonAddFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFile.Name = "toolStripButtonAddFile";
            this.toolStripButtonAddFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddFile.ToolTipText = "Add";
            this.toolStripButtonAddFile.Click += new System.EventHandler(this.AddFile_Click);
            // 
            // toolStripButtonMoveFile
            // 
            this.toolStripButtonMoveFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveFile.Image = Properties.Resources.movetofolder;
            this.toolStripButtonMoveFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMoveFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveFile.Name = "toolStripButtonMoveFile";
            this.toolStripButtonMoveFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMoveFile.ToolTipText = "Move";
            this.toolStripButtonMoveFile.Click += new System.EventHandler(this.MoveFile_Click);
            // 
            // toolStripButtonSaveFileAs
            // 
            this.toolStripButtonSaveFileAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveFileAs.Image = Properties.Resources.saveselection;
            this.toolStripButtonSaveFileAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSaveFileAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSaveFileAs.Name = "toolStripButtonSaveFileAs";
            this.toolStripButtonSaveFileAs.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSaveFileAs.ToolTipText = "Save As";
            this.toolStripButtonSaveFileAs.Click += new System.EventHandler(this.SaveFileAs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Image = Properties.Resources.copyimage;
            this.toolStripButtonCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.ToolTipText = "Copy";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripButtonDeleteFile
            // 
            this.toolStripButtonDeleteFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteFile.Image = Properties.Resources.delete;
            this.toolStripButtonDeleteFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonDeleteFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteFile.Name = "toolStripButtonDeleteFile";
            this.toolStripButtonDeleteFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteFile.ToolTipText = "Delete";
            this.toolStripButtonDeleteFile.Click += new System.EventHandler(this.DeleteFile_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonExportFile
            // 
            this.toolStripButtonExportFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExportFile.Image = Properties.Resources.exportimage;
            this.toolStripButtonExportFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonExportFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExportFile.Name = "toolStripButtonExportFile";
            this.toolStripButtonExportFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExportFile.ToolTipText = "Export";
            this.toolStripButtonExportFile.Click += new System.EventHandler(this.ExportFile_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFolderToolStripMenuItem,
            this.newFileToolStripMenuItem,
            this.addFileToolStripMenuItem,
            this.moveFileToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator4,
            this.copyToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator5,
            this.renameToolStripMenuItem,
            this.toolStripSeparator6,
            this.exportFileToolStripMenuItem,
            this.toolStripSeparator7,
            this.propertiesToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(156, 248);
            // 
            // newFolderToolStripMenuItem
            // 
            this.newFolderToolStripMenuItem.Image = Properties.Resources.newfolder;
            this.newFolderToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newFolderToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newFolderToolStripMenuItem.Name = "newFolderToolStripMenuItem";
            this.newFolderToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.newFolderToolStripMenuItem.Text = "New Folder";
            this.newFolderToolStripMenuItem.Click += new System.EventHandler(this.NewFolder_Click);
            // 
            // newFileToolStripMenuItem
            // 
            this.newFileToolStripMenuItem.Image = Properties.Resources.newbtn;
            this.newFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newFileToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newFileToolStripMenuItem.Name = "newFileToolStripMenuItem";
            this.newFileToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.newFileToolStripMenuItem.Text = "New";
            this.newFileToolStripMenuItem.Click += new System.EventHandler(this.NewFile_Click);
            // 
            // addFileToolStripMenuItem
            // 
            this.addFileToolStripMenuItem.Image = Properties.Resources.addfile;
            this.addFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.addFileToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            this.addFileToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.addFileToolStripMenuItem.Text = "Add";
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.AddFile_Click);
            // 
            // moveFileToolStripMenuItem
            // 
            this.moveFileToolStripMenuItem.Image = Properties.Resources.movetofolder;
            this.moveFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.moveFileToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.moveFileToolStripMenuItem.Name = "moveFileToolStripMenuItem";
            this.moveFileToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.moveFileToolStripMenuItem.Text = "Move...";
            this.moveFileToolStripMenuItem.Click += new System.EventHandler(this.MoveFile_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = Properties.Resources.saveselection;
            this.saveAsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveAsToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveFileAs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(152, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = Properties.Resources.copyimage;
            this.copyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.Copy_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = Properties.Resources.delete;
            this.deleteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteFile_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(152, 6);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.renameToolStripMenuItem.Text = "Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.Rename_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(152, 6);
            // 
            // exportFileToolStripMenuItem
            // 
            this.exportFileToolStripMenuItem.Image = Properties.Resources.exportimage;
            this.exportFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exportFileToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportFileToolStripMenuItem.Name = "exportFileToolStripMenuItem";
            this.exportFileToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.exportFileToolStripMenuItem.Text = "Export";
            this.exportFileToolStripMenuItem.Click += new System.EventHandler(this.ExportFile_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(152, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = Properties.Resources.propertiesimage;
            this.propertiesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.propertiesToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.propertiesToolStripMenuItem.Text = "Properties...";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // treeView
            // 
            this.treeView.AllowDrop = true;
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.Location = new System.Drawing.Point(0, 25);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.ShowLines = false;
            this.treeView.Size = new System.Drawing.Size(270, 192);
            this.treeView.TabIndex = 3;
            this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseUp);
            this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_DragDrop);
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
            this.treeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView_DragEnter);
            this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeSelect);
            this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
            // 
            // FolderExplorer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.toolStrip);
            this.Name = "FolderExplorer";
            this.Size = new System.Drawing.Size(270, 217);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
