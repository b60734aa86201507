/*
 * Describes the register maps of several sensor variants as REG objects, each holding an address,
 * a scaling factor, a read-only flag and a unit text. iRegisterList holds registers common to
 * every variant as static objects and the per-variant registers as instance fields that each
 * subclass constructor fills in. The base constructor runs before any subclass body, so
 * userInformation is always the first entry of canWriteList, and each subclass then appends the
 * registers it allows writing. Instance fields a subclass never assigns stay null, and SensorMath
 * reads the static zero registers directly.
 */
using System.Collections.Generic;

namespace Configurator.Core
{
    /// <summary>
    /// Describes a register + the factor between raw value and a value which can be defined with unit.
    /// </summary>
    public class REG
    {
        /// <summary>
        /// The register address
        /// </summary>
        public int register;
        /// <summary>
        /// Describes allowed READ access for Register
        /// </summary>
        public bool readOnly;

        /// <summary>
        /// Factor defaults to 1 and unit to an empty string; unit is never set by a constructor,
        /// only by assigning the field afterwards, as the subclasses do for angle and DAC
        /// registers.
        /// </summary>
        public float factor = 1;
        public string unit = "";

        /// <summary>
        /// The constructors chain down to the three-argument one, so new REG() gives address 0,
        /// factor 1 and readOnly false, and new REG(1150) gives address 1150, factor 1, not
        /// read-only.
        /// </summary>
        public REG() : this(0) { }
        public REG(int r) : this(r, 1) { }
        public REG(int r, float f) : this(r, f, false)  { }

        /// <summary>
        /// Sets the three fields and leaves unit at its empty default.
        /// </summary>
        public REG(int r, float f, bool ro)
        {
            register = r;
            factor = f;
            readOnly = ro;
        }
    }

    /// <summary>
    /// Abstract, so a map exists only as one of the subclasses below, which differ in which
    /// instance registers they assign, with what factor and unit, and which they add to
    /// canWriteList.
    /// </summary>
    public abstract class iRegisterList
    {
        public static REG NOREG = null; 

