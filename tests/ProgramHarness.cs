using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QG40NConfiguratorTool;
using Xunit;

namespace Tests
{
    /*
     * ProgramHarness: the program itself, run once per test process, for tests that drive it as
     * a user does. Put the test class in [Collection(ProgramHarness.Collection)] and take a
     * ProgramHarness in its constructor; xunit makes one for the whole collection.
     *
     * Starting: the first use starts `new MainForm()` with Application.Run on an STA thread of its
     * own; MainForm_Load starts the polling LogicLoop. There is no dongle until a test plugs one.
     *
     * Dongle and sensor (the stand-in stubs/ft260stub.c serves the file QG40N_SENSOR_FILE names):
     *   NoDongle()               unsets the variable; waits for "Dongle Disconnected".
     *   Unplug()                 points the variable at a new missing file and deletes the last
     *                            sensor file; waits for "Waiting for sensor".
     *   Plug(sensor, "reg=value", ...)
     *                            writes stubs/sensors/<sensor>.txt, with those registers changed
     *                            or added, to that file; does not wait.
     *   Connect(sensor, "reg=value", ...)
     *                            Unplug, Plug, then waits until the sensor's summary screen is
     *                            set up (MainForm.textInit; wait for it too after a screen change).
     *   SensorFile               the path of that file.
     *   this["1130"]             reads or writes a register of the plugged sensor's file (the
     *                            stand-in reloads it when it changes and writes it back after
     *                            each write or zero).
     *
     * Waiting and the UI (every wait fails the test after `seconds`, 30 by default):
     *   WaitFor(condition, what) polls the condition every 20 ms.
     *   Ui(() => ...)            runs on the UI thread and returns the result (fails when the UI
     *                            thread does not get to it in 30 s).
     *   Screen                   the screen the main window shows now (MainWindow or an
     *                            InterfaceFile).
     *   Text("ControlName")      the text of that control on the current screen.
     *   Click("ButtonName")      clicks that button on the current screen without waiting for its
     *                            handler, which may block in a modal MessageBox.
     *   Answer(caption, result)  waits for the MessageBox with that caption, closes it with the
     *                            result and returns its message.
     *
     * When the collection is done the harness unplugs the dongle and holds the UI thread, so the
     * polling stops and leaves the stand-in to the other tests.
     */
    [CollectionDefinition(ProgramHarness.Collection)]
    public class ProgramCollection : ICollectionFixture<ProgramHarness>
    {
    }

    public sealed class ProgramHarness : IDisposable
    {
        public const string Collection = "Program";
        private const string Variable = "QG40N_SENSOR_FILE";
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "qg40n-program-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly ManualResetEventSlim parked = new ManualResetEventSlim();
        private int plugs;

        /// <summary>
        /// The file the stand-in reads the sensor from, or would once it exists.
        /// </summary>
        public string SensorFile { get; private set; }

        public ProgramHarness()
        {
            Environment.SetEnvironmentVariable(Variable, null);
            var loaded = new ManualResetEventSlim();
            Exception error = null;
            var ui = new Thread(() =>
            {
                try
                {
                    var form = new MainForm();
                    form.Load += (s, e) => loaded.Set();
                    Application.Run(form);
                }
                catch (Exception e)
                {
                    error = e;
                    loaded.Set();
                }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(loaded.Wait(30000) && error == null, "the main window did not load: " + error);
        }

        public void Dispose()
        {
            NoDongle();
            MainForm.f.BeginInvoke(new Action(() => parked.Wait()));
            Thread.Sleep(500);
            Directory.Delete(dir, true);
        }

        public void NoDongle()
        {
            Environment.SetEnvironmentVariable(Variable, null);
            WaitFor(() => MainForm.MW.State == "Dongle Disconnected", "Dongle Disconnected");
        }

        public void Unplug()
        {
            string last = SensorFile;
            SensorFile = Path.Combine(dir, "sensor" + ++plugs + ".txt");
            Environment.SetEnvironmentVariable(Variable, SensorFile);
            if (last != null)
            {
                File.Delete(last);
            }
            WaitFor(() => MainForm.currentWindow == MainForm.WindowType.mainWindow && MainForm.MW.State == "Waiting for sensor", "Waiting for sensor");
        }

        public void Plug(string sensor, params string[] registers)
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/sensors", sensor + ".txt"));
            Write(registers.Aggregate(lines, Set));
        }

        public void Connect(string sensor, params string[] registers)
        {
            Unplug();
            Plug(sensor, registers);
            // textInit is set once the screen is set up (SetupWindow has shown its controls).
            WaitFor(() => MainForm.currentWindow == MainForm.WindowType.sumWindow && Screen == ReferenceHeader.Comp.summaryInterfaceFile && MainForm.textInit, sensor + "'s summary", 60);
        }

        public string this[string register]
        {
            get => File.ReadAllLines(SensorFile).Where(l => l.StartsWith(register + "=")).Select(l => l.Substring(register.Length + 1)).SingleOrDefault();
            set => Write(Set(File.ReadAllLines(SensorFile), register + "=" + value));
        }

        private static string[] Set(string[] lines, string registerAndValue)
        {
            string key = registerAndValue.Split('=')[0] + "=";
            return lines.Where(l => !l.StartsWith(key)).Concat(new[] { registerAndValue }).ToArray();
        }

        /// <summary>
        /// Written beside the file and renamed over it, so the stand-in never reads half a file or
        /// misses the sensor.
        /// </summary>
        private void Write(string[] lines)
        {
            File.WriteAllLines(SensorFile + ".new", lines);
            if (File.Exists(SensorFile))
            {
                File.Replace(SensorFile + ".new", SensorFile, null);
            }
            else
            {
                File.Move(SensorFile + ".new", SensorFile);
            }
        }

        public void WaitFor(Func<bool> condition, string what, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what + " (" + MainForm.currentWindow + ", " + MainForm.MW.State + ")");
                Thread.Sleep(20);
            }
        }

        public T Ui<T>(Func<T> function)
        {
            if (!MainForm.f.InvokeRequired)
            {
                return function();
            }
            IAsyncResult call = MainForm.f.BeginInvoke(function);
            Assert.True(call.AsyncWaitHandle.WaitOne(30000), "the UI thread answers no more");
            return (T)MainForm.f.EndInvoke(call);
        }

        public Control Screen => Ui(() => MainForm.f.Controls.Find("UIContainer", false)[0].Controls.Cast<Control>().Single());

        public string Text(string control)
        {
            return Ui(() => Screen.Controls.Find(control, true).Single().Text);
        }

        public void Click(string button)
        {
            Button b = Ui(() => (Button)Screen.Controls.Find(button, true).Single());
            MainForm.f.BeginInvoke(new Action(b.PerformClick));
        }

        public string Answer(string caption, DialogResult result = DialogResult.OK)
        {
            Form box = null;
            WaitFor(() => (box = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption))) != null, "the message box " + caption);
            // Mono's MessageBox is a Form that keeps its message in a private field.
            FieldInfo message = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            string text = (string)message.GetValue(box);
            Ui(() => box.DialogResult = result);
            return text;
        }
    }
}
