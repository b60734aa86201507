/*
 * UI tests that run the whole program through a shared ProgramHarness. Each case connects a
 * sensor, opens the edit screen with Configure, types values, saves them and checks the registers
 * the sensor then holds. The collection attribute makes these tests share the harness and run one
 * after another, since they all drive a single MainForm. Every control access goes through p.Ui.
 */
using System.Linq;
using System.Windows.Forms;
using QG40NConfiguratorTool;
using Xunit;

namespace Tests
{
    // The edit screens as a user meets them: Configure, change, Save to sensor, Close,
    // through the program's own MainForm, polling and register lists.
    [Collection(ProgramHarness.Collection)]
    public class EditScreenTests
    {
        private readonly ProgramHarness p;

        public EditScreenTests(ProgramHarness harness)
        {
            p = harness;
        }

        /// <summary>
        /// Single throws when the name is missing or found twice, so a misspelt control fails the
        /// test rather than editing some other box.
        /// </summary>
        private Control Find(string name) => p.Ui(() => p.Screen.Controls.Find(name, true).Single());

        private void Set(string name, string text) => p.Ui(() => Find(name).Text = text);

        /// <summary>
        /// Reads the status line of the static MainForm instance, where a save reports its outcome.
        /// </summary>
        private string Status => p.Ui(() => MainForm.f.MainFeedbackTextLabel.Text);

        /// <summary>
        /// Connects the sensor, clicks Configure and waits until the edit screen is set up (its
        /// buttons shown and enabled) with <paramref name="box"/> showing <paramref name="shown"/>.
        /// </summary>
        private void Configure(string sensor, string box, string shown, params string[] registers)
        {
            p.Connect(sensor, registers);
            p.Click("ConfigureButton");
            WaitForSetUp(box, shown);
        }

        private void WaitForSetUp(string box, string shown)
        {
            // All three conditions must hold together: the configure screen is current, its
            // CloseButton is shown and enabled, and the box shows the expected text. The last
            // argument names what was awaited.
            p.WaitFor(() => p.Screen == ReferenceHeader.Comp.configureInterfaceFile && p.Ui(() => Find("CloseButton").Visible && Find("CloseButton").Enabled) && p.Text(box) == shown, box + " showing " + shown);
        }

        [Theory]
        [InlineData("dual-inclination-switching", "AlarmSetPointSW1TextBox", "45.0", "30.50", "30.5", "1321=3050 1306=3050", null, 7)]
        [InlineData("inclination-analog", "Range1TextBox", "90", "22.50", "22.5", "1302=-2250 1303=2250 1309=0", "Out2TypeNormalRadioButton", 5)]
        [InlineData("acceleration-analog", "AccelerationRangeTextBox", "2.0", "3.50", "3.5", "1013=350 1304=1", "Out1TypeInvRadioButton", 0)]
        [InlineData("acceleration-switching", "AlarmDelayOnTimeSW1TextBox", "200", "0240", "240", "1330=6 1315=6", null, 20)]
        public void ConfigureShowsTheScaledValuesAndSaveWritesThemBack(string sensor, string box, string shown, string typed, string readBack, string registers, string radio, int slider)
        {
            Configure(sensor, box, shown);
            Set(box, typed);
            if (radio != null)
            {
                p.Ui(() => ((RadioButton)Find(radio)).Checked = true);
            }
            // The N that the slider's position stands for goes to staticFactor1-3.
            p.Ui(() => ((TrackBar)Find("trackBar1")).Value = slider);
            // GetN is called by reflection on the current screen with an empty argument. The check
            // against "12" makes sure the chosen slider position yields some other N.
            string n = (string)p.Screen.GetType().GetMethod("GetN").Invoke(p.Screen, new object[] { "" });
            Assert.NotEqual("12", n);

            p.Click("SaveToSensorButton");
            // The three filter registers are appended to the row's list. Each "register=value"
            // pair gets its own wait, so a timeout names the register that never arrived.
            foreach (string register in (registers + " 1105=" + n + " 1106=" + n + " 1107=" + n).Split(' '))
            {
                p.WaitFor(() => p[register.Split('=')[0]] == register.Split('=')[1], register);
            }

            // Read back from the sensor once the upload is done, the slider set back by its N.
            WaitForSetUp(box, readBack);
            Assert.Equal(slider, p.Ui(() => ((TrackBar)Find("trackBar1")).Value));
            string frequency = p.Text("FilterCutOffFrequencyLabel");
            // Slider 0 must show the disabled text; any other position must show a frequency
            // ending in Hz.
            Assert.True(slider == 0 ? frequency == "Filter disabled" : frequency.EndsWith("Hz") && frequency != "Filter disabled", frequency);

            p.Click("CloseButton");
            p.WaitFor(() => p.Screen == ReferenceHeader.Comp.summaryInterfaceFile, "the summary");
        }

        [Fact]
        public void EachCheckAsksNoStopsTheSaveAndYesPutsTheOfferedValueInTheField()
        {
            // Register 1330=10 shows as a 150 ms delay here, ten steps of 15. Register 1321=3000
            // is preset so the test can later check that a stopped save left it alone.
            Configure("dual-inclination-switching", "AlarmDelayOnTimeSW1TextBox", "150", "1330=10", "1321=3000");
            Set("AlarmSetPointSW1TextBox", "50");
            Set("AlarmDelayOnTimeSW1TextBox", "310");

            p.Click("SaveToSensorButton");
            // Answering No to the setpoint question stops the save even though Yes was given to
            // the rounding question. The rounded 300 still goes into the box, but the registers
            // keep their old values.
            Assert.Contains("Alarm setpoint output 1 exceeds the sensors maximum value of 45.0", p.Answer("", DialogResult.No));
            Assert.Contains("Alarm delay on time output 1 needs to be divisible by 15. Do you want to round the value down to 300?", p.Answer("", DialogResult.Yes));
            p.WaitFor(() => Status == "Saving Stopped", "Saving Stopped");
            Assert.Equal("300", p.Text("AlarmDelayOnTimeSW1TextBox"));
            Assert.Equal("50", p.Text("AlarmSetPointSW1TextBox"));
            Assert.Equal(new[] { "3000", "10" }, new[] { p["1321"], p["1330"] });

            // On the second save only the setpoint question remains. Yes writes 45 as 4500, and
            // the 300 ms delay as 300 / 15 = 20.
            p.Click("SaveToSensorButton");
            Assert.Contains("Do you wish to change the value to 45?", p.Answer("", DialogResult.Yes));
            p.WaitFor(() => p["1321"] == "4500" && p["1330"] == "20", "the offered values saved");
            WaitForSetUp("AlarmSetPointSW1TextBox", "45.0");
        }
    }
}