        /// <summary>
        /// Static registers are single objects shared by every list instance and by SensorMath, so
        /// changing a field such as unit on one of them changes it everywhere; sensorName is the
        /// only static register marked read-only.
        /// </summary>
        public static REG sensorName = new REG(1000, 1, true);
        /// <summary>
        /// The only static register placed in canWriteList, and the base constructor adds it there.
        /// </summary>
        public static REG userInformation = new REG(1001, 1);
        public static REG zeroEnabled = new REG(1010, 1);
        /// <summary>
        /// The 354 zero limit is one register for all axes, while 355 and 358 have one limit per
        /// axis.
        /// </summary>
        public static REG zeroLimit354 = new REG(1011, 0.01f);
        public static REG zeroValue_X_354 = new REG(1045, 0.01f);
        public static REG zeroValue_Y_354 = new REG(1046, 0.01f);
        public static REG zeroValue_Z_354 = new REG(1047, 0.01f);
        /// <summary>
        /// The 355 and 358 sets use the same addresses 1020–1022 and 1025–1027 but with factors 1
        /// and 0.01, so the same raw value is scaled differently by platform;
        /// GetZeroRegistersForPlatform decides which set is returned.
        /// </summary>
        public static REG zeroLimit_X_355 = new REG(1020, 1);
        public static REG zeroLimit_Y_355 = new REG(1021, 1);
        public static REG zeroLimit_Z_355 = new REG(1022, 1);
        public static REG zeroValue_X_355 = new REG(1025, 1);
        public static REG zeroValue_Y_355 = new REG(1026, 1);
        public static REG zeroValue_Z_355 = new REG(1027, 1);
        public static REG zeroLimit_X_358 = new REG(1020, 0.01f);
        public static REG zeroLimit_Y_358 = new REG(1021, 0.01f);
        public static REG zeroLimit_Z_358 = new REG(1022, 0.01f);
        public static REG zeroValue_X_358 = new REG(1025, 0.01f);
        public static REG zeroValue_Y_358 = new REG(1026, 0.01f);
        public static REG zeroValue_Z_358 = new REG(1027, 0.01f);
        /// <summary>
        /// The Incl registers are returned for both 355 and 358; zeroValueIncl reuses addresses
        /// 1045–1047 and factor 0.01 of the 354 zero values, but as separate objects.
        /// </summary>
        public static REG  zeroLimitIncl_X = new REG(1040, 0.01f); 
        public static REG zeroLimitIncl_Y = new REG(1041, 0.01f); 
        public static REG zeroLimitIncl_Z = new REG(1042, 0.01f);
        public static REG zeroValueIncl_X = new REG(1045, 0.01f); 
        public static REG zeroValueIncl_Y = new REG(1046, 0.01f); 
        public static REG zeroValueIncl_Z = new REG(1047, 0.01f);
        /// <summary>
        /// Factor 1 leaves the raw reading and the scaled value equal.
        /// </summary>
        public static REG rawAccelerationX = new REG(1150);
        public static REG rawAccelerationY = new REG(1151);
        public static REG rawAccelerationZ = new REG(1152);
        /// <summary>
        /// Instance registers start null and only subclass constructors assign them; a map that
        /// skips one, such as DACValueMaxC in the acceleration map or MType3 in
        /// QG40NDUALInclinoREGLIST, leaves it null, and reading its register field then throws
        /// NullReferenceException.
        /// </summary>
        public REG MType1;
        public REG MType2;
        public REG MType3;
        public REG warningSetPointSW1;
        public REG warningSetPointSW2;
        public REG warningSetPointSW3;
        public REG alarmSetPointSW1;
        public REG alarmSetPointSW2;
        public REG alarmSetPointSW3;
        public REG warningDelayOnSW1;
        public REG warningDelayOnSW2;
        public REG warningDelayOnSW3;
        public REG warningDelayOffSW1;
        public REG warningDelayOffSW2;
        public REG warningDelayOffSW3;
        public REG alarmDelayOnSW1;
        public REG alarmDelayOnSW2;
        public REG alarmDelayOnSW3;
        public REG alarmDelayOffSW1;
        public REG alarmDelayOffSW2;
        public REG alarmDelayOffSW3;
        public REG warningHystSW1;
        public REG warningHystSW2;
        public REG warningHystSW3;
        public REG alarmHystSW1;
        public REG alarmHystSW2;
        public REG alarmHystSW3;
        public REG angleM1;
        public REG angleM2;
        public REG angleM3;
        public REG staticLPFBand1;
        public REG staticLPFBand2;
        public REG staticLPFBand3;
        /// <summary>
        /// A plain integer, not a register; 4500 is its starting value in every map and no
        /// constructor here changes it.
        /// </summary>
        public int zeroTime = 4500;
        public REG staticLPFFactor1;
        public REG staticLPFFactor2;
        public REG staticLPFFactor3;
        public REG staticFactor1;
        public REG staticFactor2;
        public REG staticFactor3;
        public REG staticLPFEnable1;
        public REG staticLPFEnable2;
        public REG staticLPFEnable3;
        public REG DACValueMaxA;
        public REG DACValueMaxB;
        public REG DACValueMaxC;
        public REG DACValueMinA;
        public REG DACValueMinB;
        public REG DACValueMinC;
        public REG DACValueA;
        public REG DACValueB;
        public REG DACValueC;
        public REG outputDirection1;
        public REG outputDirection2;
        public REG outputDirection3;
        public REG accelerationRange;
        /// <summary>
        /// Built with the parameterless constructor, so they carry address 0 and factor 1, and no
        /// subclass here reassigns them.
        /// </summary>
        public REG firmwareVersion = new REG();
        public REG serialNumber = new REG();
        /// <summary>
        /// OutputMode registers 1340–1342 are the same for every subclass and are never added to
        /// canWriteList.
        /// </summary>
        public REG OutputMode1 = new REG(1340);
        public REG OutputMode2 = new REG(1341);
        public REG OutputMode3 = new REG(1342);

