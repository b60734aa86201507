/*
 * UI tests for saving settings to TXT and PDF and for loading a .dis file. They press the
 * program's buttons, answer the format question and fill Mono's file dialogs as a user would.
 * Every file name starts with a per-test id, and Dispose deletes only those files, so the shared
 * folder itself stays. WaitForForm finds dialogs among the visible open forms, and ChooseFile
 * types a full path into them. The PDF contents are checked through the text that pdftotext
 * extracts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QG40NConfiguratorTool;
using Xunit;

namespace Tests
{
    // Save to file (TXT and PDF) and Load from file, through the buttons and
    // Mono's own file dialogs as a user meets them.
    [Collection(ProgramHarness.Collection)]
    public class FileTests : IDisposable
    {
        private readonly ProgramHarness p;
        // One folder that stays: the program remembers the last one, and Mono's file dialog
        // refuses a typed path while that folder is gone.
        private static readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "qg40n-files")).FullName;
        /// <summary>
        /// A fresh id for each test instance marks the files that Dispose must remove.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N");

        public FileTests(ProgramHarness harness)
        {
            p = harness;
        }

        public void Dispose()
        {
            foreach (string file in Directory.GetFiles(dir, id + "*"))
            {
                File.Delete(file);
            }
        }

        private Form WaitForForm(Func<Form, bool> match, string what)
        {
            Form form = null;
            // The assignment inside the condition keeps the form that matched so it can be
            // returned. Only visible forms count, so a hidden or closing dialog is passed over.
            p.WaitFor(() => (form = p.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f)))) != null, what);
            return form;
        }

        /// <summary>
        /// Flattens depth-first, listing each control followed by all its descendants, so a box
        /// nested inside panels is still found.
        /// </summary>
        private static Control[] All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))).ToArray();

        /// <summary>
        /// Types the full path into Mono's file dialog (its editable file name box) and presses
        /// its Save or Open button.
        /// </summary>
        private void ChooseFile(string title, string path)
        {
            Form dialog = WaitForForm(f => f.Text == title, "the file dialog " + title);
            Button button = p.Ui(() =>
            {
                Control[] controls = All(dialog);
                // The dialog's only editable combo box is the file name box. Typing a full path
                // there chooses the folder and the name at once.
                controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                return controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open");
            });
            // BeginInvoke queues the click instead of running it inside p.Ui. This way the test
            // thread is not held by whatever the click starts, such as further modal dialogs.
            MainForm.f.BeginInvoke(new Action(button.PerformClick));
        }

        /// <summary>
        /// Clicks the button once the screen shows it (a screen's controls appear once it is read).
        /// </summary>
        private void Press(string button)
        {
            // CanSelect stays false until the button is visible and enabled, which is how this
            // waits for the screen to finish reading the sensor.
            p.WaitFor(() => p.Ui(() => p.Screen.Controls.Find(button, true).Single().CanSelect), button);
            p.Click(button);
        }

        private void SaveToFile(string format, string path)
        {
            Press("SaveToFileButton");
            Form selector = WaitForForm(f => f is TypeOfFileSelector, "the format question");
            // The lambda returns 0 only to fit the value-returning form of p.Ui.
            p.Ui(() => { All(selector).OfType<Button>().Single(b => b.Text == format).PerformClick(); return 0; });
            ChooseFile("Please select a save location", path);
        }

        private void OpenConfigure(string loadedBox, string value)
        {
            Press("ConfigureButton");
            p.WaitFor(() => MainForm.currentWindow == MainForm.WindowType.configureWindow && p.Text(loadedBox) == value, "the edit screen with " + value);
        }

        [Fact]
        public void TxtHoldsTheSensorsRawSettingsFromSummaryAndEditScreen()
        {
            p.Connect("acceleration-analog");
            string[] registers = { "1013", "1304", "1309", "1314", "1105", "1106", "1107", "1001" };
            foreach (string screen in new[] { "summary", "edit" })
            {
                if (screen == "edit")
                {
                    OpenConfigure("AccelerationRangeTextBox", "2.0");
                }
                // A separate file for each screen, so both saves are checked independently.
                string file = Path.Combine(dir, id + screen + ".dis");
                SaveToFile("TXT", file);
                // The file can exist before writing has finished, so the wait also requires the
                // w1001 line.
                p.WaitFor(() => File.Exists(file) && File.ReadAllLines(file).Any(l => l.StartsWith("w1001")), screen + ".dis");
                string[] lines = File.ReadAllLines(file);
                Assert.Contains("#Original sensor (source): QG40N-AHXYZ-2-AI-M12-24V", lines);
                // Lines starting with # are left out. The remaining lines, in order, must be
                // exactly "w" + register + "=" + value for the values the sensor holds now.
                string[] data = lines.Where(l => !l.StartsWith("#")).ToArray();
                Assert.Equal(registers.Select(r => "w" + r + "=" + p[r]), data);
            }
        }

        [Fact]
        public void PdfHoldsTheOverviewAndTheEditScreensLines()
        {
            p.Connect("acceleration-switching");
            OpenConfigure("AlarmSetPointSW1TextBox", "1500");
            string file = Path.Combine(dir, id + ".pdf");
            SaveToFile("PDF", file);
            // A message box with an empty title offers to open the saved PDF; answering No closes
            // it without opening the file.
            Form open = WaitForForm(f => f.Text == "" && f.GetType().Name == "MessageBoxForm", "the question to open the file");
            p.Ui(() => open.DialogResult = DialogResult.No);

            // The "-" argument sends the text to standard output, and the quotes keep a path
            // containing spaces as one argument. Output is read to the end before WaitForExit so a
            // full pipe cannot stall the process.
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            foreach (string line in new[] { "SENSOR OVERVIEW", "Original name: QG40N-AHXYZ-4-ASN-M12-24V", "Output configuration: Switching output NPN",
                "TECHNICAL INFORMATION", "Function: X acceleration", "Alarm setpoint: 2500mg", "Alarm delay (on time): 200 ms" })
            {
                Assert.Contains(line, text);
            }
        }

        [Fact]
        public void LoadWritesEachDataLineAndTheScreenShowsIt()
        {
            p.Connect("acceleration-analog");
            OpenConfigure("AccelerationRangeTextBox", "2.0");
            string file = Path.Combine(dir, id + ".dis");
            // The file mixes a header comment, an empty line and "#1013=900". Only the w-lines are
            // written, so 1013 must end up 300, not 900.
            File.WriteAllLines(file, new[] { "#QG40N BATCH FILE", "w1013=300", "", "#1013=900", "w1309=1" });
            Press("LoadFromFileButton");
            ChooseFile("Please Select a File", file);

            p.WaitFor(() => p["1013"] == "300" && p["1309"] == "1", "the two settings in the sensor");
            // The raw 300 shows as 3.0, since the value is divided by 100.
            p.WaitFor(() => p.Text("AccelerationRangeTextBox") == "3.0", "the new range on the screen");
            // The direction is bound after the range box, so it may come later in the same pass.
            p.WaitFor(() => p.Ui(() => ((RadioButton)p.Screen.Controls.Find("Out2TypeInvRadioButton", true).Single()).Checked), "output 2 inverted");
        }
    }
}
