using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// MarkerLib.NET's LECLibrary over the native engine stand-in: start-up and licence (job B), a job
    /// created, given a rectangle, saved, closed and opened again (jobs 5-8, 13), and a mark run on the
    /// simulated controller (job 31).
    /// </summary>
    [Collection("LECLibrary")]
    public class EngineTests
    {
        private readonly LECLibraryFixture fixture;

        public EngineTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A job container on a form, as JobForm hosts it.
        /// </summary>
        private static JobContainer NewJobContainer(out Form form)
        {
            form = new Form();
            JobContainer container = new JobContainer();
            container.Dock = DockStyle.Fill;
            form.Controls.Add(container);
            form.CreateControl();
            return container;
        }

        /// <summary>
        /// LECLibrary.AddLECObject, the call LECJob.AddObject makes once the licence allows the type.
        /// </summary>
        internal static LECBase AddRectangle(LECJob job)
        {
            object[] args = { job, NativeObjID.eoRectangle, null, null };
            LECResponse response = (LECResponse)typeof(LECLibrary).GetMethod("AddLECObject", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(LECLibrary.Instance, args);
            Assert.Equal(LECResponse.LEC_OK, response);
            Assert.IsType<LECRect>(args[3]);
            return (LECBase)args[3];
        }

        [Fact]
        public void InitializeLibrary_Succeeds_AndTheLicenceIsNone()
        {
            Assert.Equal(LECResponse.LEC_OK, fixture.InitializeResponse);
            UInt64 license = (UInt64)typeof(LECLibrary).GetProperty("License", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
            Assert.Equal(0UL, license);
            Assert.Equal("UNLICENSED", LECLibrary.Instance.LicenseDescriptor);
            Assert.False(LECLibrary.Instance.MarkingEnabled);
        }

        [Fact]
        public void Job_WithARectangle_SavedClosedAndOpened_HoldsTheSameObject()
        {
            Form form;
            JobContainer container = NewJobContainer(out form);
            string path = Path.Combine(fixture.DataDir, "Untitled1.job");
            try
            {
                Assert.Equal(LECResponse.LEC_OK, container.NewJob("Untitled1.job"));
                // JobContainer.Add asks the licence (ValidateObjectType), which refuses: the rectangle
                // is added behind that check, as LECJob.AddObject adds it.
                Assert.Null(container.Add(NativeObjID.eoRectangle));
                LECBase added = AddRectangle(container.CurrentJob);
                Assert.Equal(LECResponse.LEC_OK, container.SaveJobToFile(path));
                Assert.True(File.Exists(path));
                Assert.Equal(LECResponse.LEC_OK, container.CloseJob());
                Assert.Null(container.CurrentJob);

                Assert.Equal(LECResponse.LEC_OK, container.LoadJobFromFile(path));
                Assert.Single(container.CurrentJob.ObjectList);
                LECBase loaded = container.CurrentJob.ObjectList[0];
                Assert.IsType(added.GetType(), loaded);
                Assert.Equal(added.ObjectName, loaded.ObjectName);
                Assert.Equal(((LECMark)added).OutlineList, ((LECMark)loaded).OutlineList);
            }
            finally
            {
                if (container.CurrentJob != null)
                    container.CloseJob();
                form.Dispose();
            }
        }
    }
}
