using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// File › Import through the CorelDRAW and Illustrator filters, and the 3D model viewer. The licence
    /// refuses, so each test starts where the code goes on behind the licence check.
    /// </summary>
    [Collection("LECLibrary")]
    public class CdrAiImportAndModelViewerTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "iem2_" + Guid.NewGuid().ToString("N"));
        private readonly Form form = new Form();
        private readonly JobContainer container = new JobContainer();

        public CdrAiImportAndModelViewerTests(LECLibraryFixture fixture)
        {
            Directory.CreateDirectory(dir);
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
        /// File › Import: JobContainer.Import reads the format and LECJob.ImportVectorGraphic stops at the
        /// licence. Behind it, as ImportVectorGraphic goes on: the filter, duplicate removal and the
        /// vector object added to the job.
        /// </summary>
        private float[] ImportVectors(string path, GraphicFileFormat expected)
        {
            string error;
            Assert.Equal(LECResponse.NOT_LICENSED, container.Import(path, out error));
            LECJob job = container.CurrentJob;
            string version;
            GraphicFileFormat format;
            FileMeasurementUnits units;
            Assert.Equal(LECResponse.OK, job.GetGraphicFileInfo(path, out version, out format, out units, out error));
            Assert.Equal(expected, format);

            object[] import = { path, 1000.0, units, 32, false, false, false, null, null };
            Assert.Equal(LECResponse.OK, (LECResponse)Filters.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.Name == "ImportFile" && m.GetParameters().Length == 9).Invoke(null, import));
            object[] dedup = { import[7], null };
            Assert.Equal(LECResponse.OK, (LECResponse)Filters.GetMethod("DeleteDuplicateLineSegs", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, dedup));

            object[] add = { job, NativeObjID.LEC_ID_VECTOR, dedup[1], null };
            Assert.Equal(LECResponse.OK, (LECResponse)typeof(LECLibrary).GetMethod("AddLECObject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(LECLibrary.Instance, add));
            job.AddObject((LECMark)add[3]);
            // the vectors behind the extents and frame corners the engine puts first
            return Assert.IsType<LECVector>(add[3]).OutlineList.Skip(24).ToArray();
        }

        private class Near : System.Collections.Generic.IEqualityComparer<float>
        {
            public bool Equals(float a, float b) { return Math.Abs(a - b) < 0.01; }
            public int GetHashCode(float f) { return 0; }
        }

        /// <summary>A RIFF chunk: its id, its length and its data, padded to an even length.</summary>
        private static void Chunk(BinaryWriter w, string id, byte[] data)
        {
            w.Write(Encoding.ASCII.GetBytes(id));
            w.Write(data.Length);
            w.Write(data);
            if (data.Length % 2 == 1)
                w.Write((byte)0);
        }

        private static byte[] Bytes(Action<BinaryWriter> write)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                write(w);
                w.Flush();
                return ms.ToArray();
            }
        }

        [Fact]
        public void Import_Cdr_RedCurveArrivesInTheJob()
        {
            // A CorelDRAW 11 RIFF file as CDRFilter reads it: the version, a red RGB outline, one curve
            // object using that outline and its transform (the identity).
            byte[] version = Bytes(w => w.Write((short)1100));
            byte[] outline = Bytes(w =>
            {
                w.Write(1);
                w.Write(new byte[72]);
                w.Write((byte)5);
                w.Write(new byte[7]);
                w.Write(new byte[] { 0, 0, 255, 0 });
            });
            byte[] curve = Bytes(w =>
            {
                w.Write(0);
                w.Write(2);          // two entries: the outline and the geometry
                w.Write(20);         // where their offsets are
                w.Write(28);         // where their types are (read last first)
                w.Write(3);          // a curve
                w.Write(36); w.Write(40);
                w.Write(30); w.Write(10);
                w.Write(1);          // the outline id
                w.Write(3);          // three points in 1/10 micrometre: a start and two lines, the last ending the path
                w.Write(0); w.Write(0);
                w.Write(100000); w.Write(0);
                w.Write(100000); w.Write(50000);
                w.Write(new byte[] { 0, 64, 64 | 8 });
            });
            byte[] transform = Bytes(w =>
            {
                w.Write(new byte[32]);
                foreach (double d in new double[] { 1, 0, 0, 0, 1, 0 })
                    w.Write(d);
            });
            byte[] body = Bytes(w =>
            {
                w.Write(Encoding.ASCII.GetBytes("CDRB"));
                Chunk(w, "vrsn", version);
                Chunk(w, "outl", outline);
                Chunk(w, "loda", curve);
                Chunk(w, "trfd", transform);
            });
            string path = Path.Combine(dir, "drawing.cdr");
            File.WriteAllBytes(path, Bytes(w => Chunk(w, "RIFF", body)));

            float[] vectors = ImportVectors(path, GraphicFileFormat.CDR);

            // The red pen, a jump to the start, then the path's two lines in micrometres.
            Assert.Equal(new float[] { 7, 3, 0, 0, 0, 0, 4, 10000, 0, 6, 10000, 5000 }, vectors, new Near());
        }

        [Fact]
        public void Import_Ai_PathArrivesInTheJob()
        {
            string path = Path.Combine(dir, "art.ai");
            File.WriteAllText(path, "%!PS-Adobe-3.0\n%%Creator: test\n%%AI5_FileFormat 3\n%%EndProlog\n"
                + "10 10 m\n100 10 L\n100 60 L\nS\n%%Trailer\n", Encoding.ASCII);

            float[] vectors = ImportVectors(path, GraphicFileFormat.ILLUSTRATOR_FILE);

            // Points of 1/72 inch in micrometres: the black pen, a move, then the path's two lines.
            Assert.Equal(new float[] { 7, 1, 0, 0, 3527.778f, 3527.778f, 4, 35277.78f, 3527.778f, 6, 35277.78f, 21166.67f }, vectors, new Near());
        }

        [Fact]
        public void Import_Ai_SuccessiveCmOperatorsApplyInPdfOrder()
        {
            // A PDF-based file: a scaling by 2, then a translation by 10 in the scaled space, so the
            // path starts at 20 points.
            string content = "2 0 0 2 0 0 cm\n1 0 0 1 10 0 cm\n0 0 m\n10 0 l\nS\n";
            string[] objects = { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /Contents 4 0 R >>", "<< /Length " + content.Length + " >>\nstream\n" + content + "endstream" };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            StringBuilder xref = new StringBuilder("xref\n0 5\n0000000000 65535 f \n");
            for (int i = 0; i < objects.Length; i++)
            {
                xref.Append(pdf.Length.ToString("D10") + " 00000 n \n");
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            string path = Path.Combine(dir, "cm.ai");
            File.WriteAllText(path, pdf.ToString() + xref + "trailer\n<< /Size 5 /Root 1 0 R >>\nstartxref\n" + pdf.Length + "\n%%EOF\n", Encoding.ASCII);

            float[] vectors = ImportVectors(path, GraphicFileFormat.ILLUSTRATOR_FILE);

            Assert.Equal(new float[] { 7, 1, 0, 0, 7055.556f, 0, 3, 14111.11f, 0 }, vectors, new Near());
        }

        private static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(x => x.Name == name && x.GetParameters().Length == args.Length);
            return m.Invoke(target, args);
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Loading a model opens the model viewer, which asks the licence for 3D first. Behind the check,
        /// as OpenModelViewer goes on: the viewer in the split view's second panel and the scan head's
        /// model for the job's lens.
        /// </summary>
        private Control OpenModelViewer()
        {
            Assert.Equal(LECResponse.lec_response_too_few_licenses, (LECResponse)Call(container, "LoadSTL"));
            Control viewer = (Control)Activator.CreateInstance(typeof(LECJob).Assembly.GetType("CalriNo.MarkerLib.NET.ModelViewer"), true);
            viewer.Dock = DockStyle.Fill;
            typeof(JobContainer).GetField("modelViewer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(container, viewer);
            SplitContainer split = (SplitContainer)Field(container, "splitContainer");
            split.Panel2.Controls.Add(viewer);
            split.Panel2Collapsed = false;
            container.SetThreeAxisDeflectionSystem();
            container.SetModelViewerViewOptions();
            return viewer;
        }

        [Fact]
        public void ModelViewer_FThetaPlane_Builds3DCorrectionTable()
        {
            LECJob job = container.CurrentJob;
            job.CurrentLens.LensFocusType = LensSystemType.FTheta;
            ProjectionModel model = job.ModelProjection;
            model.GridDimension = ProjectionGridDimension.pgd_65;
            model.STLSource = STLType.Projection;

            // Behind the licence check, LoadSTL's plane loaded into the viewer.
            Control viewer = OpenModelViewer();
            Assert.IsType<FThetaDeflectionSystemLib.CFThetaDeflectionSystem>(Field(container, "deflectionSystem"));

            object[] get = { null };
            Assert.Equal(LECResponse.OK, (LECResponse)Call(model, "GetCStl", get));
            Type modes = viewer.GetType().GetNestedType("ViewMatrixMode", BindingFlags.NonPublic);
            Assert.Equal(LECResponse.OK, (LECResponse)Call(viewer, "LoadCStl", get[0], model, Enum.Parse(modes, "UseBytes")));

            // Model viewer › Create XML builds the 3D correction table (here without writing the XML).
            object[] build = { false, null };
            Assert.Equal(LECResponse.OK, (LECResponse)Call(container, "Build3DTable", build));
            BaseCorrTable table = Assert.IsType<BelvevoCorrTable>(build[1]);
            Assert.Equal(65 * 65, table.CorrectionPointTable.Length);
            // Row by row, 65 by 65: the centre needs no correction, and the F-theta head's corrections
            // mirror about it, x by column alone and y by row alone.
            Func<int, int, CalriNo.LECCommonLib.Point3D> at = (row, column) => table.CorrectionPointTable[row * 65 + column];
            Assert.Equal(0, at(32, 32).X);
            Assert.Equal(0, at(32, 32).Y);
            Assert.NotEqual(0, at(0, 0).X);
            Assert.NotEqual(0, at(0, 0).Y);
            Assert.InRange(at(10, 0).X + at(10, 64).X, -2, 2);
            Assert.InRange(at(0, 10).Y + at(64, 10).Y, -2, 2);
            Assert.Equal(at(0, 5).X, at(40, 5).X);
            Assert.Equal(at(5, 0).Y, at(5, 40).Y);
        }
    

        [Fact]
        public void ModelProjection_StlFile_LoadsTheModelFromTheFile()
        {
            // A 30 by 10 mm face rising from 0 to 5 mm, as ASCII STL.
            string path = Path.Combine(dir, "ramp.stl");
            File.WriteAllText(path, "solid ramp\n"
                + "facet normal 0 0 1\nouter loop\nvertex -10 0 0\nvertex 20 0 0\nvertex 20 10 5\nendloop\nendfacet\n"
                + "facet normal 0 0 1\nouter loop\nvertex -10 0 0\nvertex 20 10 5\nvertex -10 10 5\nendloop\nendfacet\n"
                + "endsolid ramp\n", Encoding.ASCII);
            container.CurrentJob.CurrentLens.LensFocusType = LensSystemType.FTheta;
            OpenModelViewer();

            // Job properties › ModelProjection, an STL file chosen in the model editor: the job loads
            // it into the viewer and keeps its bytes and bounds (micrometres) in the projection model.
            ProjectionModel model = (ProjectionModel)Activator.CreateInstance(typeof(ProjectionModel), true);
            model.Name = "ramp";
            model.FileName = path;
            model.STLSource = STLType.STL_MAIN;
            container.CurrentJob.ModelProjection = model;

            Assert.Equal(File.ReadAllBytes(path), (byte[])Field(model, "modelBytes"));
            Assert.Equal(new double[] { -10000, 20000, 0, 10000, 0, 5000 },
                new[] { model.Left, model.Right, model.Front, model.Back, model.Bottom, model.Top }.Select(v => Math.Round(v, 6)));
        }
    }
}
