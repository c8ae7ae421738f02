using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// File › Import into a job, export of the selected vectors and reading them back, and
    /// preview / mark runs on the simulated controller. The licence refuses, so each test starts where
    /// the code goes on behind the licence check.
    /// </summary>
    [Collection("LECLibrary")]
    public class ImportExportMarkTests : IDisposable
    {
        private readonly LECLibraryFixture fixture;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "iem_" + Guid.NewGuid().ToString("N"));
        private readonly Form form = new Form();
        private readonly JobContainer container = new JobContainer();

        public ImportExportMarkTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
            Directory.CreateDirectory(dir);
            // A job container on a form, as JobForm hosts it.
            container.Dock = DockStyle.Fill;
            form.Controls.Add(container);
            form.CreateControl();
            Assert.Equal(LECResponse.LEC_OK, container.NewJob("Untitled1.job"));
        }

        public void Dispose()
        {
            if (container.CurrentJob != null)
                container.CloseJob();
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private static readonly Type Filters = typeof(LECJob).Assembly.GetType("CalriNo.MarkerLib.NET.filtermanager");

        /// <summary>
        /// File › Import as MainForm.ImportGraphic makes it: JobContainer.Import reads the file's format
        /// and hands it to LECJob.ImportVectorGraphic, which the licence stops. Behind that check the
        /// import goes on as ImportVectorGraphic goes: the import options dialog (accepted as it opens),
        /// the filter, duplicate removal and the vector object added to the job.
        /// </summary>
        private LECBase ImportVectors(string path, out float[] vectors, bool withOptions)
        {
            string error;
            Assert.Equal(LECResponse.NOT_LICENSED, container.Import(path, out error));
            LECJob job = container.CurrentJob;

            string version;
            GraphicFileFormat format;
            FileMeasurementUnits units;
            Assert.Equal(LECResponse.OK, job.GetGraphicFileInfo(path, out version, out format, out units, out error));

            int flattening = 32;
            if (withOptions)
            {
                using (ImportGraphicForm options = new ImportGraphicForm(version, format, units))
                {
                    Button ok = (Button)typeof(ImportGraphicForm).GetField("buttonOK", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(options);
                    options.Shown += delegate { ok.PerformClick(); };
                    Assert.Equal(DialogResult.OK, options.ShowDialog());
                    flattening = options.Flattening;
                }
            }

            object[] import = { path, 1000.0, units, flattening, false, false, false, null, null };
            Assert.Equal(LECResponse.OK, (LECResponse)Filters.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.Name == "ImportFile" && m.GetParameters().Length == 9).Invoke(null, import));
            object[] dedup = { import[7], null };
            Assert.Equal(LECResponse.OK, (LECResponse)Filters.GetMethod("DeleteDuplicateLineSegs", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, dedup));
            vectors = (float[])dedup[1];

            LECMark added = AddVectors(vectors);
            job.AddObject(added);
            return added;
        }

        private static readonly float[] Square = { 7, 0, 0, 0, -1000, 1000, 4, 5000, 1000, 5, 5000, 4000, 5, -1000, 4000, 6, -1000, 1000 };

        /// <summary>
        /// LECLibrary.AddLECObject, the call that adds imported vectors to the job behind the licence check.
        /// </summary>
        private LECMark AddVectors(float[] vectors, NativeObjID id = NativeObjID.LEC_ID_VECTOR)
        {
            object[] add = { container.CurrentJob, id, vectors, null };
            Assert.Equal(LECResponse.OK, (LECResponse)typeof(LECLibrary).GetMethod("AddLECObject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(LECLibrary.Instance, add));
            return (LECMark)add[3];
        }

        /// <summary>The vectors of a mark's outline, behind the extents and frame corners the engine puts first.</summary>
        private static float[] Vectors(LECMark mark)
        {
            return mark.OutlineList.Skip(24).ToArray();
        }

        private static void Pairs(StringBuilder dxf, params object[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
                dxf.Append(pairs[i]).Append('\n').Append(Convert.ToString(pairs[i + 1], CultureInfo.InvariantCulture)).Append('\n');
        }

        private class Near : System.Collections.Generic.IEqualityComparer<float>
        {
            public bool Equals(float a, float b) { return Math.Abs(a - b) < 0.01; }
            public int GetHashCode(float f) { return 0; }
        }

        [Fact]
        public void Import_Dxf_LineAndArcArriveInTheJob()
        {
            StringBuilder dxf = new StringBuilder();
            Pairs(dxf, 0, "SECTION", 2, "HEADER", 9, "$ACADVER", 1, "AC1015", 9, "$INSUNITS", 70, 4, 0, "ENDSEC");
            Pairs(dxf, 0, "SECTION", 2, "ENTITIES");
            Pairs(dxf, 0, "LINE", 8, "0", 10, 0, 20, 0, 30, 0, 11, 10, 21, 5, 31, 0);
            Pairs(dxf, 0, "ARC", 8, "0", 10, 20, 20, 0, 30, 0, 40, 5, 50, 0, 51, 180);
            Pairs(dxf, 0, "ENDSEC", 0, "EOF");
            string path = Path.Combine(dir, "part.dxf");
            File.WriteAllText(path, dxf.ToString());

            float[] vectors;
            LECVector added = Assert.IsType<LECVector>(ImportVectors(path, out vectors, true));
            float[] outline = Vectors(added);
            Assert.Equal(vectors, outline);

            // Millimetres at 1000 units each. The line: its pen, a jump to its start and one mark.
            Assert.Equal(new float[] { 7, outline[1], 0, 0, 0, 0, 3, 10000, 5000 }, outline.Take(9), new Near());
            // The arc after its own pen: a jump to 0 degrees, marks round to 180, each on the circle.
            float[] arc = outline.Skip(12).ToArray();
            Assert.Equal(new float[] { 0, 25000, 0 }, arc.Take(3), new Near());
            Assert.Equal(new float[] { 6, 15000, 0 }, arc.Skip(arc.Length - 3), new Near());
            for (int i = 3; i < arc.Length; i += 3)
                Assert.Equal(5000, Math.Sqrt(Math.Pow(arc[i + 1] - 20000, 2) + Math.Pow(arc[i + 2], 2)), 0);
        }

        [Theory]
        [InlineData("IN;SP1;PU100,200;PD300,200,300,400,100,400;PU;PA0,0;")]
        [InlineData("IN;SP1;PU100,200 PD300,200,300,400,100,400 PU;PA0,0;")]
        public void Import_Plt_PathArrivesInTheJob(string plt)
        {
            string path = Path.Combine(dir, "plot.plt");
            File.WriteAllText(path, plt);

            float[] vectors;
            LECVector added = Assert.IsType<LECVector>(ImportVectors(path, out vectors, false));

            // The pen, then the pen-down path as one polyline from its pen-up start.
            Assert.Equal(new float[] { 7, 1, 0, 0, 100, 200, 4, 300, 200, 5, 300, 400, 6, 100, 400 }, Vectors(added));
        }

        /// <summary>
        /// A one-page PDF whose content stream is the given path operators, with its cross-reference table.
        /// </summary>
        private static string TinyPdf(string content)
        {
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 200] /Contents 4 0 R >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream",
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            StringBuilder xref = new StringBuilder("xref\n0 5\n0000000000 65535 f \n");
            for (int i = 0; i < objects.Length; i++)
            {
                xref.Append(pdf.Length.ToString("D10")).Append(" 00000 n \n");
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int start = pdf.Length;
            pdf.Append(xref).Append("trailer\n<< /Size 5 /Root 1 0 R >>\nstartxref\n").Append(start).Append("\n%%EOF\n");
            return pdf.ToString();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Import_Pdf_PathArrivesInTheJob(bool updated)
        {
            string path = Path.Combine(dir, "path.pdf");
            string content = "10 10 m 100 10 l 100 60 l S";
            string pdf = TinyPdf(updated ? "0 0 m 5 5 l S" : content);
            if (updated)
            {
                // An incremental update: object 4 again, in a cross-reference section of its own that points back to the first.
                string prev = pdf.Substring(pdf.LastIndexOf("startxref\n") + 10).Split('\n')[0];
                int obj = pdf.Length;
                pdf += "4 0 obj\n<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream\nendobj\n";
                int xref = pdf.Length;
                pdf += "xref\n4 1\n" + obj.ToString("D10") + " 00000 n \ntrailer\n<< /Size 5 /Root 1 0 R /Prev " + prev + " >>\nstartxref\n" + xref + "\n%%EOF\n";
            }
            File.WriteAllText(path, pdf, Encoding.ASCII);

            float[] vectors;
            LECVector added = Assert.IsType<LECVector>(ImportVectors(path, out vectors, false));

            // Points of 1/72 inch in millimetres at 1000 units each: the black pen, a move, then the path's two lines.
            Assert.Equal(new float[] { 7, 1, 0, 0, 3527.778f, 3527.778f, 4, 35277.78f, 3527.778f, 6, 35277.78f, 21166.67f }, Vectors(added), new Near());
        }

        [Fact]
        public void Import_Excellon_DrillHitsArriveAsDots()
        {
            string path = Path.Combine(dir, "board.ex2");
            File.WriteAllText(path, "M48\nMETRIC,LZ,000.000\nT1C0.8\n%\nT1\nX001.500Y002.000\nX010.000Y002.000\nM30\n");

            float[] vectors;
            LECVector added = Assert.IsType<LECVector>(ImportVectors(path, out vectors, false));

            // The drill's pen, then each hole in micrometres: a jump to it and a dot.
            Assert.Equal(new float[] { 7, 1, 0, 0, 1500, 2000, 1, 0, 0, 0, 10000, 2000, 1, 0, 0 }, Vectors(added));
        }

        /// <summary>
        /// File › Import of a picture: JobContainer.Import hands it to LECJob.ImportBitmap, which the
        /// licence stops. Behind that check the import goes on as ImportBitmap goes: the filter, an
        /// 8 bit copy at the file's resolution and the bitmap object added to the job, whose pixels
        /// (of the given size) are returned.
        /// </summary>
        private byte[] ImportBitmap(string path, Size size, float dpi)
        {
            string error;
            Assert.Equal(LECResponse.NOT_LICENSED, container.Import(path, out error));
            LECJob job = container.CurrentJob;

            Bitmap read = null;
            object[] import = { path, read, null };
            Assert.Equal(LECResponse.OK, (LECResponse)Filters.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.Name == "ImportFile" && m.GetParameters().Length == 3).Invoke(null, import));
            Type utils = typeof(LECJob).Assembly.GetType("CalriNo.MarkerLib.NET.objutils");
            using (Bitmap grey = (Bitmap)utils.GetMethod("To8bpp", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new[] { import[1] }))
            {
                Assert.Equal(dpi, grey.HorizontalResolution, 0);
                Assert.Equal(dpi, grey.VerticalResolution, 0);
                object[] add = { job, grey, null };
                Assert.Equal(LECResponse.OK, (LECResponse)typeof(LECLibrary).GetMethod("AddLECBitmapObject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(LECLibrary.Instance, add));
                LECBitmap added = Assert.IsType<LECBitmap>(add[2]);

                object[] get = { job, added, null, Size.Empty };
                Assert.Equal(LECResponse.OK, (LECResponse)typeof(LECLibrary).GetMethod("GetLECObjectPixels", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(LECLibrary.Instance, get));
                Assert.Equal(size, (Size)get[3]);
                return (byte[])get[2];
            }
        }

        [Fact]
        public void Import_Bitmap_PixelsArriveInTheJob()
        {
            string path = Path.Combine(dir, "dots.png");
            using (Bitmap b = new Bitmap(3, 3, PixelFormat.Format24bppRgb)) // rows padded to a stride of 4
            {
                for (int y = 0; y < 3; y++)
                    for (int x = 0; x < 3; x++)
                        b.SetPixel(x, y, x == y ? Color.White : Color.Black);
                b.SetResolution(96, 96);
                b.Save(path, ImageFormat.Png);
            }

            // The diagonal is white (254 in the grey copy), the rest black, row by row from the top.
            Assert.Equal(new byte[] { 254, 0, 0, 0, 254, 0, 0, 0, 254 }, ImportBitmap(path, new Size(3, 3), 96));
        }

        // A BMP imports at the resolution its header gives (Mono's reader gives every BMP none).
        [Fact]
        public void Import_Bmp_AtItsHeadersResolution()
        {
            string path = Path.Combine(dir, "dots.bmp");
            using (BinaryWriter bmp = new BinaryWriter(File.Create(path)))
            {
                // File header, then a 3x1 24 bit info header with 2835 pixels per metre (72 dpi).
                bmp.Write((short)0x4D42); bmp.Write(66); bmp.Write(0); bmp.Write(54);
                bmp.Write(40); bmp.Write(3); bmp.Write(1); bmp.Write((short)1); bmp.Write((short)24);
                bmp.Write(0); bmp.Write(12); bmp.Write(2835); bmp.Write(2835); bmp.Write(0); bmp.Write(0);
                bmp.Write(new byte[] { 0, 0, 0, 255, 255, 255, 0, 0, 0, 0, 0, 0 }); // black, white, black
            }

            Assert.Equal(new byte[] { 0, 254, 0 }, ImportBitmap(path, new Size(3, 1), 72));
        }

        [Theory]
        [InlineData("square.wlo", GraphicFileFormat.MarkLib)]
        [InlineData("square.mcl", GraphicFileFormat.MCL)]
        public void Export_SelectedVectors_ReadBackTheSame(string name, GraphicFileFormat format)
        {
            LECJob job = container.CurrentJob;
            LECMark mark = AddVectors(Square);

            // File > Export: LECJob.Export asks the licence first, which refuses. Behind it the
            // selection's outline goes to the filter of the chosen format.
            string path = Path.Combine(dir, name);
            string error;
            Assert.Equal(LECResponse.NOT_LICENSED, job.Export(path, FileMeasurementUnits.Millimeters, format, out error));
            object[] export = { path, format, FileMeasurementUnits.Millimeters, mark.OutlineList, null };
            Assert.Equal(LECResponse.OK, (LECResponse)Filters.GetMethod("ExportFile", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, export));

            float[] vectors;
            LECVector imported = Assert.IsType<LECVector>(ImportVectors(path, out vectors, false));
            Assert.Equal(Square, Vectors(imported));
        }

        [Fact]
        public void Export_SelectedRectangle_ReadBackWithItsOutline()
        {
            LECJob job = container.CurrentJob;
            LECRect rectangle = Assert.IsType<LECRect>(AddVectors(null, NativeObjID.eoRectangle));
            job.AddObject(rectangle);
            // Its outline: the jump to a corner and the four sides the engine built, a chain's
            // first side, the middle ones and the last.
            const float jump = (int)WinLaseOpcodes.Jump_Abs, first = (int)WinLaseOpcodes.Pola_Abs,
                middle = (int)WinLaseOpcodes.Polb_Abs, last = (int)WinLaseOpcodes.Polc_Abs;
            Assert.Equal(new float[] { jump, 5000, -5000, first, 5000, 5000, middle, -5000, 5000, middle, -5000, -5000, last, 5000, -5000 },
                Vectors(rectangle));

            // File > Export as LECJob.Export goes on behind the licence: the selection's outline to the filter.
            string path = Path.Combine(dir, "box.wlo");
            string error;
            Assert.Equal(LECResponse.NOT_LICENSED, job.Export(path, FileMeasurementUnits.Millimeters, GraphicFileFormat.MarkLib, out error));
            object[] export = { path, GraphicFileFormat.MarkLib, FileMeasurementUnits.Millimeters, rectangle.OutlineList, null };
            Assert.Equal(LECResponse.OK, (LECResponse)Filters.GetMethod("ExportFile", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, export));

            float[] vectors;
            LECVector imported = Assert.IsType<LECVector>(ImportVectors(path, out vectors, false));
            // Read back: its extents, frame and sides, the sides after the (black) pen the import
            // gives each path.
            Assert.Equal(rectangle.OutlineList.Take(24).Concat(new float[] { (int)WinLaseOpcodes.Set_Pen, 0, 0 }).Concat(Vectors(rectangle)),
                imported.OutlineList);
        }

        /// <summary>
        /// The mark dialog as MainForm.ShowMarkDialog opens it behind its licence check: MarkForm
        /// hosts MarkExecution, given the job container and the dialog type, and loading it picks
        /// the controller. The job holds one square.
        /// </summary>
        private MarkExecution OpenMarkDialog(Form dialog, MarkExecution.MarkDialogType type)
        {
            container.CurrentJob.AddObject(AddVectors(Square));

            MarkExecution mark = new MarkExecution();
            mark.Dock = DockStyle.Fill;
            dialog.Controls.Add(mark);
            mark.JobContainerControl = container;
            mark.CurrentDialogType = type;
            mark.ObjectsToPreview = MarkExecution.PreviewObjects.All;
            dialog.Show();
            Assert.IsAssignableFrom<BaseDetectedDevice>(Field<ComboBox>(mark, "comboBoxDeviceList").SelectedItem);
            return mark;
        }

        private static T Field<T>(MarkExecution mark, string name)
        {
            return (T)typeof(MarkExecution).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mark);
        }

        /// <summary>
        /// Lets the controller's events reach the dialog until the status reads the given text.
        /// </summary>
        private static void WaitForStatus(MarkExecution mark, string status)
        {
            Label label = Field<Label>(mark, "labelProcessStatus");
            DateTime end = DateTime.Now.AddSeconds(10);
            while (label.Text != status && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal(status, label.Text);
        }

        [Fact]
        public void QuickMark_RunsToCompletion()
        {
            using (Form dialog = new Form())
            {
                MarkExecution mark = OpenMarkDialog(dialog, MarkExecution.MarkDialogType.QuickMark);
                Field<CheckBox>(mark, "checkBoxRepeat").Checked = false;
                Field<Button>(mark, "buttonMark").PerformClick();

                WaitForStatus(mark, CalriNo.LocalizedStrings.LocStr.GetLocStr(3765));
                Assert.Equal("1", Field<ToolStripLabel>(mark, "toolStripLabelCycleCount").Text);
                Assert.False(Field<Button>(mark, "buttonStop").Enabled);
                Assert.True(Field<Button>(mark, "buttonMark").Enabled);
                Field<Button>(mark, "buttonClose").PerformClick();
            }
        }

        [Fact]
        public void RepeatedRun_StoppedEndsAborted()
        {
            using (Form dialog = new Form())
            {
                MarkExecution mark = OpenMarkDialog(dialog, MarkExecution.MarkDialogType.Run);
                Field<CheckBox>(mark, "checkBoxRepeat").Checked = true;
                Field<Button>(mark, "buttonMark").PerformClick();
                Button stop = Field<Button>(mark, "buttonStop");
                DateTime end = DateTime.Now.AddSeconds(10);
                while (Field<ToolStripLabel>(mark, "toolStripLabelCycleCount").Text != "2" && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.True(stop.Enabled);

                stop.PerformClick();
                WaitForStatus(mark, CalriNo.LocalizedStrings.LocStr.GetLocStr(292));
                Assert.False(stop.Enabled);
                Assert.True(Field<Button>(mark, "buttonMark").Enabled);
                Field<Button>(mark, "buttonClose").PerformClick();
            }
        }

        // Mark › Run with repeat as MainForm.ShowMarkDialog opens it behind its licence check
        // (MarkForm, Initialize, ShowDialog), with the Output window open logging every device
        // event: the dialog keeps answering (its timer ticks, the cycles count on) and Stop ends it.
        [Fact]
        public void RepeatedRun_WithTheOutputWindowOpen_StaysResponsive_AndStopEndsIt()
        {
            container.CurrentJob.AddObject(AddVectors(Square));
            Assembly winLase = Assembly.Load("CalriNo.WinLase");
            BindingFlags members = BindingFlags.Instance | BindingFlags.NonPublic;
            using (Form output = (Form)Activator.CreateInstance(winLase.GetType("CalriNo.WinLase.Forms.OutputForm"), members, null, new object[] { null }, null))
            using (Form dialog = (Form)Activator.CreateInstance(winLase.GetType("CalriNo.WinLase.Forms.MarkForm"), true))
            using (Timer timer = new Timer())
            {
                output.Show();
                object log = output.GetType().GetField("outputLog", members).GetValue(output);
                RichTextBox text = (RichTextBox)log.GetType().GetField("richTextBox", members).GetValue(log);
                // A longer session's log so far: under Mono each append costs more as the log grows.
                text.AppendText(string.Concat(Enumerable.Repeat("MarkExecution.device_EventNotification: EndJobEvent" + Environment.NewLine, 3000)));
                dialog.GetType().GetMethod("Initialize", members).Invoke(dialog, new object[] { container, MarkExecution.MarkDialogType.Run });
                MarkExecution mark = (MarkExecution)dialog.GetType().GetField("markExecution", members).GetValue(dialog);
                Button stop = Field<Button>(mark, "buttonStop");
                Label status = Field<Label>(mark, "labelProcessStatus");
                string aborted = CalriNo.LocalizedStrings.LocStr.GetLocStr(292);

                int ticks = 0;
                DateTime stopAt = DateTime.MaxValue;
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    ticks++;
                    if (DateTime.Now > stopAt && stop.Enabled)
                        stop.PerformClick();
                    else if (!stop.Enabled && status.Text == aborted)
                        dialog.Close();
                };
                dialog.Shown += delegate
                {
                    Field<CheckBox>(mark, "checkBoxRepeat").Checked = true;
                    Field<Button>(mark, "buttonMark").PerformClick();
                    stopAt = DateTime.Now.AddSeconds(6);
                    timer.Start();
                };
                dialog.ShowDialog();

                // About 10 cycles and 10 ticks a second on the simulated controller.
                Assert.True(ticks >= 40, ticks + " ticks");
                Assert.True(int.Parse(Field<ToolStripLabel>(mark, "toolStripLabelCycleCount").Text) >= 40);
                Assert.Equal(aborted, status.Text);
                Assert.True(Field<Button>(mark, "buttonMark").Enabled);
                Assert.Contains("BeginJobEvent", text.Text);
            }
        }

        [Fact]
        public void PreviewMark_TracesUntilStopped()
        {
            using (Form dialog = new Form())
            {
                // The preview dialog starts tracing as it opens.
                MarkExecution mark = OpenMarkDialog(dialog, MarkExecution.MarkDialogType.PreviewMark);
                WaitForStatus(mark, CalriNo.LocalizedStrings.LocStr.GetLocStr(4169));

                Field<Button>(mark, "buttonStop").PerformClick();
                WaitForStatus(mark, CalriNo.LocalizedStrings.LocStr.GetLocStr(292));
                Assert.True(Field<Button>(mark, "buttonPreview").Enabled);
                Field<Button>(mark, "buttonClose").PerformClick();
            }
        }
    }
}
