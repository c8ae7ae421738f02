using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// A job file round trip: a job with a rectangle, a line and a
    /// text, its own and its objects' properties set, saved, closed and opened again through
    /// JobContainer, and every object read back from the engine behind the licence check.
    /// </summary>
    [Collection("LECLibrary")]
    public class JobFileRoundTripTests
    {
        private readonly LECLibraryFixture fixture;

        public JobFileRoundTripTests(LECLibraryFixture fixture)
        {
            this.fixture = fixture;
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
        /// An object added as LECJob.AddObject adds it once the licence allows the type, given its name
        /// and notes (and, for a text, its string) before the engine takes its properties.
        /// </summary>
        private static LECBase Add(LECJob job, NativeObjID id, string name, string notes, Action<LECBase> set = null)
        {
            object[] args = { job, id, null, null };
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "AddLECObject", args));
            LECBase added = (LECBase)args[3];
            job.ObjectList.Add(added);
            added.ObjectName = name;
            added.Notes = notes;
            if (set != null)
                set(added);
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "SetLECObjectProps", job, added));
            Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "SetJobProps", job, UndoRedoState.URS_Addition));
            return added;
        }

        /// <summary>
        /// Runs action while cancelling each modal dialog it shows (the licence's task dialog asking
        /// to remove the objects it does not allow), returning the dialogs' texts.
        /// </summary>
        private static List<string> Cancelling(Action action)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                {
                    texts.AddRange(All(f).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)));
                    Button b = All(f).OfType<Button>().FirstOrDefault(x => x.Name == "commandlink1");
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

        // New job, objects, save, close, open. The refused licence stops an object at JobContainer.Add
        // and, on opening, asks to remove the objects it does not allow (cancelled here); behind that
        // check the engine hands back the job's notes and timeout and each object with its kind, name,
        // notes, outline and (for the text) string.
        [Fact]
        public void Job_WithSeveralObjects_SavedClosedAndOpened_KeepsEveryObjectAndProperty()
        {
            Form form;
            JobContainer container = EngineTests.NewJobContainer(out form);
            string path = Path.Combine(fixture.DataDir, "RoundTrip.job");
            try
            {
                Assert.Equal(LECResponse.LEC_OK, container.NewJob("RoundTrip.job"));
                Assert.Null(container.Add(NativeObjID.eoRectangle));
                LECJob job = container.CurrentJob;
                job.Notes = "Job notes";
                job.WaitTimeout = 1234;
                LECBase[] saved =
                {
                    Add(job, NativeObjID.eoRectangle, "Box", "Rectangle notes"),
                    Add(job, NativeObjID.eoLine, "Rule", "Line notes"),
                    Add(job, NativeObjID.eoText, "Label", "Text notes", o => ((LECFont)o).StringValue = "Round trip"),
                };
                Assert.Equal(LECResponse.LEC_OK, container.SaveJobToFile(path));
                Assert.Equal(LECResponse.LEC_OK, container.CloseJob());
                Assert.Null(container.CurrentJob);

                LECResponse opened = LECResponse.LEC_OK;
                List<string> dialog = Cancelling(() => opened = container.LoadJobFromFile(path));
                Assert.Equal(LECResponse.LEC_ACTION_CANCELLED, opened);
                Assert.Contains(dialog, t => t.Contains("Box"));

                LECJob reopened = container.CurrentJob;
                Assert.Equal("Job notes", reopened.Notes);
                Assert.Equal(1234u, reopened.WaitTimeout);
                object[] countArgs = { reopened, 0 };
                Call(LECLibrary.Instance, "GetObjectCount", countArgs);
                Assert.Equal(saved.Length, (int)countArgs[1]);
                for (int i = 0; i < saved.Length; i++)
                {
                    object[] args = { reopened, i, null };
                    Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "GetLECObjectProps", args));
                    LECBase loaded = (LECBase)args[2];
                    Assert.IsType(saved[i].GetType(), loaded);
                    Assert.Equal(saved[i].ObjectName, loaded.ObjectName);
                    Assert.Equal(saved[i].Notes, loaded.Notes);
                    Assert.Equal(((LECMark)saved[i]).OutlineList, ((LECMark)loaded).OutlineList);
                    if (loaded is LECFont)
                        Assert.Equal("Round trip", ((LECFont)loaded).StringValue);
                }
            }
            finally
            {
                if (container.CurrentJob != null)
                    container.CloseJob();
                form.Dispose();
            }
        }

        // A point (given its single pulse on the outline pass the engine starts it with, as
        // LECJob.AddObject does) and each automation step of the Automation menu are added; the job
        // saved, closed and opened again holds each as the kind it was added as.
        [Fact]
        public void Job_WithAPointAndEachAutomationStep_SavedAndOpened_KeepsThem()
        {
            Form form;
            JobContainer container = EngineTests.NewJobContainer(out form);
            string path = Path.Combine(fixture.DataDir, "Steps.job");
            try
            {
                Assert.Equal(LECResponse.LEC_OK, container.NewJob("Steps.job"));
                LECJob job = container.CurrentJob;
                NativeObjID[] ids =
                {
                    NativeObjID.eoPoint, NativeObjID.eoLoopControl, NativeObjID.eoPLOWaitForInput, NativeObjID.eoPLOSetOutput,
                    NativeObjID.eoPLOTimeDelay, NativeObjID.eoPLOShowMessage, NativeObjID.eoPLOSerialComm,
                    NativeObjID.eoPLORunApplication, NativeObjID.eoPLOAlignmentTool, NativeObjID.eoPLOLaserControl,
                    NativeObjID.eoPLOSetLinearMotion, NativeObjID.eoPLOSetRotaryMotion, NativeObjID.eoPLOSetGantryMotion,
                };
                LECBase[] saved = ids.Select((id, i) => Add(job, id, "Step" + i, id.ToString(),
                    o => { if (o is LECDrill) ((LECDrill)o).OutlinePassColl[0].MarkingParameters.PulseCount = 1; })).ToArray();
                Assert.Equal(1, ((LECDrill)saved[0]).OutlinePassColl.Count);
                Assert.IsType<LECUI>(saved[5]);
                Assert.IsType<LECWinCEShell>(saved[7]);
                Assert.Equal(LECResponse.LEC_OK, container.SaveJobToFile(path));
                Assert.Equal(LECResponse.LEC_OK, container.CloseJob());

                Cancelling(() => container.LoadJobFromFile(path));
                LECJob reopened = container.CurrentJob;
                for (int i = 0; i < saved.Length; i++)
                {
                    object[] args = { reopened, i, null };
                    Assert.Equal(LECResponse.LEC_OK, (LECResponse)Call(LECLibrary.Instance, "GetLECObjectProps", args));
                    LECBase loaded = (LECBase)args[2];
                    Assert.IsType(saved[i].GetType(), loaded);
                    Assert.Equal(saved[i].ObjectName, loaded.ObjectName);
                }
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