        /// <summary>
        /// List of registers which CAN be writen.
        /// </summary>
        public List<REG> canWriteList = new List<REG>();

        /// <summary>
        /// The readOnly flag is not consulted when filling canWriteList; the two are kept
        /// separately, so registers without readOnly, such as zeroEnabled, can still be absent from
        /// the list.
        /// </summary>
        public iRegisterList()
        {
            canWriteList.Add(userInformation);
        }

    }

    /// <summary>
    /// Acceleration map: DAC limits for channels A and B only, two alarm set points,
    /// accelerationRange, three output directions and the static factors are writable, while
    /// channel C limits, warning, delay, hysteresis and LPF registers stay null.
    /// </summary>
    public class QG40NAccelerationREGLIST : iRegisterList
    {
        public QG40NAccelerationREGLIST()
        {
            DACValueMaxA = new REG(1303, 1);
            DACValueMaxB = new REG(1308, 1);
            canWriteList.Add(DACValueMaxA);
            canWriteList.Add(DACValueMaxB);

            DACValueMinA = new REG(1302, 1);
            DACValueMinB = new REG(1307, 1);
            canWriteList.Add(DACValueMinA);
            canWriteList.Add(DACValueMinB);

            // DACValueA–C and angleM1–M3 both point at 1130–1132, with factors 1 and 0.01, so the
            // same raw reading scales differently depending on which field is read; neither group
            // is writable here.
            DACValueA = new REG(1130, 1);
            DACValueB = new REG(1131, 1);
            DACValueC = new REG(1132, 1);

            // MType registers are marked read-only and kept out of canWriteList, here and in every
            // other map.
            MType1 = new REG(1006, 1f, true);
            MType2 = new REG(1007, 1f, true);
            MType3 = new REG(1008, 1f, true);

            alarmSetPointSW1 = new REG(1321,0.01f);
            alarmSetPointSW2 = new REG(1322,0.01f);
            canWriteList.Add(alarmSetPointSW1);
            canWriteList.Add(alarmSetPointSW2);

            angleM1 = new REG(1130,0.01f);
            angleM2 = new REG(1131,0.01f);
            angleM3 = new REG(1132,0.01f);

            // Only this subclass assigns accelerationRange, so it is null in every other map.
            accelerationRange = new REG(1013,0.01f);
            canWriteList.Add(accelerationRange);

            outputDirection1 = new REG(1304, 1);
            outputDirection2 = new REG(1309, 1);
            outputDirection3 = new REG(1314, 1);
            canWriteList.Add(outputDirection1);
            canWriteList.Add(outputDirection2);
            canWriteList.Add(outputDirection3);

            // Static factors 1105–1107 use factor 1 and are writable in every subclass.
            staticFactor1 = new REG(1105);
            staticFactor2 = new REG(1106);
            staticFactor3 = new REG(1107);
            canWriteList.Add(staticFactor1);
            canWriteList.Add(staticFactor2);
            canWriteList.Add(staticFactor3);
        }
    }

