/*
 * Tests DongleInterface against a sensor file whose path is given in the QG40N_SENSOR_FILE
 * environment variable. An unset variable means there is no dongle, and a path to a missing file
 * means a dongle with no sensor. Each test instance gets its own temporary folder. Start copies a
 * sensor description into it, creates the interface and runs the two connection checks. Dispose
 * closes the interface, clears the variable and deletes the folder, so no test leaves state for
 * the next one.
 */
using System;
using System.IO;
using DongleCommunication;
using FT260Wrapper;
using Xunit;

namespace Tests
{
    // DongleInterface on the dongle stand-in (stubs/ft260stub.c), which serves the sensor file that
    // QG40N_SENSOR_FILE names. A command the stand-in leaves unanswered costs 5 tries of 250 ms.
    public class DongleInterfaceTests : IDisposable
    {
        private const string Dual = "dual-inclination-switching";
        /// <summary>
        /// xUnit creates a new instance for each test, and the Guid gives each one its own folder,
        /// so tests never share a sensor file.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "qg40n-dongle-" + Guid.NewGuid().ToString("N"))).FullName;
        private string SensorFile => Path.Combine(dir, "sensor.txt");
        private DongleInterface dongle;

        public void Dispose()
        {
            // Null-conditional, because a test may fail before Start assigns the interface, or may
            // never call it.
            dongle?.Close();
            // The variable is process-wide, so it must be cleared; otherwise the next test would
            // start with a dongle present.
            Environment.SetEnvironmentVariable("QG40N_SENSOR_FILE", null);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The source path climbs four folders from the test output folder to the sensor
        /// descriptions. Overwrite is true so that a test can plug in a sensor again after deleting
        /// or replacing the file.
        /// </summary>
        private void PlugSensor(string sensor) =>
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/sensors", sensor + ".txt"), SensorFile, true);

        // sensor: a file of stubs/sensors, "" for a dongle without a sensor, null for no dongle.
        // connect runs the two checks the polling does: the first finds the dongle, the second the sensor.
        private DongleInterface Start(string sensor, bool connect = true)
        {
            // Both "" and null skip the copy; only null also leaves the variable unset.
            if (!string.IsNullOrEmpty(sensor))
            {
                PlugSensor(sensor);
            }
            Environment.SetEnvironmentVariable("QG40N_SENSOR_FILE", sensor == null ? null : SensorFile);
            dongle = new DongleInterface();
            if (connect)
            {
                dongle.ForceDongleCheck();
                dongle.ForceDongleCheck();
            }
            return dongle;
        }

        [Fact]
        public void FindsDongleAndSensor()
        {
            var d = Start(Dual);
            Assert.True(d.DongleConnected);
            Assert.True(d.SensorConnected);
            Assert.Equal(0, d.SensorDisconnectCounter);
        }

        [Fact]
        public void WithoutDongleNothingIsReadOrWritten()
        {
            var d = Start(null);
            Assert.False(d.DongleConnected);
            Assert.False(d.SensorConnected);
            // Without a dongle, every call returns its empty, false or zero result instead of
            // throwing.
            Assert.Equal("", d.ReadRegister(1000));
            Assert.False(d.WriteRegister(1001, "x"));
            Assert.False(d.ProbeRegister(1001));
            Assert.False(d.GetSwitchState(1));
            Assert.Equal(0, d.ReadADC(4));
            Assert.False(d.SetFactoryMode());
        }

        [Fact]
        public void NoticesDongleRemoval()
        {
            var d = Start(Dual);
            // Clearing the variable mid-test unplugs the dongle. The first check notices the
            // dongle is gone, and the second then notices the sensor is gone.
            Environment.SetEnvironmentVariable("QG40N_SENSOR_FILE", null);
            d.ForceDongleCheck();
            Assert.False(d.DongleConnected);
            d.ForceDongleCheck();
            Assert.False(d.SensorConnected);
        }

        [Fact]
        public void SensorMissesAreToleratedTwiceThenReportedAndClearedByAReply()
        {
            // With "" the dongle answers but nothing sits behind it, so the second check in Start
            // has already counted one miss.
            var d = Start("");
            Assert.True(d.DongleConnected);
            Assert.Equal(1, d.SensorDisconnectCounter);
            Assert.Equal("", d.ReadRegister(1000));
            // CheckSensor keeps reporting a sensor while misses are tolerated, then turns false
            // with SensorDisconnectCounter at 2. A single answered check after plugging in resets
            // the counter to 0.
            Assert.True(d.CheckSensor());
            Assert.False(d.CheckSensor());
            Assert.Equal(2, d.SensorDisconnectCounter);
            PlugSensor(Dual);
            Assert.True(d.CheckSensor());
            Assert.Equal(0, d.SensorDisconnectCounter);
        }

        [Fact]
        public void ReadRegisterGivesTheValueAfterTheEcho()
        {
            var d = Start(Dual);
            // Only the value after the echoed command is returned, unscaled: register 1131 comes
            // back as the raw "-230".
            Assert.Equal("QG40N-DHXY-045-ASP-M12-24V", d.ReadRegister(1000));
            Assert.Equal("-230", d.ReadRegister(1131));
        }

        [Fact]
        public void ReadRegisterGivesEmptyForARejectedRegister()
        {
            // A rejected register gives the same empty string as having no dongle.
            Assert.Equal("", Start(Dual).ReadRegister(9999));
        }

        [Fact]
        public void WrittenValueReadsBackAfterTheDongleIsReopened()
        {
            var d = Start(Dual);
            Assert.True(d.WriteRegister(1001, "Left boom - rear"));
            // ResetDongle reopens the connection, so reading the value back shows the sensor kept
            // it across the reopen.
            d.ResetDongle();
            Assert.Equal("Left boom - rear", d.ReadRegister(1001));
        }

        [Fact]
        public void ProbeRegisterAcceptsAnsweringSensor()
        {
            Assert.True(Start(Dual).ProbeRegister(1001));
        }

        [Fact]
        public void ASensorThatStopsAnsweringGivesNothingToReadOrProbe()
        {
            var d = Start(Dual);
            // Deleting the file makes the connected sensor silent, so each of the two calls below
            // spends the full retry time before giving up.
            File.Delete(SensorFile);
            Assert.Equal("", d.ReadRegister(1000));
            Assert.False(d.ProbeRegister(1001));
        }

        [Fact]
        public void InitUARTReportsAMissingDongle()
        {
            // Used without DongleInterface. The same object first fails and then opens, so
            // InitUART must read the variable on every call.
            var uart = new FT260();
            Assert.Equal(FT260.FT260_STATUS.FT260_DEVICE_NOT_FOUND, uart.InitUART(38400));
            PlugSensor(Dual);
            Environment.SetEnvironmentVariable("QG40N_SENSOR_FILE", SensorFile);
            Assert.Equal(FT260.FT260_STATUS.FT260_OK, uart.InitUART(38400));
            uart.CloseUART();
        }

        [Fact]
        public void ZeroTakesThePresentAnglesAndLeavesNoReplyBehind()
        {
            var d = Start(Dual);
            // PerformZero(0) stores the present readings, 125 and -230, in 1045 and 1046. Each
            // read that follows gets its own answer rather than a reply left over from the zero
            // command.
            d.PerformZero(0);
            Assert.Equal("125", d.ReadRegister(1045));
            Assert.Equal("-230", d.ReadRegister(1046));
        }

        [Fact]
        public void GetSwitchStateReadsEachSwitch()
        {
            var d = Start(Dual);
            Assert.True(d.GetSwitchState(1));
            Assert.False(d.GetSwitchState(2));
        }

        [Fact]
        public void ReadADCGivesTheChannelCount()
        {
            Assert.Equal(2310, Start(Dual).ReadADC(4));
        }

        [Fact]
        public void UpdateErrorsKeepsEveryNonZeroReading()
        {
            var d = Start(Dual);
            // A clean sensor records nothing. After 1017 holds 5, each UpdateErrors call appends a
            // reading, so two calls give two entries, with no deduplication.
            d.UpdateErrors();
            Assert.Empty(d.ReadErrors);
            d.WriteRegister(1017, "5");
            d.UpdateErrors();
            d.UpdateErrors();
            Assert.Equal(new[] { "5", "5" }, d.ReadErrors);
        }

        [Fact]
        public void SetFactoryModeIsConfirmed()
        {
            // connect is false here, so SetFactoryMode succeeds without the two connection checks
            // having run.
            Assert.True(Start(Dual, false).SetFactoryMode());
        }

        [Fact]
        public void GetVersionNumberGivesTheDongleVersion()
        {
            Assert.Equal("21", Start(Dual).GetVersionNumber());
        }

#pragma warning disable 618
        [Fact]
        public void ObsoleteReadRegisterScalesUnlessFactorIsOne()
        {
            var d = Start(Dual);
            // Factor 0.01 turns the raw -230 into -2.3, formatted with "N1" in the current
            // culture; factor 1 returns the raw text untouched.
            Assert.Equal((-2.3).ToString("N1"), d.ReadRegister(1131, 0.01f));
            Assert.Equal("-230", d.ReadRegister(1131, 1));
        }

        [Fact]
        public void ObsoleteWriteRegisterWritesTheRawValue()
        {
            var d = Start(Dual);
            // The typed value is divided by the factor before writing: 40 / 0.01 = 4000. Text that
            // is not a number is refused. Factor 0 writes "7" unchanged.
            Assert.True(d.WriteRegister(1321, "40", 0.01f));
            Assert.Equal("4000", d.ReadRegister(1321));
            Assert.False(d.WriteRegister(1321, "forty", 0.01f));
            Assert.True(d.WriteRegister(1322, "7", 0));
            Assert.Equal("7", d.ReadRegister(1322));
        }
#pragma warning restore 618
    }
}
