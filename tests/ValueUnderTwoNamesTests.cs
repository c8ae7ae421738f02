using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;
using static Program.Tests.JobEditingTests;

namespace Program.Tests
{
    /// <summary>
    /// A value set under one spelling of an enum member and read under another: the option the
    /// Options dialog raises and the main window reads, the output bits a Set Port shows and
    /// edits, and the lens's input ports the grid names; and a member listed in the property grid
    /// once, not again under an added spelling.
    /// </summary>
    [Collection("LECLibrary")]
    public class ValueUnderTwoNamesTests
    {
        private readonly LECLibraryFixture fixture;

        public ValueUnderTwoNamesTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void NewDefaultLaserChosenInOptionsIsShownInTheStatusBar()
        {
            // A second laser in the library, taken by the engine behind the refused Import.
            LaserConfig laser = new LaserConfig();
            laser.DisplayName = "Fibre 30 W";
            // A unique name, so that runs do not collide in the shared temp folder.
            string file = Path.Combine(Path.GetTempPath(), "fibre30_" + Guid.NewGuid().ToString("N") + ".xml");
            Assert.Equal(LECResponse.LEC_OK, laser.ToXML(file));
            object[] install = { ConfigurationFileType.CFG_LASER, file, 0UL, new StringBuilder(256) };
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)typeof(LECLibrary).Assembly.GetType("CalriNo.MarkerLib.NET.MarkerLibPInvoke")
                .GetMethod("NewConfigRecord", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, install));
            File.Delete(file);
            // Rereads the collection so the options page lists the new laser.
            Call(LECLibrary.Instance, "GetInstalledConfigCollection", ConfigurationFileType.CFG_LASER);