    /// <summary>
    /// DAC map: three DAC channels with min and max limits at factor 0.01, LPF settings, static
    /// factors and output directions are writable, while set points, delays, hysteresis and angleM
    /// registers stay null.
    /// </summary>
    public class QG40NDACREGLIST : iRegisterList
    {
        public QG40NDACREGLIST()
        {
            DACValueMaxA = new REG(1303, 0.01f);
            DACValueMaxB = new REG(1308, 0.01f);
            DACValueMaxC = new REG(1313, 0.01f);
            canWriteList.Add(DACValueMaxA);
            canWriteList.Add(DACValueMaxB);
            canWriteList.Add(DACValueMaxC);

            DACValueMinA = new REG(1302, 0.01f);
            DACValueMinB = new REG(1307, 0.01f);
            DACValueMinC = new REG(1312, 0.01f);
            canWriteList.Add(DACValueMinA);
            canWriteList.Add(DACValueMinB);
            canWriteList.Add(DACValueMinC);

            // The live DAC values read 1130–1132 with factor 0.01 and degree unit; they are not in
            // canWriteList although readOnly is false.
            DACValueA = new REG(1130, 0.01f);
            DACValueB = new REG(1131, 0.01f);
            DACValueC = new REG(1132, 0.01f);
            DACValueA.unit = "°";
            DACValueB.unit = "°";
            DACValueC.unit = "°";

            MType1 = new REG(1006, 1f, true);
            MType2 = new REG(1007, 1f, true);
            MType3 = new REG(1008, 1f, true);

            // The LPF factor, band and enable blocks and the static factors use the same addresses
            // and factors here, in QG40NDUALInclinoREGLIST and in QG40NTiltAccelerationREGLIST.
            staticLPFFactor1 = new REG(1085, 0.25f);
            staticLPFFactor2 = new REG(1086, 0.25f);
            staticLPFFactor3 = new REG(1087, 0.25f);
            canWriteList.Add(staticLPFFactor1);
            canWriteList.Add(staticLPFFactor2);
            canWriteList.Add(staticLPFFactor3);

            staticFactor1 = new REG(1105);
            staticFactor2 = new REG(1106);
            staticFactor3 = new REG(1107);
            canWriteList.Add(staticFactor1);
            canWriteList.Add(staticFactor2);
            canWriteList.Add(staticFactor3);

            staticLPFBand1 = new REG(1080, 0.1666f);
            staticLPFBand2 = new REG(1081, 0.1666f);
            staticLPFBand3 = new REG(1082, 0.1666f);
            canWriteList.Add(staticLPFBand1);
            canWriteList.Add(staticLPFBand2);
            canWriteList.Add(staticLPFBand3);

            staticLPFEnable1 = new REG(1075);
            staticLPFEnable2 = new REG(1076);
            staticLPFEnable3 = new REG(1077);
            canWriteList.Add(staticLPFEnable1);
            canWriteList.Add(staticLPFEnable2);
            canWriteList.Add(staticLPFEnable3);

            // The one-argument constructor gives factor 1, the same as the explicit 1 in the
            // acceleration map.
            outputDirection1 = new REG(1304);
            outputDirection2 = new REG(1309);
            outputDirection3 = new REG(1314);
            canWriteList.Add(outputDirection1);
            canWriteList.Add(outputDirection2);
            canWriteList.Add(outputDirection3);
        }
    }

