/*
 * Tests the sensor calculations that need no window or device. These are the conversion between N
 * and frequency for a sample time, and the crosstilt limit. They also cover each platform's zero
 * registers with their scale factors, and the platform read from a version string.
 */
using System;
using System.Globalization;
using System.Linq;
using Configurator.Core;
using Xunit;

namespace Tests
{
    public class SensorMathTests
    {
        [Fact]
        public void FtoNAndNtoFInvertEachOther()
        {
            // N = 1: cos(ts/tau) = 3/4, so f = acos(0.75) / (2 pi ts).
            Assert.Equal(Math.Acos(0.75) / (2 * Math.PI * 0.04), SensorMath.NtoF(1, 0.04f), 3);
            // Going from N to frequency and back, at both sample times, must return N to one
            // decimal place.
            foreach (float ts in new[] { 0.015f, 0.04f })
                foreach (int n in new[] { 1, 7, 40 })
                    Assert.Equal(n, SensorMath.FtoN(SensorMath.NtoF(n, ts), ts), 1);
        }

        [Theory]
        [InlineData(3, 4, 5, true)]
        [InlineData(3, -4, -5.1f, true)]
        [InlineData(3, 4, 4.9f, false)]
        public void CrosstiltLimitIsReachedWhenZIsAtLeastTheXYLength(float x, float y, float z, bool exceeds)
        {
            // In the 3-4-5 rows the x-y length is exactly 5. So |z| of 5 reaches the limit, -5.1
            // exceeds it and 4.9 does not.
            Assert.Equal(exceeds, SensorMath.ExceedsCrosstiltLimit(x, y, z));
        }

        [Theory]
        [InlineData("P354", "1010x1 1011x0.01 1045x0.01 1046x0.01 1047x0.01")]
        [InlineData("P355", "1010x1 1020x1 1021x1 1022x1 1025x1 1026x1 1027x1 "
            + "1040x0.01 1041x0.01 1042x0.01 1045x0.01 1046x0.01 1047x0.01")]
        [InlineData("P358", "1010x1 1020x0.01 1021x0.01 1022x0.01 1025x0.01 1026x0.01 1027x0.01 "
            + "1040x0.01 1041x0.01 1042x0.01 1045x0.01 1046x0.01 1047x0.01")]
        [InlineData("unknown", "1010x1")]
        public void ZeroRegistersFollowThePlatform(string platform, string expected)
        {
            var registers = SensorMath.GetZeroRegistersForPlatform(platform);
            // The zero-enable register always comes first, even for an unknown platform, followed
            // by that platform's registers.
            Assert.Same(iRegisterList.zeroEnabled, registers[0]);
            // Invariant culture writes each factor as 0.01 whatever the machine's culture.
            Assert.Equal(expected, string.Join(" ",
                registers.Select(r => r.register + "x" + r.factor.ToString(CultureInfo.InvariantCulture))));
        }

        [Theory]
        [InlineData("QG40N FW354 1.0", "P354")]
        [InlineData("FW355-2", "P355")]
        [InlineData("v FW358", "P358")]
        [InlineData("11.2", "unknown")]
        public void PlatformComesFromTheFirmwareTag(string version, string platform)
        {
            // The platform comes from the digits after FW wherever the tag appears. A version
            // without the tag gives unknown.
            Assert.Equal(platform, PlatformUtils.DetectPlatformFromVersion(version));
        }
    }
}
