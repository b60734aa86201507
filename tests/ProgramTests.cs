/*
 * Tests each job of the configurator through its real window and the program's own polling. All
 * tests share one ProgramHarness through an xUnit collection, so they never run in parallel. Each
 * test first sets up the simulated sensor and dongle it needs, sometimes overriding a register's
 * value. It then waits on the window's state, screen or label texts, because these change over
 * later polls. The harness indexer reads and writes sensor registers by number, and Ui evaluates a
 * lambda and returns its value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QG40NConfiguratorTool;
using Xunit;

namespace Tests
{
    // The program's jobs, each as a user meets it, through the program's own MainForm and polling.
    [Collection(ProgramHarness.Collection)]
    public class ProgramTests
    {
        /// <summary>
        /// Anchored only at the start. Tests append either an end anchor or the dongle part.
        /// </summary>
        private const string VersionTitle = @"^Nordvale Configurator V\d+(\.\d+)+";
        private readonly ProgramHarness p;

        /// <summary>
        /// xUnit passes in the single harness shared by every test in the collection.
        /// </summary>
        public ProgramTests(ProgramHarness harness)
        {
            p = harness;
        }

        [Fact]
        public void WithoutDongleTheWindowSaysSoAndTheTitleHasNoDongleVersion()
        {
            // Connects a sensor first, so that taking the dongle away must bring the window back
            // from the summary.
            p.Connect("dual-inclination-switching");
            p.NoDongle();
            Assert.Same(MainForm.MW, p.Screen);
            // The title must end right after the program version, with the dongle version from the
            // earlier connection removed.
            p.WaitFor(() => Regex.IsMatch(p.Ui(() => MainForm.f.Text), VersionTitle + "$"), "the title without the dongle's version");
        }

        [Fact]
        public void WithDongleAndNoSensorTheWindowWaitsForOne()
        {
            p.NoDongle();
            p.Unplug();
            Assert.Same(MainForm.MW, p.Screen);
            Assert.Equal("Waiting for sensor", MainForm.MW.State);
        }

        /// <summary>
        /// Each row gives the simulated sensor, the summary class expected and the seven label
        /// texts joined by bars. It also gives the dongle version shown in the title, the reading
        /// after register 1130 is set to 250, and switch 1's state, or null for analog outputs.
        /// </summary>
        [Theory]
        [InlineData("dual-inclination-switching", "TiltSummaryWindow", "QG40N-DhXY-045-ASP-M12-24V|Dual axes inclination|Switching output PNP|±45°|Horizontal|XY|24V", "21", "2.5°", "Closed")]
        [InlineData("inclination-analog", "DACSummaryWindow", "QG40N-IvX-090-AV-M12-24V|Single axis inclination|Analog voltage 0.5 - 4.5 V|±90°|Vertical|X|24V", "3", "2.5°", null)]
        [InlineData("acceleration-analog", "AccelerationSummaryWindow", "QG40N-AhXYZ-2.0-AI-M12-24V|Acceleration|Analog current 4-20 mA|±2.0g|Horizontal|XYZ|24V", "3", "250.0mg", null)]
        [InlineData("acceleration-switching", "TiltAccelerationSummaryWindow", "QG40N-AhXYZ-4.0-ASN-M12-24V|Acceleration|Switching output NPN|±4.0g|Horizontal|XYZ|24V", "3", "250.0mg", "Open")]
        public void EachSensorIsIdentifiedAndItsSummaryFollowsTheSensor(string sensor, string screen, string shown, string dongleVersion, string reading, string switch1)
        {
            p.Connect(sensor);
            Assert.Equal(screen, p.Screen.GetType().Name);
            // The screen shown must be the same instance the reference composition holds.
            Assert.Same(ReferenceHeader.Comp.summaryInterfaceFile, p.Screen);
            string[] labels = { "SensorNameLabel", "TypeLabel", "OutputLabel", "MeasuringRangeLabel", "MountingLabel", "SensitiveAxesLabel", "SupplyVoltageLabel" };
            // The labels fill in over successive polls, so the joined text is waited for rather
            // than read once.
            p.WaitFor(() => string.Join("|", labels.Select(p.Text)) == shown, shown);
            Assert.Matches(VersionTitle + "; Dongle version: " + dongleVersion + "$", p.Ui(() => MainForm.f.Text));
            if (switch1 != null)
            {
                p.WaitFor(() => p.Text("SwitchStateOutput1Label") == switch1, "switch 1 " + switch1);
            }

            // With 250 written, inclination sensors show 2.5° and acceleration sensors 250.0mg, as
            // the rows expect.
            p["1130"] = "250";
            p.WaitFor(() => p.Text("ValueOutput1Label") == reading, "the reading " + reading);
        }

        [Fact]
        public void AFractionalRangeInTheNameKeepsItsDecimals()
        {
            // The override gives the sensor name a range of 22.5. The range must keep its decimal
            // rather than be cut to 22.
            p.Connect("dual-inclination-switching", "1000=QG40N-DHXY-22.5-ASP-M12-24V");
            Assert.Equal(22.5f, ReferenceHeader.connectedSensor.maxMeasuringRange);
        }

        [Fact]
        public void AnUnknownSensorEndsInUnknownSensorAndThePollingGoesOn()
        {
            // After a known sensor, whose composition must not carry over.
            p.Connect("dual-inclination-switching");
            p.Unplug();
            // A name the program does not recognise must leave the main window current, not the
            // previous sensor's summary.
            p.Plug("dual-inclination-switching", "1000=QG40N-DHXY-045-CAN-M12-24V");
            p.WaitFor(() => MainForm.MW.State == "Unknown sensor", "Unknown sensor");
            Assert.Equal(MainForm.WindowType.mainWindow, MainForm.currentWindow);
            // Unplugs again so the next test does not start with the unknown sensor.
            p.Unplug();
        }

        [Fact]
        public void ZeroOnASensorOffZeroTakesThePresentReadings()
        {
            p.Connect("dual-inclination-switching");
            // The sensor starts un-zeroed, so zeroing takes the readings present now.
            Assert.Equal("0", p["1025"]);
            p.Click("ZeroButton");
            Assert.Equal("Zeroing successful", p.Answer("Zeroing message"));
            // After zeroing, registers 1025 to 1027 and 1045 to 1047 hold the simulated sensor's
            // present readings.
            Assert.Equal(new[] { "22", "-40", "1018", "125", "-230", "15" }, new[] { "1025", "1026", "1027", "1045", "1046", "1047" }.Select(r => p[r]));
        }

        [Fact]
        public void ZeroOnAVerticalBMA456BeyondTheCrosstiltLimitIsCancelled()
        {
            // The file's raw acceleration (22, -40, 1018) has |z| beyond the x-y length.
            p.Connect("dual-inclination-switching", "1000=QG40N-DVXY-045-ASP-M12-24V");
            // Here x = 22 and y = -40 give an x-y length of about 45.7. That is below the z value
            // of 1018, so the crosstilt check fails.
            p.Click("ZeroButton");
            Assert.Equal("Sensor crosstilt exceeds the maximum allowed 45°. Zeroing has been cancelled.", p.Answer("Zeroing warning"));
            // Register 1025 still reads 0, showing that nothing was written.
            Assert.Equal("0", p["1025"]);
        }

        [Fact]
        public void ClosingTheWindowClosesTheDongle()
        {
            p.Connect("dual-inclination-switching");
            bool lost = false;
            // lost latches true the first time MainForm.MW gains a parent and stays true
            // afterwards. The lambda returns 0 only because Ui needs a value.
            p.Ui(() => { MainForm.MW.ParentChanged += (s, e) => lost |= MainForm.MW.Parent != null; return 0; });

            // The handlers the window runs when it closes (Mono keeps them under Form.FormClosedEvent),
            // without ending the shared window.
            object key = typeof(Form).GetField("FormClosedEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Events is the handler list that Component keeps protected; reading it by reflection
            // reaches the closed handlers without closing the form.
            var handlers = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MainForm.f);
            // Calls the closed handlers directly with a user-close reason, as closing the window
            // would, while the form stays open for later tests.
            p.Ui(() => { ((FormClosedEventHandler)handlers[key])(MainForm.f, new FormClosedEventArgs(CloseReason.UserClosing)); return 0; });

            // The sensor answers no more until the polling opens the dongle again.
            p.WaitFor(() => lost, "the sensor lost with the dongle closed");
            // The polling must reopen the dongle and find the sensor again without any action from
            // the test.
            p.WaitFor(() => MainForm.currentWindow == MainForm.WindowType.sumWindow, "the sensor found again");
        }
    }
}