    /// <summary>
    /// QG40NDUALInclinoREGLIST covers SW1 and SW2 only, so every SW3 field stays null, and MType3,
    /// the DAC registers, output directions and accelerationRange are never set.
    /// </summary>
    public class QG40NDUALInclinoREGLIST : iRegisterList
    {
        public QG40NDUALInclinoREGLIST()
        {
            // Set points and hysteresis here use factor 0.01, while QG40NTiltAccelerationREGLIST
            // uses factor 1 on the same addresses.
            warningSetPointSW1 = new REG(1306, 0.01f);
            warningSetPointSW2 = new REG(1307, 0.01f);
            canWriteList.Add(warningSetPointSW1);
            canWriteList.Add(warningSetPointSW2);

            alarmSetPointSW1 = new REG(1321, 0.01f);
            alarmSetPointSW2 = new REG(1322, 0.01f);
            canWriteList.Add(alarmSetPointSW1);
            canWriteList.Add(alarmSetPointSW2);

            // Delays here use factor 15, while QG40NTiltAccelerationREGLIST uses 40 on the same
            // addresses 1312–1317 and 1327–1332, so an identical raw delay scales differently per
            // variant.
            warningDelayOnSW1 = new REG(1315, 15f);
            warningDelayOnSW2 = new REG(1316, 15f);
            canWriteList.Add(warningDelayOnSW1);
            canWriteList.Add(warningDelayOnSW2);

            warningDelayOffSW1 = new REG(1312, 15f);
            warningDelayOffSW2 = new REG(1313, 15f);
            canWriteList.Add(warningDelayOffSW1);
            canWriteList.Add(warningDelayOffSW2);

            alarmDelayOnSW1 = new REG(1330, 15f);
            alarmDelayOnSW2 = new REG(1331, 15f);
            canWriteList.Add(alarmDelayOnSW1);
            canWriteList.Add(alarmDelayOnSW2);

            alarmDelayOffSW1 = new REG(1327, 15f);
            alarmDelayOffSW2 = new REG(1328, 15f);
            canWriteList.Add(alarmDelayOffSW1);
            canWriteList.Add(alarmDelayOffSW2);

            warningHystSW1 = new REG(1309, 0.01f);
            warningHystSW2 = new REG(1310, 0.01f);
            canWriteList.Add(warningHystSW1);
            canWriteList.Add(warningHystSW2);

            alarmHystSW1 = new REG(1324, 0.01f);
            alarmHystSW2 = new REG(1325, 0.01f);
            canWriteList.Add(alarmHystSW1);
            canWriteList.Add(alarmHystSW2);

            // Angles read 1130–1132 at factor 0.01 in degrees and are not writable.
            angleM1 = new REG(1130, 0.01f);
            angleM2 = new REG(1131, 0.01f);
            angleM3 = new REG(1132, 0.01f);
            angleM1.unit = "°";
            angleM2.unit = "°";
            angleM3.unit = "°";

            staticLPFFactor1 = new REG(1085, 0.25f);
            staticLPFFactor2 = new REG(1086, 0.25f);
            staticLPFFactor3 = new REG(1087, 0.25f);
            canWriteList.Add(staticLPFFactor1);
            canWriteList.Add(staticLPFFactor2);
            canWriteList.Add(staticLPFFactor3);

            staticFactor1 = new REG(1105);
            staticFactor2 = new REG(1106);
            staticFactor3 = new REG(1107);
            canWriteList.Add(staticFactor1);
            canWriteList.Add(staticFactor2);
            canWriteList.Add(staticFactor3);

            staticLPFBand1 = new REG(1080, 0.1666f);
            staticLPFBand2 = new REG(1081, 0.1666f);
            staticLPFBand3 = new REG(1082, 0.1666f);
            canWriteList.Add(staticLPFBand1);
            canWriteList.Add(staticLPFBand2);
            canWriteList.Add(staticLPFBand3);

            staticLPFEnable1 = new REG(1075);
            staticLPFEnable2 = new REG(1076);
            staticLPFEnable3 = new REG(1077);
            canWriteList.Add(staticLPFEnable1);
            canWriteList.Add(staticLPFEnable2);
            canWriteList.Add(staticLPFEnable3);

            // MType3 is not assigned, so it stays null for this map.
            MType1 = new REG(1006, 1f, true);
            MType2 = new REG(1007, 1f, true);
        }
    }

