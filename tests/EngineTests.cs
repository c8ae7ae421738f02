using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        private static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .First(m => m.Name == name && m.GetParameters().Length == args.Length
                        && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i]) || p.ParameterType.GetElementType() == args[i].GetType()).All(ok => ok))
                    .Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// A rectangle added as LECJob.AddObject adds it once the licence allows the type
        /// (LECLibrary.AddLECObject, the job's list, a name), then the job update JobContainer.Add makes.
        /// </summary>
        internal static LECBase AddRectangle(LECJob job, string name = "Rectangle 1")
        {
            object[] args = { job, NativeObjID.eoRectangle, null, null };
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "AddLECObject", args));
            LECBase rectangle = Assert.IsType<LECRect>(args[3]);
            job.ObjectList.Add(rectangle);
            rectangle.ObjectName = name;
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "SetLECObjectProps", job, rectangle));
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "SetJobProps", job, UndoRedoState.URS_Addition));
            return rectangle;
        }

        /// <summary>
        /// Runs action while answering each modal dialog it shows by clicking the control named,
        /// and returns the texts of those dialogs.
        /// </summary>
        private static List<string> Answering(string controlName, Action action)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                {
                    texts.AddRange(All(f).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)));
                    Button b = All(f).OfType<Button>().FirstOrDefault(x => x.Name == controlName);
                    if (b != null)
                        b.PerformClick();
                    else
                        f.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        // Start-up (plan/jobs.md B): InitializeLibrary succeeds and the licence reads as none.
        [Fact]
        public void InitializeLibrary_Succeeds_AndTheLicenceIsNone()
        {
            Assert.Equal(LECResponse.LEC_OK, fixture.InitializeResponse);
            UInt64 license = (UInt64)typeof(LECLibrary).GetProperty("License", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
            Assert.Equal(0UL, license);
            Assert.Equal("UNLICENSED", LECLibrary.Instance.LicenseDescriptor);
            Assert.False(LECLibrary.Instance.OpenJobEnabled);
            Assert.False(LECLibrary.Instance.MarkingEnabled);
        }

        // Jobs 5, 13, 7, 8, 6: new job, a rectangle, save, close, open. The refused licence stops the
        // rectangle at JobContainer.Add and, on opening, asks to remove the object it does not allow
        // (cancelled here); behind that check the engine hands back the rectangle saved.
        [Fact]
        public void Job_WithARectangle_SavedClosedAndOpened_HoldsTheSameObject()
        {
            Form form;
            JobContainer container = NewJobContainer(out form);
            string path = Path.Combine(fixture.DataDir, "Untitled1.job");
            try
            {
                Assert.Equal(LECResponse.LEC_OK, container.NewJob("Untitled1.job"));
                Assert.Null(container.Add(NativeObjID.eoRectangle));
                LECBase added = AddRectangle(container.CurrentJob, "Rectangle 1");
                Assert.Equal(LECResponse.LEC_OK, container.SaveJobToFile(path));
                Assert.True(File.Exists(path));
                Assert.Equal(LECResponse.LEC_OK, container.CloseJob());
                Assert.Null(container.CurrentJob);

                LECResponse opened = LECResponse.LEC_OK;
                List<string> dialog = Answering("commandlink1", () => opened = container.LoadJobFromFile(path));
                Assert.Equal(LECResponse.LEC_ACTION_CANCELLED, opened);
                Assert.Contains(dialog, t => t.Contains("Rectangle 1"));

                LECBase loaded = null;
                object[] args = { container.CurrentJob, 0, loaded };
                Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "GetLECObjectProps", args));
                loaded = Assert.IsType<LECRect>(args[2]);
                Assert.Equal("Rectangle 1", loaded.ObjectName);
                Assert.Equal(((LECMark)added).OutlineList, ((LECMark)loaded).OutlineList);
            }
            finally
            {
                if (container.CurrentJob != null)
                    container.CloseJob();
                form.Dispose();
            }
        }

        // Job 31: the mark run LECJob.ExecuteAll starts (as MarkExecution's Run does) on the simulated
        // controller the engine reports, ending with the device's end-of-job event MarkExecution
        // completes on.
        [Fact]
        public void ExecuteAll_OnTheSimulatedController_EndsWithTheEndJobEvent()
        {
            Form form;
            JobContainer container = NewJobContainer(out form);
            List<LECJobEvents> jobEvents = new List<LECJobEvents>();
            List<uint> deviceEvents = new List<uint>();
            ManualResetEvent endJob = new ManualResetEvent(false);
            LECLibrary.JobEventNotification onJob = delegate (ulong jobRef, ulong objRef, LECJobEvents eventCode, LECResponse responseCode,
                ref int payload1, ref int payload2, ref int payload3, ref string string1, ref string string2, ref byte[] bytes1, ref byte[] bytes2, ref LECResponse uiResultCode)
            {
                lock (jobEvents)
                    jobEvents.Add(eventCode);
            };
            LECLibrary.DeviceEventNotification onDevice = delegate (string deviceID, uint highPayload, uint lowPayload)
            {
                lock (deviceEvents)
                    deviceEvents.Add(highPayload & 0xffff);
                if ((highPayload & 0xffff) == (uint)ServerEvents.DeviceEvent_EndJob)
                    endJob.Set();
            };
            LECLibrary.Instance.OnNativeJobMessage += onJob;
            LECLibrary.Instance.OnDeviceEvent += onDevice;
            try
            {
                BaseDetectedDevice device = LECDetectionManager.Instance.DeviceList.FirstOrDefault();
                Assert.NotNull(device);
                Assert.Equal(LECResponse.LEC_OK, container.NewJob("Untitled2.job"));
                AddRectangle(container.CurrentJob);

                Assert.Equal(LECResponse.LEC_OK, container.CurrentJob.ExecuteAll(false, false, false, device));

                Assert.True(endJob.WaitOne(10000));
                lock (jobEvents)
                    Assert.Equal(new[] { LECJobEvents.DeviceConnecting, LECJobEvents.BuildingObject }, jobEvents.ToArray());
                lock (deviceEvents)
                {
                    Assert.Equal((uint)ServerEvents.DeviceEvent_BeginJob, deviceEvents.First());
                    Assert.Equal((uint)ServerEvents.DeviceEvent_EndJob, deviceEvents.Last());
                }
            }
            finally
            {
                LECLibrary.Instance.OnNativeJobMessage -= onJob;
                LECLibrary.Instance.OnDeviceEvent -= onDevice;
                if (container.CurrentJob != null)
                    container.CloseJob();
                form.Dispose();
            }
        }
    }
}
