/*
 * Identifies the attached sensor from the name string read from its name register, fills the
 * shared connectedSensor record and selects the matching Composition of register list, summary
 * window and configure window. IdentifySensor drives the flow: it splits the name on '-', passes
 * the second part to ReadType, ReadMounting and ReadSensitiveAxes, and derives platform, output,
 * maximum range and supply voltage. It then calls CheckAccelerationChip, SetComposition and
 * ReadRealMeasuringRange, and ends by building an adjusted name and a sample time. SetComposition
 * must run before ReadRealMeasuringRange, because the latter reads registers through Comp. The
 * Display methods turn the stored sensor fields into text for the user interface, and ResetSensor
 * starts a fresh record.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// All state is static, so the whole program holds one sensor record and one selected
    /// composition at a time.
    /// </summary>
    public static class ReferenceHeader
    {
        /// <summary>
        /// IdentifySensor searches each name part for these codes and keeps the last code a part
        /// contains, so the list order matters: a longer code listed after its prefix wins. For
        /// example, a part "CANS" contains both "CAN" and "CANS" and ends as "CANS".
        /// </summary>
        public static List<string> outputTypes = new List<string> { "AV", "AV2", "AV3", "AV4", "AV5", "AI", "ASN", "ASP", "ASC", "SPI", "CAN", "CANJ", "CANS", "PWM", "232", "IO" };
        /// <summary>
        /// ReadType checks these in list order and keeps the last letter it finds.
        /// </summary>
        public static List<string> sensorTypes = new List<string> { "I", "D", "A" }; // I = Inclino, D = dual inclino, A = acceleration
        /// <summary>
        /// IdentifySensor matches these exactly against whole name parts with List.Contains, unlike
        /// the substring search on outputTypes. A match sets the platform to P355 when the firmware
        /// text names no platform.
        /// </summary>
        public static List<string> AnalogOutputTypes = new List<string> { "AV", "AV2", "AV3", "AV4", "AV5", "AI" };
        /// <summary>
        /// An exact match of a whole name part against these makes IdentifySensor derive the
        /// platform from the numeric firmware version.
        /// </summary>
        public static List<string> TiltOutputTypes = new List<string> { "ASN", "ASP" };

        public static List<TextControl> TextControls = new List<TextControl>();

        /// <summary>
        /// SetComposition chooses this value, and it stays null until a family, type and output
        /// match. ReadRealMeasuringRange and SetFiles dereference it, so both rely on an earlier
        /// successful SetComposition.
        /// </summary>
        public static Composition Comp;
        /// <summary>
        /// IdentifySensor and its helpers fill this record, and every Display method reads it;
        /// ResetSensor replaces it with a new instance.
        /// </summary>
        public static Sensor connectedSensor;

        /// <summary>
        /// The static constructor builds these compositions. SetComposition assigns one of them to
        /// Comp by reference, so Comp shares the same window and register-list objects.
        /// </summary>
        public static Composition compQG40NDualInclino = null;
        public static Composition compQG40NDAC = null;
        public static Composition compQG40NAcc = null;
        public static Composition compQG40NAccTilt = null;
        public static Composition compQG40NDualInclinoSIL = null;

        /// <summary>
        /// These register lists and windows are created once at type initialization. The tilt list
        /// and its two windows serve two compositions.
        /// </summary>
        public static QG40NDUALInclinoREGLIST QG40NTilt_LIST = new QG40NDUALInclinoREGLIST();
        public static QG40NDACREGLIST QG40NDAC_LIST = new QG40NDACREGLIST();
        public static QG40NAccelerationREGLIST QG40NAcceleration_LIST = new QG40NAccelerationREGLIST();
        public static QG40NTiltAccelerationREGLIST QG40NTiltAcceleration_LIST = new QG40NTiltAccelerationREGLIST();

        public static TiltEditWindow TEW = new TiltEditWindow();
        public static TiltSummaryWindow TSW = new TiltSummaryWindow();

        public static DACSummaryWindow DACSW = new DACSummaryWindow();
        public static DACEditWindow DACEW = new DACEditWindow();

        public static TiltAccelerationEditWindow TAEW = new TiltAccelerationEditWindow();
        public static TiltAccelerationSummaryWindow TASW = new TiltAccelerationSummaryWindow();

        public static AccelerationSummaryWindow ASW = new AccelerationSummaryWindow();
        public static AccelerationEditWindow AEW = new AccelerationEditWindow();

        /// <summary>
        /// This runs after the static field initializers, so the register lists and windows it
        /// wires in already exist. Each composition pairs one register list with a summary window
        /// and a configure window. The last one reuses the tilt list and windows and differs only
        /// in sensorADCType 1 instead of 0.
        /// </summary>
        static ReferenceHeader()
        {
            connectedSensor = new Sensor();

            compQG40NDualInclino = new Composition()
            {
                registerList = QG40NTilt_LIST,
                summaryInterfaceFile = TSW,
                configureInterfaceFile = TEW,
                sensorADCType = 0
            };

            compQG40NDAC = new Composition()
            {
                registerList = QG40NDAC_LIST,
                summaryInterfaceFile = DACSW,
                configureInterfaceFile = DACEW,
                sensorADCType = 0
            };

            compQG40NAcc = new Composition()
            {
                registerList = QG40NAcceleration_LIST,
                summaryInterfaceFile = ASW,
                configureInterfaceFile = AEW,
                sensorADCType = 0
            };

            compQG40NAccTilt = new Composition()
            {
                registerList = QG40NTiltAcceleration_LIST,
                summaryInterfaceFile = TASW,
                configureInterfaceFile = TAEW,
                sensorADCType = 0
            };

            compQG40NDualInclinoSIL = new Composition()
            {
                registerList = QG40NTilt_LIST,
                summaryInterfaceFile = TSW,
                configureInterfaceFile = TEW,
                sensorADCType = 1
            };

        }

        /// <summary>
        /// Reads the real measuring range from the sensor registers through Comp and stores it as
        /// text in connectedSensor.measuringRange. It needs connectedSensor.type,
        /// connectedSensor.output and Comp set first. It returns false only when a float parse
        /// fails in the inclinometer branches; a failed parse leaves that value at 0, and a range
        /// is still written. Type and output combinations that match no branch store an empty
        /// string. IdentifySensor calls it up to three times until it returns true.
        /// </summary>
        public static bool ReadRealMeasuringRange()
        {
            bool result = true;
            string strMeasuringRange = "";
            string strAlarmSetPointSW1 = "";
            string strAlarmSetPointSW2 = "";
            string strDACValueMinA = "";
            string strDACValueMinB = "";
            string strDACValueMaxA = "";
            string strDACValueMaxB = "";
            // Type is upper-cased before the Contains checks, and the inclinometer branch is tried
            // before the acceleration branch.
            if (connectedSensor.type.ToUpper().Contains("I") || connectedSensor.type.ToUpper().Contains("D")) // Sensor is either an inclinometer or dual-inclino
            {
                // For switch outputs the range is the larger of the two alarm set points, e.g. set
                // points 30 and 45 give "45". These parses use the current culture, unlike the
                // invariant parses used elsewhere.
                if (connectedSensor.output.ToUpper().Contains("ASN") || connectedSensor.output.ToUpper().Contains("ASP")) // Sensor is switch type
                {
                    strAlarmSetPointSW1 = MainForm.ReadRegister(Comp.registerList.alarmSetPointSW1);
                    strAlarmSetPointSW2 = MainForm.ReadRegister(Comp.registerList.alarmSetPointSW2);
                    result &= float.TryParse(strAlarmSetPointSW1, out float fltAlarmSetPointSW1);
                    result &= float.TryParse(strAlarmSetPointSW2, out float fltAlarmSetPointSW2);
                    if (fltAlarmSetPointSW1 > fltAlarmSetPointSW2)
                    {
                        strMeasuringRange = fltAlarmSetPointSW1.ToString();
                    }
                    else
                    {
                        strMeasuringRange = fltAlarmSetPointSW2.ToString();
                    }
                }
                else if (connectedSensor.output.ToUpper().Contains("AV") || connectedSensor.output.ToUpper().Contains("AI")) // Sensor is an analog type
                {
                    // The B values stay 0 unless the sensor is dual, so for a single inclinometer
                    // measureB is 0 and channel A decides.
                    float fltDACValueMinB = 0;
                    float fltDACValueMaxB = 0;
                    strDACValueMinA = MainForm.ReadRegister(Comp.registerList.DACValueMinA);
                    strDACValueMaxA = MainForm.ReadRegister(Comp.registerList.DACValueMaxA);
                    result &= float.TryParse(strDACValueMinA, out float fltDACValueMinA);
                    result &= float.TryParse(strDACValueMaxA, out float fltDACValueMaxA);
                    if (connectedSensor.type.ToUpper().Contains("D")) // Sensor is a dual-inclino
                    {
                        strDACValueMinB = MainForm.ReadRegister(Comp.registerList.DACValueMinB);
                        strDACValueMaxB = MainForm.ReadRegister(Comp.registerList.DACValueMaxB);
                        result &= float.TryParse(strDACValueMinB, out fltDACValueMinB);
                        result &= float.TryParse(strDACValueMaxB, out fltDACValueMaxB);
                    }
                    // Each channel's value is half the sum of its absolute limits: -45..45 gives
                    // 45, and -30..60 also gives 45. The wider of the two channels is kept.
                    float measureA = (Math.Abs(fltDACValueMinA) + Math.Abs(fltDACValueMaxA)) / 2;
                    float measureB = (Math.Abs(fltDACValueMinB) + Math.Abs(fltDACValueMaxB)) / 2;
                    float measure = Math.Max(measureA, measureB);
                    strMeasuringRange = measure.ToString();
                }
            }
            else if (connectedSensor.type.ToUpper().Contains("A")) // Sensor is an acceleration sensor
            {
                if (connectedSensor.output.ToUpper().Contains("AV") || connectedSensor.output.ToUpper().Contains("AI")) // Sensor is an analog type
                {
                    // The analog acceleration range text has ',' turned into '.' and is parsed
                    // invariantly, so "8,0" and "8" both become "8.0". Text that cannot be parsed
                    // is stored as read.
                    strAlarmSetPointSW1 = MainForm.ReadRegister(Comp.registerList.accelerationRange);
                    strAlarmSetPointSW1 = strAlarmSetPointSW1.Replace(',', '.');
                    bool success = float.TryParse(strAlarmSetPointSW1, NumberStyles.Any, CultureInfo.InvariantCulture, out float accelerationRange);
                    if (success)
                    {
                        strMeasuringRange = accelerationRange.ToString("0.0");
                    }
                    else
                    {
                        strMeasuringRange = strAlarmSetPointSW1;
                    }
                }
                else
                {
                    if (connectedSensor.output.ToUpper().Contains("ASN") || connectedSensor.output.ToUpper().Contains("ASP")) // Sensor is switch type
                    {
                        // A switch acceleration output shows half the maximum range set by
                        // IdentifySensor, e.g. 8 gives 4.0.
                        strMeasuringRange = (connectedSensor.maxMeasuringRange / 2).ToString("0.0");
                    }
                }
            }
            // This is written even when a parse failed, so a retry overwrites it.
            connectedSensor.measuringRange = strMeasuringRange;
            return result;
        }

        /// <summary>
        /// Sets connectedSensor.type to the last letter of sensorTypes found in the text, matched
        /// case-sensitively. For example, "DH" gives "D", and text holding both "D" and "A" gives
        /// "A". With no letter found the type is "Unknown". It always returns true.
        /// </summary>
        public static bool ReadType(string typeParameter)
        {
            string type = "Unknown";
            foreach (string sensor_type in sensorTypes)
            {
                if (typeParameter.Contains(sensor_type))
                {
                    type = sensor_type;
                }
            }
            connectedSensor.type = type;
            return true;
        }

        /// <summary>
        /// Builds the axes string from the letters X, Y, Z and O, found case-insensitively and
        /// always appended in that order whatever the input order. For example, "dyx" gives "XY",
        /// "IO" gives "(Omnidirectional)", and text with none of these letters gives "unknown". Any
        /// of these letters anywhere in the part counts.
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
                sensitiveAxes += "(Omnidirectional)";
            }
            if (sensitiveAxes == "")
            {
                sensitiveAxes = "unknown";
            }
            connectedSensor.sensitiveAxes = sensitiveAxes;
        }

        /// <summary>
        /// Maps the letters H and V, found case-insensitively anywhere in the text, to "h", "v" or
        /// "hv". With neither letter, "not specified" is stored, which is also the value
        /// DisplayMounting falls back to. The initial "Unknown" is always overwritten.
        /// </summary>
        public static void ReadMounting(string typeParameter)
        {
            string mounting = "Unknown";
            bool containsHorizontal = typeParameter.ToUpper().Contains('H');
            bool containsVertical = typeParameter.ToUpper().Contains('V');
            if (containsHorizontal && containsVertical)
            {
                mounting = "hv";
            }
            else if (containsHorizontal)
            {
                mounting = "h";
            }
            else if (containsVertical)
            {
                mounting = "v";
            }
            else
            {
                mounting = "not specified";
            }

            connectedSensor.mounting = mounting;
        }

        /// <summary>
        /// Logs the firmware version and sets connectedSensor.accelerationChip from the reply of
        /// REG(8000). With a known platform, replies "1" to "3" map to chip names, and any other
        /// reply leaves the field unchanged. With the platform "unknown" and non-empty firmware
        /// text, the field is first set to "unknown", codes 1 and 2 map to names, and any other
        /// integer gives "wrong". Code 2 names a different chip in this branch than in the first.
        /// With empty firmware text and an unknown platform, nothing is read.
        /// </summary>
        public static void CheckAccelerationChip()
        {
            var logger = NLog.LogManager.GetCurrentClassLogger();
            string Firmware = MainForm.GetSensorVersion();
            logger.Info("Sensor firmware version " + Firmware);
            if (connectedSensor.platform != "unknown")
            {
                string AccChip = MainForm.ReadRegister(new REG(8000));
                // The reply is compared as raw text, so any reply other than exactly "1", "2" or
                // "3" falls to default.
                switch (AccChip)
                {
                    case "1":
                        connectedSensor.accelerationChip = "BMA180";
                        break;
                    case "2":
                        connectedSensor.accelerationChip = "BMA280";
                        break;
                    case "3":
                        connectedSensor.accelerationChip = "BMA456";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (Firmware != "" && connectedSensor.platform == "unknown")
                {
                    Firmware = Firmware.Replace(',', '.');
                    Firmware = Regex.Replace(Firmware, "[^0-9.]", "");
                    string AccChip = MainForm.ReadRegister(new REG(8000));
                    connectedSensor.accelerationChip = "unknown";
                    // A reply that is empty or not an integer keeps "unknown".
                    if (AccChip != "" && int.TryParse(AccChip, out int type))
                    {
                        switch (type)
                        {
                            case 1:
                                connectedSensor.accelerationChip = "BMA180";
                                break;
                            case 2:
                                connectedSensor.accelerationChip = "ADXL350";
                                break;
                            default:
                                connectedSensor.accelerationChip = "wrong";
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the name register and derives the connectedSensor fields from it, plus a few
        /// further register reads. It returns false when the name has fewer than four '-' parts,
        /// the third part holds no parsable number, no composition matches, or all three
        /// measuring-range reads fail; otherwise it returns true. The order of steps matters:
        /// output must be known before SetComposition, and SetComposition must run before
        /// ReadRealMeasuringRange.
        /// </summary>
        public static bool IdentifySensor()
        {
            var logger = NLog.LogManager.GetCurrentClassLogger();
            string sensorName = MainForm.ReadRegister(iRegisterList.sensorName);
            int outputIndex = 0;
            int outputIndexFilter = 0;
            string[] substrings = sensorName.Split('-');
            bool result = true; // used to control flow

            // Part 0 gives the family, part 1 the type, mounting and axes letters, part 2 the
            // range angle and part 3 a possible second angle. The output code is searched for
            // across all parts.
            if (substrings.Length >= 4) // Name has 4 substrings
            {
                connectedSensor.family = substrings[0];

                result &= ReadType(substrings[1]);
                if (!result)
                {
                    return false;
                }

                ReadMounting(substrings[1]);

                ReadSensitiveAxes(substrings[1]);


                // The firmware text decides the platform when it contains one of three markers.
                // Otherwise the output parts decide it, and with neither the platform keeps its
                // earlier value.
                string firmware = MainForm.GetSensorVersion();
                if (firmware.Contains("FW354"))
                {
                    connectedSensor.platform = "P354";
                }
                else if (firmware.Contains("FW355"))
                {
                    connectedSensor.platform = "P355";
                }
                else if (firmware.Contains("FW358"))
                {
                    connectedSensor.platform = "P358";
                }
                else
                {
                    // Every part is checked, so a later part can override an earlier one. For a
                    // tilt output the firmware text is reduced to digits and '.', e.g. "V 12,1"
                    // becomes "12.1", and a value of 11 or above gives P354. An unparsable version
                    // leaves the platform unchanged.
                    foreach (string substring in substrings)
                    {
                        if (AnalogOutputTypes.Contains(substring))
                        {
                            connectedSensor.platform = "P355";
                        }
                        if (TiltOutputTypes.Contains(substring))
                        {
                            float fltFirmware = 0;
                            firmware = firmware.Replace(',', '.');
                            firmware = Regex.Replace(firmware, "[^0-9.]", "");
                            if (float.TryParse(firmware, NumberStyles.Any, CultureInfo.InvariantCulture, out fltFirmware))
                            {
                                if (fltFirmware >= 11)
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



                // ---------------------- 2nd part of sensor name ----------------------------

                foreach (string substring in substrings)
                {
                    // Records the last output code found and the index of its part in
                    // outputIndexFilter. A match in the fifth part or later sets doubleAngle,
                    // which this loop never clears. For example, parts [family, type, "045",
                    // "AV2", voltage] give output "AV2", outputIndexFilter 3 and doubleAngle
                    // false, provided the voltage part contains no code.
                    foreach (string output in outputTypes)
                    {
                        if (substring.Contains(output))
                        {
                            if (outputIndex > 3)
                                connectedSensor.doubleAngle = true;
                            connectedSensor.output = output;
                            outputIndexFilter = outputIndex;
                        }
                    }
                    outputIndex++;
                }
                // Keeps only digits, '.' and ',' of the third name part, then turns ',' into '.'
                // before an invariant parse, so "22,5" and "22.5" both give 22.5.
                string strAngle = (new string(substrings[2].Where(c => char.IsDigit(c) || c == '.' || c == ',').ToArray()));
                strAngle = strAngle.Replace(',', '.');
                // Identification fails when no digits are left, e.g. when the third part holds
                // only letters.
                result &= float.TryParse(strAngle, NumberStyles.Any, CultureInfo.InvariantCulture, out float angle);
                if (!result)
                {
                    return false;
                }

                // With an output code in a later part, the fourth part's digits give a second
                // angle and the larger angle is kept, e.g. 45 and 090 give 90. A failed parse
                // gives 0, which cannot exceed a non-negative angle.
                if (connectedSensor.doubleAngle)
                {
                    int.TryParse((new string(substrings[3].Where(c => char.IsDigit(c)).ToArray())), out int angleDouble);
                    if (angleDouble > angle)
                        angle = angleDouble;
                }

                // The analog doubling applies only to an exact 180, which becomes 360. For
                // acceleration types the doubled value is replaced below, where the chip decides
                // the maximum.
                if (connectedSensor.type.ToUpper().Contains("A") || 
                    ((connectedSensor.output.ToUpper().Contains("AV") || connectedSensor.output.ToUpper().Contains("AI")) && angle == 180))
                {
                    angle *= 2; // AVx and AIx 360° inclinos have a range of + or -180, but acceleration +- 2/4/8/16 g needs double
                }

                // This runs after the platform is set, because its branches depend on it, and
                // before the acceleration range below, which reads its result.
                CheckAccelerationChip();

                // The acceleration range comes from the chip name alone: a name containing "BMA"
                // gives 8, and any other, including "unknown" or "wrong", gives 16.
                if (connectedSensor.type.ToUpper().Contains("A"))
                {
                    if (connectedSensor.accelerationChip.Contains("BMA"))
                    {
                        angle = 8.0f;
                    }
                    else
                    {
                        angle = 16.0f;
                    }
                }
                connectedSensor.maxMeasuringRange = angle;

                // The supply voltage is the part two places after the output part. For example, an
                // output at index 3 needs at least six parts so that index 5 can be read; with
                // fewer parts a fixed default text is stored.
                if (substrings.Length < outputIndexFilter + 3)
                {
                    connectedSensor.supplyVoltage = "10 - 30 Vdc";
                }
                else
                {
                    connectedSensor.supplyVoltage = substrings[outputIndexFilter + 2];
                }

                // Uses the family, type and output set above, and leaves Comp null when they match
                // no composition.
                SetComposition();

                if (Comp?.registerList == null)
                {
                    return false; // This means that the output has not been found
                }

                // Makes up to three reads of the measuring range. i stays below 3 only when a read
                // succeeded, so i reaching 3 means all three failed.
                int i;
                for (i = 0; i < 3; i++)
                {
                    if (ReadRealMeasuringRange())
                    {
                        break;
                    }
                }

                result &= i < 3;
                if (!result)
                {
                    return false;
                }

                //----------------------------------- Adjust filled in name

                string nameIn3;

                // Parses the range text just written, using the current culture; unparsable text
                // gives 0.
                float.TryParse(connectedSensor.measuringRange, out float fltMeasuringRange);
                bool containsDAI = false;

                // The mounting letters are lowercased only for the adjusted name; ReadMounting
                // already ran on the original part.
                substrings[1] = substrings[1].Replace('H', 'h');
                substrings[1] = substrings[1].Replace('V', 'v');

                containsDAI = (connectedSensor.type.ToUpper().Contains("D") || connectedSensor.type.ToUpper().Contains("I"));
                // For example, parts [F, DHXY, 045, AV, 24V] with a range of 45 give
                // "F-DhXY-045-AV-24V".
                nameIn3 = substrings[0] + '-' + substrings[1];

                // Inclinometer ranges are zero-padded or shown with one decimal: 45 gives "045", 5
                // gives "005" and 22.5 gives "22.5". Other types append the stored text as it is,
                // e.g. "8.0".
                if (containsDAI)
                {
                    if (fltMeasuringRange % 1 != 0 || connectedSensor.type.ToUpper().Contains("A")) // Either it contains a decimal or is an acceleration type
                    {
                        nameIn3 = nameIn3 + '-' + fltMeasuringRange.ToString("0.0");
                    }
                    else
                    {
                        nameIn3 = nameIn3 + '-' + fltMeasuringRange.ToString("000");
                    }
                }
                else
                {
                    nameIn3 = nameIn3 + '-' + connectedSensor.measuringRange;
                }

                if (!Char.IsNumber(substrings[(outputIndexFilter - 1)][(substrings[outputIndexFilter - 1].Length - 1)])) // Checks if the last character of the substring is not a number, the code "adds" the removed char back
                {
                    // For example, if the part before the output is "045X", 'X' is appended after
                    // the rewritten range.
                    nameIn3 += (substrings[(outputIndexFilter - 1)][(substrings[outputIndexFilter - 1].Length - 1)]).ToString();
                }
                // Appends the output part and every part after it unchanged, so from the output
                // part on the adjusted name matches the read name.
                for (int k = outputIndexFilter; k < substrings.Length; k++)
                {
                    nameIn3 = nameIn3 + '-' + substrings[k];
                }
                connectedSensor.adjustedSensorName = nameIn3;

                // Tilt and dual inclino type of sensors the sample time depends on the acceleration-meter used
                if (connectedSensor.platform != "unknown")
                {
                    // A known platform decides on its own: P358 gives 0.04 and any other known
                    // platform gives 0.015. With an unknown platform, inclinometer types use 0.04
                    // only for the chip name that code 2 sets in CheckAccelerationChip's
                    // unknown-platform branch, and acceleration types always use 0.015.
                    if (connectedSensor.platform == "P358")
                    {
                        connectedSensor.sampleTime = 0.04f;
                    }
                    else
                    {
                        connectedSensor.sampleTime = 0.015f;
                    }
                }
                else
                {
                    if (connectedSensor.type.Contains("I") || connectedSensor.type.Contains("D"))
                    {
                        if (connectedSensor.accelerationChip == "ADXL350")
                        {
                            connectedSensor.sampleTime = 0.04f;
                        }
                        else
                        {
                            connectedSensor.sampleTime = 0.015f;
                        }
                    }
                    else // Acceleration type sensor
                    {
                        connectedSensor.sampleTime = 0.015f;
                    }
                }

            }
            else
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Turns an axis-function code into a label. The trimmed text, parsed as an integer from 0
        /// to 8, maps to a name, e.g. " 4 " gives "Y inclination". Any other integer gives
        /// "Unknown", and non-integer text is returned trimmed, e.g. "abc " gives "abc".
        /// </summary>
        public static string FunctionAxes(string s)
        {
            s = s.Trim();
            string output = s;

            if (int.TryParse(s, out int sInt))
            {
                switch (sInt)
                {
                    case 0:
                        output = "XY vertical";
                        break;
                    case 1:
                        output = "XZ horizontal";
                        break;
                    case 2:
                        output = "YZ horizontal";
                        break;
                    case 3:
                        output = "X inclination";
                        break;
                    case 4:
                        output = "Y inclination";
                        break;
                    case 5:
                        output = "Z inclination";
                        break;
                    case 6:
                        output = "X acceleration";
                        break;
                    case 7:
                        output = "Y acceleration";
                        break;
                    case 8:
                        output = "Z acceleration";
                        break;
                    default:
                        output = "Unknown";
                        break;
                }
            }
            return output;
        }

        /// <summary>
        /// Comp is only set on a match, so for an unmatched family, type or output it is null.
        /// </summary>
        public static void SetComposition()
        {
            // Comp is cleared first, so an earlier sensor's composition does not survive a failed
            // match.
            Comp = null;
            if (connectedSensor.family.Contains("QG40N") || connectedSensor.family.Contains("QG40NE"))
            {
                // Type is compared exactly, so "Unknown" or any other value matches nothing. The
                // output checks use substring matching, so "AV2" to "AV5" select the analog
                // composition. The two output checks are independent, and the second assignment
                // wins when both hold.
                if (connectedSensor.type == "I" || connectedSensor.type == "D")  // I (inclino) or D(Dual inclino)
                {
                    if (connectedSensor.output.Contains("AV") || connectedSensor.output.Contains("AI"))
                    {
                        Comp = compQG40NDAC;
                    }
                    if (connectedSensor.output.Contains("ASP") || connectedSensor.output.Contains("ASN"))
                    {
                        Comp = compQG40NDualInclino;
                    }
                }
                else if (connectedSensor.type == "A") // A = Acceleration meter
                {
                    if (connectedSensor.output.Contains("AV") || connectedSensor.output.Contains("AI"))
                    {
                        Comp = compQG40NAcc;
                    }
                    if (connectedSensor.output.Contains("ASP") || connectedSensor.output.Contains("ASN"))
                    {
                        Comp = compQG40NAccTilt;
                    }
                }
            }
            // The windows are entered only when a composition with a register list was chosen.
            if (!(Comp?.registerList == null))
            {
                SetFiles();
            }
        }

        /// <summary>
        /// Rounds a number written with ',' or '.' as the decimal separator to a whole-number
        /// string, e.g. "12,7" gives "13". Unparsable text, including an empty string, gives an
        /// empty string.
        /// </summary>
        public static string FormatNoDecimal(string s)
        {
            string formattedString = "";
            s = s.Replace(',', '.');
            bool success = float.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out float output);
            if (success)
            {
                formattedString = output.ToString("F0");
            }
            return formattedString;
        }

        /// <summary>
        /// Maps the stored mounting code to text. The parameter is not read, and a null sensor or
        /// any code other than "h", "v" or "hv" gives "not specified".
        /// </summary>
        public static string DisplayMounting(string dummy)
        {
            string output = "not specified";
            if (!(connectedSensor == null))
            {
                switch (connectedSensor.mounting)
                {
                    case "h":
                        output = "Horizontal";
                        break;
                    case "v":
                        output = "Vertical";
                        break;
                    case "hv":
                        output = "Horizontal or vertical";
                        break;
                    default:
                        break;
                }
            }

            return output;
        }

        /// <summary>
        /// Returns the axes text. "X", "Y" and "Z" pass through unchanged, "O" gets a long name,
        /// and any other value, e.g. "XY", is returned as stored. The fixed default text is
        /// returned only when connectedSensor is null.
        /// </summary>
        public static string DisplaySensitiveAxes(string dummy)
        {
            string output = "inclino X or X&&Y";
            if (!(connectedSensor == null))
            {
                switch (connectedSensor.sensitiveAxes)
                {
                    case "X":
                        output = "X";
                        break;
                    case "Y":
                        output = "Y";
                        break;
                    case "Z":
                        output = "Z";
                        break;
                    case "O":
                        output = "Omnidirectional";
                        break;
                    default:
                        output = connectedSensor.sensitiveAxes;
                        break;
                }
            }

            return output;
        }

        /// <summary>
        /// The parameter is not read. "unknown" is returned only for a null sensor; otherwise the
        /// stored voltage text is returned.
        /// </summary>
        public static string DisplaySupplyVoltage(string dummy)
        {
            if (connectedSensor == null)
            {
                return "unknown";

            }
            return connectedSensor.supplyVoltage;
        }

        /// <summary>
        /// Adds units by type. Inclinometer ranges get "±" and "°" except exactly 360, e.g. "45"
        /// gives "±45°" and "360" gives "360°". Text that does not parse as an integer, e.g.
        /// "22.5", counts as 0 and so gets "±". Acceleration ranges get "±" and "g", e.g. "8.0"
        /// gives "±8.0g". Other types return the stored text, and a null sensor gives an empty
        /// string.
        /// </summary>
        public static string DisplayMeasuringRange(string dummy)
        {
            string output = "";
            if (!(connectedSensor == null))
            {
                output = connectedSensor.measuringRange;
                if ((connectedSensor.type == "I") || (connectedSensor.type == "D"))
                {
                    int.TryParse(output, out int measuring_range_int);
                    if (measuring_range_int != 360)
                    {
                        output = "±" + output + "°";
                    }
                    else
                    {
                        output += "°";
                    }
                }
                else if (connectedSensor.type == "A")
                {
                    output = "±" + output + "g";
                }
            }

            return output;
        }

        /// <summary>
        /// Returns the name built at the end of IdentifySensor, or "unknown" for a null sensor; the
        /// parameter is not read.
        /// </summary>
        public static string DisplayAdjustedSensorName(string dummy)
        {
            if (connectedSensor == null)
            {
                return "unknown";
            }
            return connectedSensor.adjustedSensorName;
        }

        /// <summary>
        /// Maps the output code to a description by exact match, so only codes exactly as
        /// IdentifySensor stores them are matched. An unmatched code or a null sensor gives
        /// "unknown".
        /// </summary>
        public static string DisplayOutput(string dummy)
        {
            string output = "unknown";
            if (!(connectedSensor == null))
            {
                switch (connectedSensor.output)
                {
                    case "AV":
                        output = "Analog voltage 0.5 - 4.5 V";
                        break;
                    case "AV2":
                        output = "Analog voltage 1 - 9V";
                        break;
                    case "AV3":
                        output = "Analog voltage 0 - 10 V";
                        break;
                    case "AV4":
                        output = "Analog voltage 0 - 5 V";
                        break;
                    case "AV5":
                        output = "Analog voltage 0 - 3.3 V";
                        break;
                    case "AI":
                        output = "Analog current 4-20 mA";
                        break;
                    case "ASN":
                        output = "Switching output NPN";
                        break;
                    case "ASP":
                        output = "Switching output PNP";
                        break;
                    case "ASC":
                        output = "Switching output contact";
                        break;
                    case "SPI":
                        output = "Serial peripheral interface";
                        break;
                    case "CAN":
                        output = "CANopen interface";
                        break;
                    case "CANJ":
                        output = "CAN J1939 interface";
                        break;
                    case "CANS":
                        output = "CANopen Safety interface";
                        break;
                    case "PWM":
                        output = "Pulse width modulation";
                        break;
                    case "232":
                        output = "RS232";
                        break;
                    case "IO":
                        output = "IO-link interface";
                        break;
                    default:
                        break;
                }
            }

            return output;
        }

        /// <summary>
        /// Describes the type letter set by ReadType; "Unknown" or any other value gives "unknown".
        /// </summary>
        public static string DisplayType(string dummy)
        {
            string output = "unknown";
            if (!(connectedSensor == null))
            {
                switch (connectedSensor.type)
                {
                    case "I":
                        output = "Single axis inclination";
                        break;
                    case "D":
                        output = "Dual axes inclination";
                        break;
                    case "A":
                        output = "Acceleration";
                        break;
                    default:
                        break;
                }
            }

            return output;
        }

        /// <summary>
        /// Calls EnterForm on the summary window, then on the configure window. Comp must be
        /// non-null, which SetComposition checks before calling this.
        /// </summary>
        public static void SetFiles()
        {
            Comp.summaryInterfaceFile.EnterForm();

            Comp.configureInterfaceFile.EnterForm();
        }

        /// <summary>
        /// Replaces the sensor record with a new one; Comp and the prebuilt compositions are left
        /// as they are.
        /// </summary>
        public static void ResetSensor()
        {
            connectedSensor = new Sensor();
        }
    }
}
