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
    /// MarkerLib.NET's LECLibrary over the native engine stand-in: a mark run on the simulated
    /// controller.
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
        internal static JobContainer NewJobContainer(out Form form)
        {
            // CreateControl makes the handles without showing the form.
            form = new Form();
            JobContainer container = new JobContainer();
            container.Dock = DockStyle.Fill;
            form.Controls.Add(container);
            form.CreateControl();
            return container;
        }

        /// <summary>
        /// An argument matches a parameter if it is null, assignable to it, or of exactly the
        /// element type of a by-ref parameter. This is how ref and out arguments are told apart.
        /// </summary>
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
                // Rethrows the engine's own exception with its stack trace, so the test shows the
                // real failure rather than TargetInvocationException.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                // Never reached; the compiler needs it.
                throw;
            }
        }

        /// <summary>
        /// A rectangle added as LECJob.AddObject adds it once the licence allows the type
        /// (LECLibrary.AddLECObject, the job's list, a name), then the job update JobContainer.Add makes.
        /// </summary>
        internal static LECBase AddRectangle(LECJob job, string name = "Rectangle 1")
        {
            // Index 3 receives the new object, written back by Invoke.
            object[] args = { job, NativeObjID.eoRectangle, null, null };
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "AddLECObject", args));
            LECBase rectangle = Assert.IsType<LECRect>(args[3]);
            // The rectangle joins the job's list before its name and properties go to the engine,
            // and the job update marked as an addition comes last.
            job.ObjectList.Add(rectangle);
            rectangle.ObjectName = name;
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "SetLECObjectProps", job, rectangle));
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "SetJobProps", job, UndoRedoState.URS_Addition));
            return rectangle;
        }

        // The mark run LECJob.ExecuteAll starts (as MarkExecution's Run does) on the simulated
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
                // Events can arrive off the test thread, hence the locks around both lists.
                lock (jobEvents)
                    jobEvents.Add(eventCode);
            };
            LECLibrary.DeviceEventNotification onDevice = delegate (string deviceID, uint highPayload, uint lowPayload)
            {
                // Only the low 16 bits of the high payload carry the event code.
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

                // The run is asynchronous; this fails if no end-job event arrives within 10 s.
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
                // LECLibrary.Instance is shared across the collection, so the handlers must not
                // outlive the test.
                LECLibrary.Instance.OnNativeJobMessage -= onJob;
                LECLibrary.Instance.OnDeviceEvent -= onDevice;
                if (container.CurrentJob != null)
                    container.CloseJob();
                form.Dispose();
            }
        }
    }
}