            LaserConfig before = LECLibrary.Instance.DefaultLaser;
            Form main = new WinLase().Main;
            Form dialog = null;
            try
            {
                ToolStripItem label = (ToolStripItem)Get(main, "toolStripLabelDefaultLaser");
                Assert.NotEqual("Fibre 30 W", label.Text);

                // Tools > Options > Laser library: pick the laser, Set As Default, OK.
                dialog = (Form)Activator.CreateInstance(Type.GetType("CalriNo.WinLase.Forms.OptionsForm, CalriNo.WinLase", true), true);
                dialog.Show();
                object options = Get(dialog, "options");
                // The refused licence lists no pages; a licensed product gets the laser library node.
                TreeView pages = (TreeView)Get(options, "treeView");
                Assert.Empty(pages.Nodes);
                TreeNode page = new TreeNode("3387");
                // The Tag pairs the tab page with the configuration type for the node.
                page.Tag = Activator.CreateInstance(options.GetType().GetNestedType("CurrentOption", BindingFlags.NonPublic),
                    Get(options, "tabPageConfigLibrary"), ConfigurationFileType.LASER);
                pages.Nodes.Add(page);
                // The point lies 4 pixels inside the node's bounds, so the click lands on the
                // node.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, page.Bounds.X + 4, page.Bounds.Y + 4, 0);
                // Down, then Up, as a real click is delivered.
                Call(options, "treeView_MouseDown", pages, click);
                Call(options, "treeView_MouseUp", pages, click);
                TreeView lasers = (TreeView)Get(Get(options, "configLibraryManager"), "treeView");
                lasers.SelectedNode = lasers.Nodes.Cast<TreeNode>().Single(n => n.Text == "Fibre 30 W");
                Call(options, "buttonDefault_Click", options, EventArgs.Empty);
                Call(dialog, "buttonOK_Click", dialog, EventArgs.Empty);
                Application.DoEvents();

                Assert.Equal("Fibre 30 W", label.Text);
            }
            finally
            {
                if (dialog != null)
                    dialog.Dispose();
                main.Dispose();
                Application.DoEvents();
                // The old default back, told to the open jobs as Options tells them.
                LaserConfig added = LECLibrary.Instance.DefaultLaser;
                LECLibrary.Instance.DefaultLaser = before;
                // Raised as Options raises it, so open jobs follow the restored default.
                Call(LECLibrary.Instance, "OptionsChangeEvent", this, new LECOptionEventArgs(LECOptionsType.DefaultLaser));
                if (added != null && added.DisplayName == "Fibre 30 W")
                    LECLibrary.Instance.RemoveLaser(added);
            }
        }

        /// <summary>
        /// Acts as both the property grid context and the editor service. GetService returns itself
        /// only for the editor service.
        /// </summary>
        private sealed class DropDown : ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
        {
            public object Instance { get; set; }
            public PropertyDescriptor PropertyDescriptor { get; set; }
            public IContainer Container { get { return null; } }
            public CheckedListBox List;

            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            /// <summary>
            /// Keeps the list and returns at once, so EditValue reads the ticks straight back.
            /// </summary>
            public void DropDownControl(Control control) { List = (CheckedListBox)control; }
            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
        }

        [Fact]
        public void SetPortWordOfBitsOneAndThreeShowsAsOneThreeAndComesBackFromItsList()
        {
            LECSetPort setPort = new LECSetPort(null);
            // Bits 1 and 3 show as "1, 3".
            setPort.DataWord = UserOutputWord.uo_Bit1 | UserOutputWord.uo_Bit3;
            PropertyDescriptor word = TypeDescriptor.GetProperties(setPort)["DataWord"];
            Assert.Equal("1, 3", word.Converter.ConvertToString(setPort.DataWord));

            // The drop-down checklist: one box per output, 1 and 3 ticked, read back on closing.
            DropDown dropDown = new DropDown { Instance = setPort, PropertyDescriptor = word };
            object edited = ((UITypeEditor)word.GetEditor(typeof(UITypeEditor))).EditValue(dropDown, dropDown, setPort.DataWord);
            Assert.Equal(Enumerable.Range(1, 20).Select(n => n.ToString()), dropDown.List.Items.Cast<object>().Select(i => i.ToString()));
            Assert.Equal(new[] { "1", "3" }, dropDown.List.CheckedItems.Cast<object>().Select(i => i.ToString()));
            // No box was changed, so the same value comes back.
            Assert.Equal(setPort.DataWord, edited);
        }

        [Fact]
        public void BarcodeTypeDropDownInThePropertyGridListsEachSymbologyOnce()
        {
            using (WinLase app = new WinLase())
            {
                Assert.Equal(LECResponse.LEC_OK, app.Call("CreateNewJob"));
                LECJob job = ((JobContainer)Get(app.Call("GetActiveJobForm"), "JobContainerControl")).CurrentJob;
                LECBarcode barcode = (LECBarcode)AddBehindLicence(job, NativeObjID.eoBarcode);
                PropertyDescriptor codeType = TypeDescriptor.GetProperties(barcode)["CodeType"];
                DropDown context = new DropDown { Instance = barcode, PropertyDescriptor = codeType };
                string[] listed = codeType.Converter.GetStandardValues(context).Cast<object>()
                    .Select(v => codeType.Converter.ConvertToString(context, v)).ToArray();
                // Equal to its distinct form only when no entry appears twice.
                Assert.Equal(listed.Distinct(), listed);
                Assert.Single(listed, "Code 39, Extended Code 39, HIBC");
            }
        }

        [Fact]
        public void LensPortsSetInCodeAreTheUserInputsTheGridNames()
        {
            LensConfig lens = new LensConfig();
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(lens);
            TypeConverter ports = properties["SOSPortNum"].Converter;
            // The default SOS port shows as the first user input.
            Assert.Equal("User In 1", ports.ConvertToString(lens.SOSPortNum));
            Assert.Equal("User In 2", ports.ConvertToString(lens.IndexPortNum));
            // The text chosen in the grid is the port the device numbers 0x10.
            Assert.Equal(0x10, (int)(UserInputPort)ports.ConvertFromString("User In 5"));
        }
    }
}