    /// <summary>
    /// QG40NTiltAccelerationREGLIST covers SW1–SW3, with set points, delays and hysteresis all
    /// writable, set points and hysteresis at factor 1 and delays at factor 40; DAC registers,
    /// output directions and accelerationRange stay null.
    /// </summary>
    public class QG40NTiltAccelerationREGLIST : iRegisterList
    {
        public QG40NTiltAccelerationREGLIST()
        {
            alarmSetPointSW1 = new REG(1321, 1);
            alarmSetPointSW2 = new REG(1322, 1);
            alarmSetPointSW3 = new REG(1323, 1);
            canWriteList.Add(alarmSetPointSW1);
            canWriteList.Add(alarmSetPointSW2);
            canWriteList.Add(alarmSetPointSW3);

            warningSetPointSW1 = new REG(1306, 1);
            warningSetPointSW2 = new REG(1307, 1);
            warningSetPointSW3 = new REG(1308, 1);
            canWriteList.Add(warningSetPointSW1);
            canWriteList.Add(warningSetPointSW2);
            canWriteList.Add(warningSetPointSW3);

            alarmDelayOnSW1 = new REG(1330, 40);
            alarmDelayOnSW2 = new REG(1331, 40);
            alarmDelayOnSW3 = new REG(1332, 40);
            canWriteList.Add(alarmDelayOnSW1);
            canWriteList.Add(alarmDelayOnSW2);
            canWriteList.Add(alarmDelayOnSW3);

            alarmDelayOffSW1 = new REG(1327, 40);
            alarmDelayOffSW2 = new REG(1328, 40);
            alarmDelayOffSW3 = new REG(1329, 40);
            canWriteList.Add(alarmDelayOffSW1);
            canWriteList.Add(alarmDelayOffSW2);
            canWriteList.Add(alarmDelayOffSW3);

            warningDelayOnSW1 = new REG(1315, 40);
            warningDelayOnSW2 = new REG(1316, 40);
            warningDelayOnSW3 = new REG(1317, 40);
            canWriteList.Add(warningDelayOnSW1);
            canWriteList.Add(warningDelayOnSW2);
            canWriteList.Add(warningDelayOnSW3);

            warningDelayOffSW1 = new REG(1312, 40);
            warningDelayOffSW2 = new REG(1313, 40);
            warningDelayOffSW3 = new REG(1314, 40);
            canWriteList.Add(warningDelayOffSW1);
            canWriteList.Add(warningDelayOffSW2);
            canWriteList.Add(warningDelayOffSW3);

            alarmHystSW1 = new REG(1324, 1);
            alarmHystSW2 = new REG(1325, 1);
            alarmHystSW3 = new REG(1326, 1);
            canWriteList.Add(alarmHystSW1);
            canWriteList.Add(alarmHystSW2);
            canWriteList.Add(alarmHystSW3);

            warningHystSW1 = new REG(1309, 1);
            warningHystSW2 = new REG(1310, 1);
            warningHystSW3 = new REG(1311, 1);
            canWriteList.Add(warningHystSW1);
            canWriteList.Add(warningHystSW2);
            canWriteList.Add(warningHystSW3);

            staticLPFFactor1 = new REG(1085, 0.25f);
            staticLPFFactor2 = new REG(1086, 0.25f);
            staticLPFFactor3 = new REG(1087, 0.25f);
            canWriteList.Add(staticLPFFactor1);
            canWriteList.Add(staticLPFFactor2);
            canWriteList.Add(staticLPFFactor3);

            staticFactor1 = new REG(1105);
            staticFactor2 = new REG(1106);
            staticFactor3 = new REG(1107);
            canWriteList.Add(staticFactor1);
            canWriteList.Add(staticFactor2);
            canWriteList.Add(staticFactor3);

            staticLPFBand1 = new REG(1080, 0.1666f);
            staticLPFBand2 = new REG(1081, 0.1666f);
            staticLPFBand3 = new REG(1082, 0.1666f);
            canWriteList.Add(staticLPFBand1);
            canWriteList.Add(staticLPFBand2);
            canWriteList.Add(staticLPFBand3);

            staticLPFEnable1 = new REG(1075);
            staticLPFEnable2 = new REG(1076);
            staticLPFEnable3 = new REG(1077);
            canWriteList.Add(staticLPFEnable1);
            canWriteList.Add(staticLPFEnable2);
            canWriteList.Add(staticLPFEnable3);

            // The same addresses 1130–1132 as in the other maps, but at factor 1 with unit "mg"
            // instead of 0.01 and degrees.
            angleM1 = new REG(1130, 1);
            angleM2 = new REG(1131, 1);
            angleM3 = new REG(1132, 1);
            angleM1.unit = "mg";
            angleM2.unit = "mg";
            angleM3.unit = "mg";

            MType1 = new REG(1006, 1f, true);
            MType2 = new REG(1007, 1f, true);
            MType3 = new REG(1008, 1f, true);
        }
    }
}
