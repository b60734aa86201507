/*
 * Identifies a connected QG40N sensor from its name register and firmware version, records the
 * results in the shared static `connectedSensor`, and picks a `Composition` that pairs a register
 * list with a summary window and an edit window. `IdentifySensor` drives the whole flow. It splits
 * the name into dash-separated parts, derives type, mounting and axes, then platform, output and
 * maximum range, then checks the acceleration chip. After that it sets the supply voltage and
 * selects the composition, reads the real measuring range back from registers, and finally builds
 * the adjusted name and sample time. The later steps depend on values the earlier ones stored, so
 * that order must be kept. The `Display*` methods only format whatever `connectedSensor` currently
 * holds, and `ResetSensor` replaces the record with a fresh one.
 */
using Configurator.Core;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QG40NConfiguratorTool
{
    public static class ReferenceHeader
    {
        /// <summary>
        /// Order matters in this list: `IdentifySensor` lets later entries overwrite earlier
        /// substring matches. A name part "AV4" matches "AV" first and then "AV4", and "CANJ"
        /// matches "CAN" and then "CANJ", so the longer code wins.
        /// </summary>
        public static List<string> outputTypes = new List<string>()
        {
            "AV",
            "AV2",
            "AV3",
            "AV4",
            "AV5",
            "AI",
            "ASN",
            "ASP",
            "ASC",
            "SPI",
            "CAN",
            "CANJ",
            "CANS",
            "PWM",
            "232",
            "IO"
        };

        /// <summary>
        /// Order matters here too: `ReadType` keeps the last entry found, so a type part containing
        /// both "D" and "A" is stored as "A".
        /// </summary>
        public static List<string> sensorTypes = new List<string>()
        {
            "I",
            "D",
            "A"
        };

        public static List<string> AnalogOutputTypes = new List<string>()
        { "AV", "AV2", "AV3", "AV4", "AV5", "AI" };

        public static List<string> TiltOutputTypes = new List<string>()
        { "ASN", "ASP" };

        public static List<TextControl> TextControls = new List<TextControl>();

        /// <summary>
        /// The composition selected for the current sensor. `SetComposition` leaves it null when no
        /// family, type and output combination matches, and `IdentifySensor` treats that as a
        /// failed identification.
        /// </summary>
        public static Composition Comp;

        /// <summary>
        /// The shared record for the sensor being identified. Every read and display method in this
        /// class works on this one object.
        /// </summary>
        public static Sensor connectedSensor;
        #region QG40N Composition
        /// <summary>
        /// Dual-axis and SIL compositions share the same register list and windows. They differ
        /// only in `sensorADCType`.
        /// </summary>
        public static Composition compQG40NDualInclino;
        public static Composition compQG40NDAC;
        public static Composition compQG40NAcc;
        public static Composition compQG40NAccTilt;
        public static Composition compQG40NDualInclinoSIL;
        #endregion

        #region Register lists
        public static Configurator.Core.QG40NDUALInclinoREGLIST QG40NTilt_LIST = new Configurator.Core.QG40NDUALInclinoREGLIST();
        public static Configurator.Core.QG40NDACREGLIST QG40NDAC_LIST = new Configurator.Core.QG40NDACREGLIST();
        public static Configurator.Core.QG40NAccelerationREGLIST QG40NAcceleration_LIST = new Configurator.Core.QG40NAccelerationREGLIST();
        public static Configurator.Core.QG40NTiltAccelerationREGLIST QG40NTiltAcceleration_LIST = new Configurator.Core.QG40NTiltAccelerationREGLIST();
        #endregion
        #region Configuration Menu Forms
        /// <summary>
        /// Window instances are created once and shared by the compositions that reference them, so
        /// the same form object serves every sensor identified in the session.
        /// </summary>
        public static TiltEditWindow TEW = new TiltEditWindow();
        public static TiltSummaryWindow TSW = new TiltSummaryWindow();
        public static DACSummaryWindow DACSW = new DACSummaryWindow();
        public static DACEditWindow DACEW = new DACEditWindow();
        public static TiltAccelerationEditWindow TAEW = new TiltAccelerationEditWindow();
        public static TiltAccelerationSummaryWindow TASW = new TiltAccelerationSummaryWindow();
        public static AccelerationSummaryWindow ASW = new AccelerationSummaryWindow();
        public static AccelerationEditWindow AEW = new AccelerationEditWindow();
        #endregion

        /// <summary>
        /// Firmware versions that support crosstilt compensation / axes correction.
        /// </summary>
        private static readonly List<string> CrosstiltCapableFirmwareVersions = new List<string>()
        {
            "FW354-14.0.0",
            "FW358-3.0.0"
        };

        /// <summary>
        /// Static field initializers run before this body, so the register lists and windows
        /// referenced below already exist when the compositions are built.
        /// </summary>
        static ReferenceHeader()
        {
            connectedSensor = new Sensor();
            compQG40NDualInclino = new Composition()
            {
                registerList = QG40NTilt_LIST,
                summaryInterfaceFile = TSW,
                configureInterfaceFile = TEW,
                sensorADCType = Composition.SensorADCType.NORMAL
            };
            compQG40NDAC = new Composition()
            {
                registerList = QG40NDAC_LIST,
                summaryInterfaceFile = DACSW,
                configureInterfaceFile = DACEW,
                sensorADCType = Composition.SensorADCType.NORMAL
            };
            compQG40NAcc = new Composition()
            {
                registerList = QG40NAcceleration_LIST,
                summaryInterfaceFile = ASW,
                configureInterfaceFile = AEW,
                sensorADCType = Composition.SensorADCType.NORMAL
            };
            compQG40NAccTilt = new Composition()
            {
                registerList = QG40NTiltAcceleration_LIST,
                summaryInterfaceFile = TASW,
                configureInterfaceFile = TAEW,
                sensorADCType = Composition.SensorADCType.NORMAL
            };
            compQG40NDualInclinoSIL = new Composition()
            {
                registerList = QG40NTilt_LIST,
                summaryInterfaceFile = TSW,
                configureInterfaceFile = TEW,
                sensorADCType = Composition.SensorADCType.SAFETY_ADC
            };
        }

        /// <summary>
        /// Reads the measuring range actually configured in the device, stores it as text in
        /// `connectedSensor.measuringRange`, and returns false if any register value failed to
        /// parse as a float. `IdentifySensor` calls it up to three times and treats three failures
        /// as an identification failure.
        /// </summary>
        public static bool ReadRealMeasuringRange()
        {
            bool successfulReading = true;

            string sensorMeasuringRange = "";
            string safeThresholdSW1String = "";
            string safeThresholdSW2String = "";
            string DACValueMinAString = "";
            string DACValueMaxAString = "";
            string DACValueMinBString = "";
            string DACValueMaxBString = "";

            // Inclination sensors ("I" or "D") are tested before acceleration ("A"). Output codes
            // are matched by substring, so "AV2" through "AV5" all take the analog branch.
            if (connectedSensor.type.ToUpper().Contains("I") || connectedSensor.type.ToUpper().Contains("D"))
            {
                //Measuring range can be read from switching threshold.
                if (connectedSensor.output.ToUpper().Contains("ASN") || connectedSensor.output.ToUpper().Contains("ASP"))
                {
                    // For switching outputs the range is the larger of the two alarm set points.
                    // For example, 30 and 45 give "45". A value that fails to parse stays 0 and
                    // clears the success flag.
                    safeThresholdSW1String = MainForm.ReadRegister(Comp.registerList.alarmSetPointSW1);
                    safeThresholdSW2String = MainForm.ReadRegister(Comp.registerList.alarmSetPointSW2);

                    float safeThresholdSW1;
                    successfulReading &= float.TryParse(safeThresholdSW1String, out safeThresholdSW1);
                    float safeThresholdSW2;
                    successfulReading &= float.TryParse(safeThresholdSW2String, out safeThresholdSW2);

                    if (safeThresholdSW1 > safeThresholdSW2)
                    {
                        sensorMeasuringRange = safeThresholdSW1.ToString();
                    }
                    else
                    {
                        sensorMeasuringRange = safeThresholdSW2.ToString();
                    }
                }
                //Measuring range can be read from analog output.
                else if (connectedSensor.output.ToUpper().Contains("AV") || connectedSensor.output.ToUpper().Contains("AI"))
                {
                    // The B-axis values default to 0, so a single-axis sensor gets a B range of 0
                    // and the `Math.Max` below picks the A range.
                    float DACValueMinB = 0;
                    float DACValueMaxB = 0;

                    DACValueMinAString = MainForm.ReadRegister(Comp.registerList.DACValueMinA);
                    DACValueMaxAString = MainForm.ReadRegister(Comp.registerList.DACValueMaxA);

                    float DACValueMinA;
                    successfulReading &= float.TryParse(DACValueMinAString, out DACValueMinA);
                    float DACValueMaxA;
                    successfulReading &= float.TryParse(DACValueMaxAString, out DACValueMaxA);

                    if (connectedSensor.type.ToUpper().Contains("D"))
                    {
                        DACValueMinBString = MainForm.ReadRegister(Comp.registerList.DACValueMinB);
                        DACValueMaxBString = MainForm.ReadRegister(Comp.registerList.DACValueMaxB);

                        successfulReading &= float.TryParse(DACValueMinBString, out DACValueMinB);
                        successfulReading &= float.TryParse(DACValueMaxBString, out DACValueMaxB);
                    }

                    // The range is the mean of the absolute end values. A span of -45 to 45 gives
                    // 45, and 0 to 90 also gives 45.
                    float DACMeasuringRangeA = (Math.Abs(DACValueMinA) + Math.Abs(DACValueMaxA)) / 2;
                    float DACMeasuringRangeB = (Math.Abs(DACValueMinB) + Math.Abs(DACValueMaxB)) / 2;


                    float DACMeasuringRange = Math.Max(DACMeasuringRangeA, DACMeasuringRangeB);

                    sensorMeasuringRange = DACMeasuringRange.ToString();
                }
            }
            else if (connectedSensor.type.ToUpper().Contains("A"))
            {
                if (connectedSensor.output.ToUpper().Contains("AV") || connectedSensor.output.ToUpper().Contains("AI"))
                {
                    // Commas become dots and the value is parsed with invariant culture, then
                    // reformatted with one decimal, so "2,0" becomes "2.0". If parsing fails, the
                    // raw register text is stored as is. This branch never changes the return
                    // value.
                    string accelerationRange = MainForm.ReadRegister(Comp.registerList.accelerationRange).Replace(',', '.');

                    if (float.TryParse(accelerationRange, NumberStyles.Any, CultureInfo.InvariantCulture, out float result))
                    {
                        sensorMeasuringRange = result.ToString("0.0");
                    }
                    else
                    {
                        sensorMeasuringRange = accelerationRange;
                    }
                }
                else if (connectedSensor.output.ToUpper().Contains("ASN") || connectedSensor.output.ToUpper().Contains("ASP"))
                {
                    // For a switching acceleration output the range is half the maximum range, so
                    // a maximum of 8 gives "4.0".
                    sensorMeasuringRange = (connectedSensor.maxMeasuringRange / 2).ToString("0.0");
                }
            }

            // Stored even when parsing failed, and stays empty when no type and output branch
            // applied.
            connectedSensor.measuringRange = sensorMeasuringRange;

            return successfulReading;
        }

        /// <summary>
        /// Sets `connectedSensor.type` to the last entry of `sensorTypes` found as a case-sensitive
        /// substring, or "Unknown" when none is found. It always returns true, so the failure check
        /// after the call in `IdentifySensor` never triggers.
        /// </summary>
        public static bool ReadType(string typeParameter)
        {
            string sensorType = "Unknown";

            foreach (var type in sensorTypes)
            {
                if (typeParameter.Contains(type))
                {
                    sensorType = type;
                }
            }

            connectedSensor.type = sensorType;

            return true;
        }

        /// <summary>
        /// Builds the axes text from the letters found, ignoring case, always in X, Y, Z order. For
        /// example, "dyxv" gives "XY". An "O" appends "(Omnidirectional)", and a part with none of
        /// these letters gives "unknown".
        /// </summary>
        public static void ReadSensitiveAxes(string axesParameter)
        {
            string sensitiveAxes = "";

            if (axesParameter.ToUpper().Contains("X"))
            {
                sensitiveAxes += "X";
            }
            if (axesParameter.ToUpper().Contains("Y"))
            {
                sensitiveAxes += "Y";
            }
            if (axesParameter.ToUpper().Contains("Z"))
            {
                sensitiveAxes += "Z";
            }
            if (axesParameter.ToUpper().Contains("O"))
            {
                sensitiveAxes += ("(Omnidirectional)");
            }

            if (sensitiveAxes == "")
            {
                sensitiveAxes = "unknown";
            }

            connectedSensor.sensitiveAxes = sensitiveAxes;
        }

        /// <summary>
        /// Both letters give "hv". The check ignores case, and a part with neither letter gives
        /// "not specified".
        /// </summary>
        public static void ReadMounting(string typeParameter)
        {
            string sensorMounting = "Unknown";
            bool hFind = typeParameter.ToUpper().Contains('H');
            bool vFind = typeParameter.ToUpper().Contains('V');

            if (hFind && vFind)
            {
                sensorMounting = "hv";
            }
            else if (hFind)
            {
                sensorMounting = "h";
            }
            else if (vFind)
            {
                sensorMounting = "v";
            }
            else
            {
                sensorMounting = "not specified";
            }

            connectedSensor.mounting = sensorMounting;
        }

        /// <summary>
        /// Sets `connectedSensor.accelerationChip` from register 8000. The code mapping depends on
        /// the platform, so `IdentifySensor` must set the platform before calling this.
        /// </summary>
        public static void CheckAccelerationChip()
        {
            Logger logger = LogManager.GetCurrentClassLogger();

            // Checking acceleration chip is located on platform.
            string sensorVersion = MainForm.GetSensorVersion();

            logger.Info("Sensor firmware version " + sensorVersion);

            //If the platform is known, we can assume that [REG 8000] has legit values (1, 2 or 3).
            // With the firmware version of the sensor, this is also an indicator for which chip is present on the sensor.
            if (connectedSensor.platform != "unknown")
            {
                // With a known platform the raw register text is matched. "1", "2" and "3" map to
                // chips, and any other value leaves `accelerationChip` as it was.
                string acceleroChip = MainForm.ReadRegister(new Configurator.Core.REG(8000));

                switch (acceleroChip)
                {
                    case "1":
                        connectedSensor.accelerationChip = "BMA180";
                        return;
                    case "2":
                        connectedSensor.accelerationChip = "BMA280";
                        return;
                    case "3":
                        connectedSensor.accelerationChip = "BMA456";
                        return;
                }
            }
            else if (sensorVersion != "" && connectedSensor.platform == "unknown")
            {
                sensorVersion = sensorVersion.Replace(',', '.');
                sensorVersion = Regex.Replace(sensorVersion, @"[^0-9.]", "");

                string acceleroChip = MainForm.ReadRegister(new Configurator.Core.REG(8000));
                connectedSensor.accelerationChip = "unknown";

                if (acceleroChip != "" && int.TryParse(acceleroChip, out int chipInt))
                {
                    switch (chipInt)
                    {
                        case 1:
                            connectedSensor.accelerationChip = "BMA180";
                            return;
                        case 2:
                            connectedSensor.accelerationChip = "ADXL350";
                            return;
                        default:
                            connectedSensor.accelerationChip = "wrong";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Determines if the connected sensor has the type code and configuration supporting crosstilt compensation / axes correction.
        /// </summary>
        /// <returns>True if the type code and accelerometer chip allow crosstilt compensation / axes correction.</returns>
        public static bool SupportsCrosstiltCheck()
        {
            // Check that
            // * stated installation is vertical,
            // * there is a modern accelerometer chip (BMA456),
            // * firmware version of the accelerometer (=tilt PCB) supports crosstilt.
            return connectedSensor.mounting == "v"
                && connectedSensor.accelerationChip == "BMA456"
                && CrosstiltCapableFirmwareVersions.Contains(connectedSensor.firmwareVersion);
        }

        /// <summary>
        /// Returns true only if the name has at least four dash-separated parts and the maximum
        /// range parses. A matching composition must also exist, and one of three real-range reads
        /// must succeed. On an early return, `connectedSensor` keeps whatever fields were set up to
        /// that point. Part 0 is the family, part 1 holds type, mounting and axes letters, and part
        /// 2 holds the maximum range.
        /// </summary>
        public static bool IdentifySensor()
        {
            Logger logger = LogManager.GetCurrentClassLogger();

            string sensorNameString = MainForm.ReadRegister(iRegisterList.sensorName);
            int outputTypePos = 0;
            int outputTypeMinimumPos = 0;
            string[] sensorNameSubstring = sensorNameString.Split('-');
            bool successfulReading = true;

            if (sensorNameSubstring.Length < 4)
            {
                return false;
            }

            connectedSensor.family = sensorNameSubstring[0];
            // READ SENSOR TYPE
            successfulReading &= ReadType(sensorNameSubstring[1]);
            if (!successfulReading)
            {
                return false;
            }

            ReadMounting(sensorNameSubstring[1]);
            ReadSensitiveAxes(sensorNameSubstring[1]);


            // READ SENSOR PLATFORM --> this will determine the execution time of the plugin and the safe cycle time of safe sensors.
            string sensorVersion = MainForm.GetSensorVersion();

            // A firmware version containing "FW354", "FW355" or "FW358" fixes the platform
            // directly. Only those branches record the version for `SupportsCrosstiltCheck`. Other
            // versions fall back to guessing from the output code in the name.
            if (sensorVersion.Contains("FW354"))
            {
                connectedSensor.platform = "P354";
                connectedSensor.firmwareVersion = sensorVersion;
            }
            else if (sensorVersion.Contains("FW355"))
            {
                connectedSensor.platform = "P355";
            }
            else if (sensorVersion.Contains("FW358"))
            {
                connectedSensor.platform = "P358";
                connectedSensor.firmwareVersion = sensorVersion;
            }
            else
            {
                // In the fallback, an analog output code selects P355. A tilt output code selects
                // P354 when the digits of the version read as 11 or more, and P358 otherwise. If
                // nothing matches or the version does not parse, the platform keeps its previous
                // value.
                foreach (var portion in sensorNameSubstring)
                {
                    //We have for the platforms (P354 CANOpen/P355 IO-link) to determine with the output type form the sensor name.

                    if (AnalogOutputTypes.Contains(portion))
                    {
                        connectedSensor.platform = "P355";
                    }
                    if (TiltOutputTypes.Contains(portion))
                    {
                        float sensorFWVersion = 0;
                        sensorVersion = sensorVersion.Replace(',', '.');
                        sensorVersion = Regex.Replace(sensorVersion, @"[^0-9.]", "");

                        if (float.TryParse(sensorVersion, NumberStyles.Any, CultureInfo.InvariantCulture, out sensorFWVersion))
                        {
                            if (sensorFWVersion >= 11)
                            {
                                connectedSensor.platform = "P354";
                            }
                            else
                            {
                                connectedSensor.platform = "P358";
                            }
                        }
                    }
                }
            }

            // READ OUTPUT
            foreach (var portion in sensorNameSubstring)
            {
                // Every name part is scanned, so `outputTypeMinimumPos` ends as the index of the
                // last part that contains any output code. `output` ends as the last code matched
                // in that part.
                foreach (var output in outputTypes)
                {
                    //The output types "AV" and "AV4" "AV5" could cause conflicts, to solve it we take always the largest one.
                    if (portion.Contains(output))
                    {
                        // A match in a part after index 3 marks the sensor as double-angle, which
                        // triggers the second range read below.
                        if (outputTypePos > 3)
                        {
                            connectedSensor.doubleAngle = true;
                        }
                        connectedSensor.output = output;
                        outputTypeMinimumPos = outputTypePos;
                    }
                }
                outputTypePos++;
            }

            // READ MAXIMUM RANGE
            string maximumRange = new string(sensorNameSubstring[2].Where(c => char.IsDigit(c) || c == '.' || c == ',').ToArray());
            maximumRange = maximumRange.Replace(',', '.');
            successfulReading &= float.TryParse(maximumRange, NumberStyles.Any, CultureInfo.InvariantCulture, out float maxMeasuringRangeParsed);
            if (!successfulReading)
            {
                return false;
            }

            //Acceleration sensors have print ±4000, reads 4000 -> times 2
            if (connectedSensor.doubleAngle)
            {
                // Reads the digits of part 3 and keeps them if they exceed the range from part 2.
                // A parse failure yields 0, which never wins.
                int.TryParse(new string(sensorNameSubstring[3].Where(c => char.IsDigit(c)).ToArray()), out int doubleAngleRange);
                if (doubleAngleRange > maxMeasuringRangeParsed)
                {
                    maxMeasuringRangeParsed = doubleAngleRange;
                }
            }

            // Acceleration sensors and analog sensors named with 180 have their range doubled, so
            // 180 becomes 360.
            if (connectedSensor.type.ToUpper().Contains("A") ||
                (
                    (connectedSensor.output.ToUpper().Contains("AV") || connectedSensor.output.ToUpper().Contains("AI")) &&
                    maxMeasuringRangeParsed == 180)
                )
            {
                maxMeasuringRangeParsed *= 2;
            }

            // Check which acceleration chip the sensor has.
            //We check it in this way because he sensor may have a BMA280 but the 8000 register could be out of bounds (wrong register)
            CheckAccelerationChip();

            // For acceleration sensors the chip check then overrides that value: 8 for chips whose
            // name contains "BMA", otherwise 16.
            if (connectedSensor.type.ToUpper().Contains("A"))
            {
                if (connectedSensor.accelerationChip.Contains("BMA"))
                {
                    maxMeasuringRangeParsed = 8;
                }
                else
                {
                    maxMeasuringRangeParsed = 16;
                }
            }

            connectedSensor.maxMeasuringRange = maxMeasuringRangeParsed;

            // The supply voltage is taken from two parts after the output part when it exists. For
            // example, with four parts and the output at index 3, 4 < 6, so the default text is
            // used.
            if (sensorNameSubstring.Length < outputTypeMinimumPos + 3)
            {
                connectedSensor.supplyVoltage = "10 - 30 Vdc";
            }
            else
            {
                connectedSensor.supplyVoltage = sensorNameSubstring[outputTypeMinimumPos + 2];
            }

            // SetComposition sets Comp only when family, type and output match. Otherwise Comp is
            // null.
            SetComposition();

            // No matching composition means the sensor cannot be configured here, so
            // identification fails before any register-range read.
            if (Comp?.registerList == null)
            {
                return false;
            }

            int tries_counter = 0;
            
            // `tries_counter` reaches 3 only when all three reads failed. It stays below 3 after
            // any success, which is what the check below relies on.
            while (tries_counter < 3)
            {
                if (ReadRealMeasuringRange())
                {
                    break;
                }
                tries_counter++;
            }

            successfulReading &= tries_counter < 3;

            if (!successfulReading)
            {
                return false;
            }

            //Adjusted sensor name for sensors that are configurable
            string adjustedSensorName = "";
            // A non-numeric range, such as raw register text, parses to 0.
            float.TryParse(connectedSensor.measuringRange, out float realMeasuringRange);
            // Mounting letters are lowercased in the displayed name.
            sensorNameSubstring[1] = sensorNameSubstring[1].Replace('H', 'h');
            sensorNameSubstring[1] = sensorNameSubstring[1].Replace('V', 'v');
            adjustedSensorName += sensorNameSubstring[0] + "-" + sensorNameSubstring[1];

            if (connectedSensor.type.ToUpper().Contains("D") || connectedSensor.type.ToUpper().Contains("I"))
            {
                // If the range is a float, but not an integer present the values with decimals
                if (realMeasuringRange % 1 != 0 || connectedSensor.type.ToUpper().Contains("A"))
                {
                    adjustedSensorName += "-" + realMeasuringRange.ToString("0.0");
                }
                else
                {
                    adjustedSensorName += "-" + realMeasuringRange.ToString("000");
                }
            }
            else
            {
                // Acceleration sensors append the stored range text unchanged, for example "4.0".
                adjustedSensorName += "-" + connectedSensor.measuringRange;
            }
            // If the part just before the output part ends with a non-digit, that last character
            // is appended after the range. This keeps a letter suffix attached to the range.
            if (!Char.IsNumber((sensorNameSubstring[outputTypeMinimumPos - 1])[(sensorNameSubstring[outputTypeMinimumPos - 1]).Length - 1]))
            {
                adjustedSensorName += (sensorNameSubstring[outputTypeMinimumPos - 1])[(sensorNameSubstring[outputTypeMinimumPos - 1]).Length - 1].ToString();
            }
            // The output part and every part after it are appended unchanged.
            for (int j = outputTypeMinimumPos; j < sensorNameSubstring.Length; j++)
            {
                adjustedSensorName += "-" + sensorNameSubstring[j];
            }
            connectedSensor.adjustedSensorName = adjustedSensorName;
            // Sample time for signal processing. P354 = 15ms, P358 = 40 ms 

            if (connectedSensor.platform != "unknown")
            {
                if (connectedSensor.platform == "P358")
                {
                    connectedSensor.sampleTime = 0.040f;
                }
                else
                {
                    connectedSensor.sampleTime = 0.015f;
                }
            }
            else if (connectedSensor.type.Contains("I") || connectedSensor.type.Contains("D"))
            {
                if (connectedSensor.accelerationChip == "ADXL350")
                {
                    connectedSensor.sampleTime = 0.040f;
                }
                else
                {
                    connectedSensor.sampleTime = 0.015f;
                }
            }
            else
            {
                connectedSensor.sampleTime = 0.015f;
            }

            return successfulReading;
        }

        /// <summary>
        /// Maps a function-axes register value to text after trimming. Integers 0 to 8 have names,
        /// and other integers give "Unknown". Non-numeric input is returned trimmed but otherwise
        /// unchanged, for example " abc " gives "abc".
        /// </summary>
        public static string FunctionAxes(string s)
        {
            s = s.Trim();
            string result = s;

            if (Int32.TryParse(s, out int i))
            {
                switch (i)
                {
                    case 0:
                        result = "XY vertical";
                        break;
                    case 1:
                        result = "XZ horizontal";
                        break;
                    case 2:
                        result = "YZ horizontal";
                        break;
                    case 3:
                        result = "X inclination";
                        break;
                    case 4:
                        result = "Y inclination";
                        break;
                    case 5:
                        result = "Z inclination";
                        break;
                    case 6:
                        result = "X acceleration";
                        break;
                    case 7:
                        result = "Y acceleration";
                        break;
                    case 8:
                        result = "Z acceleration";
                        break;
                    default:
                        result = "Unknown";
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Any family containing "QG40N" qualifies, which includes QG40NE. Analog outputs select
        /// the DAC or acceleration composition, and switching outputs select a tilt one. Other
        /// outputs, such as CAN, leave Comp null.
        /// </summary>
        public static void SetComposition()
        {
            Comp = null;
            if (connectedSensor.family.Contains("QG40N") ||
                connectedSensor.family.Contains("QG40NE"))
            {
                // Type is compared exactly here, while other methods use `Contains`. Because the
                // switching-output check comes second, it wins if an output string were to match
                // both checks.
                if (connectedSensor.type == "I" ||
                    connectedSensor.type == "D")
                {
                    if (connectedSensor.output.Contains("AV") ||
                        connectedSensor.output.Contains("AI"))
                    {
                        Comp = compQG40NDAC;
                    }

                    if (connectedSensor.output.Contains("ASP") ||
                        connectedSensor.output.Contains("ASN"))
                    {
                        Comp = compQG40NDualInclino;
                    }
                }
                else if (connectedSensor.type == "A")
                {
                    if (connectedSensor.output.Contains("AV") ||
                        connectedSensor.output.Contains("AI"))
                    {
                        Comp = compQG40NAcc;
                    }

                    if (connectedSensor.output.Contains("ASP") ||
                        connectedSensor.output.Contains("ASN"))
                    {
                        Comp = compQG40NAccTilt;
                    }
                }
            }

            // `SetFiles` runs only when a composition with a register list was found, because it
            // dereferences `Comp`.
            if (Comp?.registerList != null)
            {
                SetFiles();
            }
        }

        /// <summary>
        /// Accepts a comma or a dot as the decimal separator and rounds to a whole number, so
        /// "12,6" gives "13". Unparsable input gives an empty string.
        /// </summary>
        public static string FormatNoDecimal(string s)
        {
            string result = "";
            s = s.Replace(',', '.');

            if (float.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out float floatNr))
            {
                result = floatNr.ToString("F0");
            }

            return result;
        }

        /// <summary>
        /// The parameter is not read in this method or the other `Display*` methods; the text
        /// depends only on `connectedSensor`. Unrecognised mounting values show "not specified".
        /// </summary>
        public static string DisplayMounting(string dummy)
        {
            string result = "not specified";
            if (connectedSensor != null)
            {
                switch (connectedSensor.mounting)
                {
                    case "h":
                        result = "Horizontal";
                        break;
                    case "v":
                        result = "Vertical";
                        break;
                    case "hv":
                        result = "Horizontal or vertical";
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Single letters map to themselves, and any other stored value, such as "XY" or "unknown",
        /// is shown as is.
        /// </summary>
        public static string DisplaySensitiveAxes(string dummy)
        {
            string result = "inclino X or X&&Y";
            if (connectedSensor != null)
            {
                switch (connectedSensor.sensitiveAxes)
                {
                    case "X":
                        result = "X";
                        break;
                    case "Y":
                        result = "Y";
                        break;
                    case "Z":
                        result = "Z";
                        break;
                    case "O":
                        result = "Omnidirectional";
                        break;
                    default:
                        result = connectedSensor.sensitiveAxes;
                        break;
                }
            }
            return result;
        }

        public static string DisplaySupplyVoltage(string dummy)
        {
            if (connectedSensor == null)
            {
                return "unknown";
            }
            return connectedSensor.supplyVoltage;
        }

        /// <summary>
        /// For inclination sensors a range of exactly 360 is shown without a sign, for example
        /// "360°", while 45 becomes "±45°". A non-integer value such as "22.5" fails the integer
        /// parse and is shown with a sign. Acceleration ranges get "g", for example "±4.0g".
        /// </summary>
        public static string DisplayMeasuringRange(string dummy)
        {
            string result = "";
            if (connectedSensor != null)
            {
                result = connectedSensor.measuringRange;

                if (connectedSensor.type == "I" || connectedSensor.type == "D")
                {
                    int.TryParse(result, out int measuringRangeInt);
                    if (measuringRangeInt != 360)
                    {
                        result = "±" + result + "°";
                    }
                    else
                    {
                        result += "°";
                    }
                }
                else if (connectedSensor.type == "A")
                {
                    result = "±" + result + "g";
                }
            }
            return result;
        }

        public static string DisplayAdjustedSensorName(string dummy)
        {
            if (connectedSensor == null)
            {
                return "unknown";
            }
            return connectedSensor.adjustedSensorName;
        }

        /// <summary>
        /// Translates the stored output code into readable text. Codes outside the list show
        /// "unknown".
        /// </summary>
        public static string DisplayOutput(string dummy)
        {
            string result = "unknown";
            if (connectedSensor != null)
            {
                switch (connectedSensor.output)
                {
                    case "AV":
                        result = "Analog voltage 0.5 - 4.5 V";
                        break;
                    case "AV2":
                        result = "Analog voltage 1 - 9V";
                        break;
                    case "AV3":
                        result = "Analog voltage 0 - 10 V";
                        break;
                    case "AV4":
                        result = "Analog voltage 0 - 5 V";
                        break;
                    case "AV5":
                        result = "Analog voltage 0 - 3.3 V";
                        break;
                    case "AI":
                        result = "Analog current 4-20 mA";
                        break;
                    case "ASN":
                        result = "Switching output NPN";
                        break;
                    case "ASP":
                        result = "Switching output PNP";
                        break;
                    case "ASC":
                        result = "Switching output contact";
                        break;
                    case "SPI":
                        result = "Serial peripheral interface";
                        break;
                    case "CAN":
                        result = "CANopen interface";
                        break;
                    case "CANJ":
                        result = "CAN J1939 interface";
                        break;
                    case "CANS":
                        result = "CANopen Safety interface";
                        break;
                    case "PWM":
                        result = "Pulse width modulation";
                        break;
                    case "232":
                        result = "RS232";
                        break;
                    case "IO":
                        result = "IO-link interface";
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// The stored type must equal "I", "D" or "A" exactly, including "Unknown" from `ReadType`.
        /// Any other value shows "unknown".
        /// </summary>
        public static string DisplayType(string dummy)
        {
            string result = "unknown";
            if (connectedSensor != null)
            {
                switch (connectedSensor.type)
                {
                    case "I":
                        result = "Single axis inclination";
                        break;
                    case "D":
                        result = "Dual axes inclination";
                        break;
                    case "A":
                        result = "Acceleration";
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Calls `EnterForm` on both windows of the current composition. `Comp` must be non-null
        /// with both windows assigned.
        /// </summary>
        public static void SetFiles()
        {
            Comp.summaryInterfaceFile.EnterForm();
            Comp.configureInterfaceFile.EnterForm();
        }

        /// <summary>
        /// Only the sensor record is replaced. `Comp` and the shared windows and compositions keep
        /// their current values until the next identification.
        /// </summary>
        public static void ResetSensor()
        {
            connectedSensor = new Sensor();
        }
    }
}
