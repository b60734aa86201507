/*
 * Describes device registers. REG pairs a register number with a scaling factor, a unit text and a
 * read-only flag, and iRegisterList groups REGs into one register map. Registers common to every
 * map are static fields with fixed numbers, so all instances share the same REG objects.
 * Per-channel settings are instance fields that stay null until assigned. Each map also keeps
 * canWriteList, which the constructor seeds with userInformation.
 */
using System.Collections.Generic;

namespace QG40NConfiguratorTool
{
    public class REG
    {
        /// <summary>
        /// Device register number. The parameterless constructor leaves it at 0.
        /// </summary>
        public int register;
        /// <summary>
        /// Defaults to 1. The 0.01f registers below pass their own factor.
        /// </summary>
        public float factor = 1;
        public string unit = "";
        public bool readOnly;
        /// <summary>
        /// The constructors chain into the four-argument one, so REG() gives register 0, factor 1
        /// and writable. Unit is set only by its field initializer and stays empty.
        /// </summary>
        public REG() : this(0){}
        public REG(int r) : this(r , 1){}
        public REG(int r, float f) : this(r, f, false) { }
        public REG(int r, float f, bool ro)
        {
            this.register = r;
            this.factor = f;
            this.readOnly = ro;

        }
    }

    public abstract class iRegisterList
    {
        /// <summary>
        /// Null placeholder for a setting that has no register.
        /// </summary>
        public static REG NOREG = null;
        /// <summary>
        /// The only register here passed readOnly = true.
        /// </summary>
        public static REG sensorName = new REG(1000, 1, true);
        public static REG userInformation = new REG(1001);
        public static REG zeroLimitOld = new REG(1011, 0.01f);
        public static REG zeroValueOld1 = new REG(1024, 0.01f);
        public static REG zeroValueOld2 = new REG(1025, 0.01f);
        /// <summary>
        /// Registers 1025 and 1026 are shared with zeroValueNew1 and zeroValueNew2, so writing one
        /// of these also changes the other.
        /// </summary>
        public static REG zeroValueOld3 = new REG(1026, 0.01f);
        /// <summary>
        /// The X/Y/Z limits use 1020 to 1022, and their Alternative twins use 1040 to 1042. Each is
        /// scaled by 0.01f.
        /// </summary>
        public static REG zeroLimitNewX = new REG(1020, 0.01f);
        public static REG zeroLimitNewY = new REG(1021, 0.01f);
        public static REG zeroLimitNewZ = new REG(1022, 0.01f);
        public static REG zeroLimitNewXAlternative = new REG(1040, 0.01f);
        public static REG zeroLimitNewYAlternative = new REG(1041, 0.01f);
        public static REG zeroLimitNewZAlternative = new REG(1042, 0.01f);
        public static REG zeroValueNew1 = new REG(1025, 0.01f);
        public static REG zeroValueNew2 = new REG(1026, 0.01f);
        public static REG zeroValueNew3 = new REG(1027, 0.01f);
        public static REG zeroValueNew1Alternative = new REG(1045, 0.01f);
        public static REG zeroValueNew2Alternative = new REG(1046, 0.01f);
        public static REG zeroValueNew3Alternative = new REG(1047, 0.01f);
        /// <summary>
        /// Built with REG(int), so factor 1 and writable.
        /// </summary>
        public static REG zeroEnabled = new REG(1010);
        /// <summary>
        /// These instance REGs and the others below without initializers start as null. Code that
        /// reads them must handle null until a subclass or caller assigns them.
        /// </summary>
        public REG MType1,MType2,MType3;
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

        /// <summary>
        /// Plain int, not a REG. Its unit is not given here.
        /// </summary>
        public int zeroTime = 3000;
        /// <summary>
        /// Instance fields, so each map gets its own REG objects, at register 0 until changed.
        /// </summary>
        public REG firmwareVersion = new REG();
        public REG serialNumber = new REG();
        /// <summary>
        /// Output modes for channels 1 to 3 sit at consecutive registers 1340 to 1342.
        /// </summary>
        public REG OutputMode1 = new REG(1340);
        public REG OutputMode2 = new REG(1341);
        public REG OutputMode3 = new REG(1342);

        public REG staticLPFBand1;
        public REG staticLPFBand2;
        public REG staticLPFBand3;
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
        /// Holds references to the same REG objects as the fields, not copies.
        /// </summary>
        public List<REG> canWriteList = new List<REG>();
        public iRegisterList()
        {
            // Adds the shared static userInformation, so every instance starts with this one
            // entry.
            canWriteList.Add(userInformation);
        }
    }
}
