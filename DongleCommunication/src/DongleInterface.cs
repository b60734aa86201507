using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using NLog;

namespace DongleCommunication
{
    /// <summary>
    /// Wraps one FT260 UART session. Every exchange goes through SendDongle or
    /// SendAndReceiveDongle, and both serialise on a shared mutex.
    /// </summary>
    public class DongleInterface
    {
        #region Sensor register constants

        /// <summary>
        /// Milliseconds to wait for the mutex before a command is dropped and logged.
        /// </summary>
        private const int MutexTimeOut = 1000;
        private const int SendAndReceiveRetryCount = 5;
        private const int ProbeRegisterRetryCount = 3;
        /// <summary>
        /// Number of consecutive missed "ir" replies tolerated before the sensor is reported
        /// disconnected; see HandleSensorDisconnectedResponse.
        /// </summary>
        private const int NumSensorTimeOutCycles = 2;
        /// <summary>
        /// With -1, a connect counter that starts at 0 already meets the threshold, so a single
        /// good reply counts as connected at once.
        /// </summary>
        private const int NumSensorNewConnectionCounter = -1;

        #endregion

        #region Class member variables

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private FT260Wrapper.FT260 iFT260; // The USB dongle
        
        /// <summary>
        /// Static, so all instances share one lock. A Mutex has thread affinity, so each WaitOne is
        /// released in a finally on the same thread.
        /// </summary>
        private static readonly Mutex mutex = new Mutex();
        
        // Private variables for public properties
        private bool _dongleConnected;
        private bool inFactoryMode = false;
        
        #endregion

        #region Constructor/Destructor

        // Constructor
        public DongleInterface()
        {
            // Field initializers run before the constructor body, so baud is already set here.
            iFT260 = new FT260Wrapper.FT260();
            iFT260.InitUART(baud);
        }

        #endregion

        #region Properties

        public int PauseAfterDongleCheck { get; set; }
        public int SensorDisconnectCounter { get; private set; }
        public int SensorConnectCounter { get; private set; }
        public List<string> ReadErrors { get; private set; } = new List<string>();

        public bool DongleConnected
        {
            get => _dongleConnected;
            private set
            {
                _dongleConnected = value;
                if (value)
                    logger.Trace("dongle connected");
                else
                    logger.Trace("dongle disconnected");
            }
        }
        public bool SensorConnected { get; private set; }

        #endregion
        
        #region Communication constants

        private readonly uint baud = 38400;

        #endregion
        #region Public methods

        /// <summary>
        /// Close the application and perform clean up.
        /// </summary>
        public void Close()
        {
            iFT260.CloseUART();
        }

        /// <summary>
        /// Re-initialize USB dongle communication after a communication error.
        /// Call this before retrying communication commands.
        /// </summary>
        public void ResetDongle()
        {
            // The old session is reset and closed before a fresh wrapper is built at the same baud
            // rate. The old instance is not reused.
            iFT260.ResetUART();
            iFT260.CloseUART();
            iFT260 = new FT260Wrapper.FT260();
            iFT260.InitUART(baud);
        }

        /// <summary>
        /// Check if dongle is connected.
        /// </summary>
        /// <returns>True if USB dongle is connected, false otherwise</returns>
        public bool CheckDongle()
        {
            FT260Wrapper.FT260.FT260_STATUS status;
            bool dongleConnected = true;
            uint numDevices = 10;
            IntPtr handle = new IntPtr();

            status = FT260Wrapper.FT260.FT260_CreateDeviceList(ref numDevices);
            
            // Opening succeeds only if a device with this vendor and product ID is present. The
            // probe handle is closed whether or not the open succeeded.
            status = FT260Wrapper.FT260.FT260_OpenByVidPid(0x403, 0x6030, 0x00000000, ref handle);
            if (status != FT260Wrapper.FT260.FT260_STATUS.FT260_OK)
            {
                dongleConnected = false;
            }

            status = FT260Wrapper.FT260.FT260_Close(handle);

            return dongleConnected;
        }

        /// <summary>
        /// Read in an ADC value from the sensor board via the dongle.
        /// </summary>
        /// <param name="number">The channel of the ADC to read. Available channels for the Magic sensor board:
        /// 1 = LC signal A, 2 = LC signal B, 3 = LA current, 4 = 12 V voltage, 5 = Sensor temperature, 6 = V_BUS, 7 = LA LC voltage</param>
        /// <returns>Bit count from the dongle ADC</returns>
        public int ReadADC(int number)
        {
            int result = 0;

            if (DongleConnected)
            {
                // Send the command
                string command = "ca" + number; // format to ca1 etc (first channel read)
                string answer = "";
                SendAndReceiveDongle(command, out answer);
                // A failed parse leaves 0, so a missing dongle, "NO_ANSWER" and a real zero
                // reading all return 0.
                int.TryParse(answer, out result);
            }

            return result;
        }

        /// <summary>
        /// Retrieve the sensor version number.
        /// </summary>
        /// <returns>Version of the sensor software or emulator (RPI)</returns>
        public string GetSensorVersion()
        {
            return ReadRegister(SensorRegisters.SensorVersion);
        }

        /// <summary>
        /// Read the sensor errors and add to the collection of errors if there are new errors.
        /// Note that the errors are not deleted, so this in effect creates a log over time.
        /// </summary>
        public void UpdateErrors()
        {
            string answer = ReadRegister(SensorRegisters.ErrorStatus);
            if (answer != null)
            {
                // Empty or non-numeric answers are skipped, and 0 means no error. Every nonzero
                // reading is appended, even when it equals the last one, and the list is never
                // trimmed.
                if (int.TryParse(answer, out int bitPattern))
                {
                    if (bitPattern != 0)
                    {
                        ReadErrors.Add(answer);
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the sensor is connected and power is on.
        /// </summary>
        public bool CheckSensor()
        {
            // Send message
            string answer = "";
            SendAndReceiveDongle("ir", out answer);

            // Only a reply containing "r > ?" counts as a hit. "NO_ANSWER" or any other text
            // counts as a miss.
            if (answer.Contains("r > ?"))
            {
                return HandleSensorConnectedResponse();
            }
            else
            {
                return HandleSensorDisconnectedResponse();
            }
        }

        private bool HandleSensorConnectedResponse()
        {
            bool sensorConnected = false;
            // This is false while SensorConnectCounter stays at or above -1, which holds because
            // it starts at 0 and is only reset to 0. A hit therefore clears the miss count and
            // reports connected.
            if (SensorConnectCounter < NumSensorNewConnectionCounter)
            {
                // Sensor is allowed to return connected this time
                SensorConnectCounter++;

                if (SensorDisconnectCounter >= NumSensorTimeOutCycles)
                {
                    sensorConnected = false;
                }
            }
            else
            {
                // Sensor has been connected for a while
                SensorDisconnectCounter = 0;
                sensorConnected = true;
            }

            return sensorConnected;
        }

        private bool HandleSensorDisconnectedResponse()
        {
            bool sensorConnected = false;

            // Starting from zero misses, the first and second misses return true (counter 1, then
            // 2). The third returns false and clears the connect counter.
            if (SensorDisconnectCounter >= NumSensorTimeOutCycles)
            {
                sensorConnected = false;
                SensorConnectCounter = 0;
            }
            else
            {
                // Any miss makes CanCommunicateWithSensor false, so register reads and writes stop
                // at once even though this method still reports connected.
                SensorDisconnectCounter++;
                if (SensorConnectCounter >= NumSensorNewConnectionCounter)
                {
                    sensorConnected = true;
                }
                else
                {
                    sensorConnected = false;
                }
            }

            return sensorConnected;
        }

        /// <summary>
        /// Used to retrieve any register on the sensor
        /// </summary>
        /// <param name="regNumber">The number of the register to read.</param>
        /// <param name="factor">scales the value before it is returned.</param>
        /// <returns>String with value of the register</returns>
        [Obsolete("Use ReadRegister(int) and apply scaling at the call site. This overload is kept for backward compatibility.")]
        public string ReadRegister(int regNumber, float factor)
        {
            string answer = ReadRegister(regNumber);
            // A factor of 1 would leave the value unchanged and a factor of 0 would zero it, so
            // both return the raw text.
            if (answer != "" && factor != 1 && factor != 0)
            {
                if (float.TryParse(answer, NumberStyles.Any, CultureInfo.InvariantCulture, out float value))
                {
                    // "N1" formats with the current culture. For example, "1234.5" with factor 2
                    // gives "2,469.0" under en-US.
                    answer = (value * factor).ToString("N1");
                }
            }

            return answer;
        }

        /// <summary>
        /// Sends a register required for probing and will return a false/true depending on response from sensor.
        /// </summary>
        /// <param name="regNumber">The number of the register to read</param>
        /// <returns>True if sensor responds as expected otherwise false.</returns>
        public bool ProbeRegister(int regNumber)
        {   
            bool valid = false;

            if (CanCommunicateWithSensor())
            {
                for (int i = 0; i < ProbeRegisterRetryCount; i++)
                {
                    // Send message
                    string command = "r" + regNumber;
                    string answer;
                    SendAndReceiveDongle(command, out answer);

                    // A timeout, an exact "> ?" or no answer at all ("NO_ANSWER") rejects.
                    // Each send already retries 5 times, giving up to 15 writes.
                    if (!answer.Contains("timeout") && answer != "> ?" && answer != "NO_ANSWER")
                    {
                        valid = true;
                        break;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Used to retrieve any register on the sensor such as measurement information
        /// In event of failure, returns empty string
        /// </summary>
        /// <param name="regNumber">The number of the register to read.</param>
        /// <returns>String with value of the register, or empty string on failure.</returns>
        public string ReadRegister(int regNumber)
        {
            string command = "r" + regNumber;
            string answer = string.Empty;

            if (CanCommunicateWithSensor())
            {
                SendAndReceiveDongle(command, out answer);

                SensorConnected = true;

                if (answer != string.Empty)
                {
                    // Any "?" marks a rejected read, such as "> ?".
                    if (!answer.Contains("?"))
                    {
                        answer = ExtractRegisterValue(command, answer);
                    }
                    else
                    {
                        logger.Warn($"ReadRegister rejected response. command={command}, answer={answer}");
                        answer = string.Empty;
                    }
                }
            }

            return answer;
        }

        [Obsolete("Use WriteRegister(int, string) and apply scaling at the call site. This overload is kept for backward compatibility.")]
        public bool WriteRegister(int regNumber, string value, float factor)
        {
            bool result = false;

            // If either 1 or 0, then base can be applied and therefore no scaling should apply
            if (factor == 1f ||
                factor == 0f)
            {
                result = WriteRegister(regNumber, value);
            }
            else
            {
                if (float.TryParse(value, out float regValue))
                {
                    // This is the inverse of the read scaling: "25" with factor 0.1 writes "250".
                    // Parsing and formatting use the current culture.
                    result = WriteRegister(regNumber, (regValue / factor).ToString());
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        public bool WriteRegister(int regNumber, string value)
        {
            // Wire format example: "w1017 = 5", i.e. register, space, equals, space, value.
            string stuffToSend = string.Format("w{0} = {1}", regNumber, value);
            bool writeSuccessful = false;

            if (CanCommunicateWithSensor())
            {
                // Send message
                string answer;

                // True means a reply was read; its content is not checked.
                writeSuccessful = SendAndReceiveDongle(stuffToSend, out answer);
            }

            return writeSuccessful;
        }

        private static string ExtractRegisterValue(string command, string answer)
        {
            string markup = command + " > ";
            // The value starts after the echoed "<command> > ". For command "r1017" and reply
            // "r1017 > 42", the markup is 8 characters long, the position is 8 and the result is
            // "42".
            int echo = answer.IndexOf(markup);
            int position = echo + markup.Length;
            // A reply without the echo, such as "NO_ANSWER", or an echo with nothing after it
            // yields empty.
            if (echo < 0 || position > answer.Length - 1)
            {
                logger.Warn($"ReadRegister malformed response. command={command}, answer={answer}");
                return string.Empty;
            }

            return answer.Substring(position).TrimStart();
        }

        /// <summary>
        /// Checks the dongle USB connection and the sensor connection
        /// Resets the UART and sends a factory mode command when connection is first recovered.
        /// </summary>
        public void ForceDongleCheck()
        {
            if (!DongleConnected)
            {
                HandleWhenDongleDisconnected();
            }
            else
            {
                HandleWhenDongleConnected();
            }
        }

        private bool CanCommunicateWithSensor()
        {
            // Reads and writes need a dongle, a connected sensor and zero consecutive misses.
            return DongleConnected && SensorConnected && (SensorDisconnectCounter == 0);
        }

        private void HandleWhenDongleDisconnected()
        {
            // Make a new check if dongle is present
            DongleConnected = CheckDongle();

            // found dongle
            if (DongleConnected == true)
            {
                logger.Trace("ForceDongleCheck detected dongle connection. Resetting UART.");
                // A reconnected dongle gets a fresh UART session. The sensor is checked on the
                // next call.
                ResetDongle();
            }
            else
            {
                // no dongle
                SensorConnected = false;
                // Cleared so that factory mode is requested again after the next sensor
                // connection.
                inFactoryMode = false;
                logger.Trace("ForceDongleCheck did not detect dongle.");
            }
        }

        private void HandleWhenDongleConnected()
        {
            // check also if sensor is attached
            SensorConnected = CheckSensor();

            // Factory mode is requested once per connection. A failed attempt is retried on the
            // next check.
            if (SensorConnected && inFactoryMode == false)
            {
                // first time connected also enter factory mode
                inFactoryMode = SetFactoryMode();
                logger.Trace($"ForceDongleCheck factory mode state updated. inFactoryMode={inFactoryMode}");
            }

            // check if still connected once more
            DongleConnected = CheckDongle();
        }

        /// <summary>
        /// Get the state of the switch from the dongle.
        /// </summary>
        /// <param name="switchNo">Number of the switch to check</param>
        /// <returns>True if switch is closed, false otherwise</returns>
        public bool GetSwitchState(int switchNo)
        {
            if (DongleConnected)
            {
                // Send command
                string command = "cSW" + switchNo; // format to cSW1 etc (Switch One to Four)
                string answer = "";
                SendAndReceiveDongle(command, out answer);
                // "NO_ANSWER" contains no "true", so a failed exchange reads as open.
                return answer.Contains("true");
            }
            else
                return false;
        }

        /// <summary>
        /// Set V2 (HRD) or V3 (HRR, Beacon) sensor ADC type - selects which ADC channels to use for moisture and temparature.
        /// 0: none, ADC type selects handled in sensor code version.
        /// 1: for v2 (HRD measurement unit).
        /// 2 other: for v3 (HRR or Beacon measurement unit).
        /// </summary>
        /// <param name="type">Sensor ADC type</param>
        public void SetSensorADCType(int type)
        {
            string command = "cp" + type;
            // Sent without reading a reply, so nothing confirms that the type took effect.
            SendDongle(command);
        }

        /// <summary>
        /// Set the FT260 interface of the dongle connected.
        /// Needed to communicate with the sensor.
        /// </summary>
        /// <returns>True if factory mode was activated</returns>
        public bool SetFactoryMode()
        {
            // Same characters as DongleProtocolCommands.FactoryMode: "i", ESC, "~".
            string command = "i\x1b" + '~';
            string answer = "";
            SendAndReceiveDongle(command, out answer);
            return answer.Contains("FM is ON");
        }

        /// <summary>
        /// Zero the sensor.
        /// </summary>
        public void PerformZero(int zeroTime)
        {
            // Send command
            string command = "z";
            // The sleep runs while the mutex is held. A zeroTime longer than MutexTimeOut makes
            // other callers time out and get "NO_ANSWER".
            SendDongle(command, zeroTime); // Wait for zeroTime ms
        }
        public string GetVersionNumber()
        {
            // Send command
            string command = "sd";
            string answer;
            SendAndReceiveDongle(command, out answer);
            return answer;
        }

        /// <summary>
        /// True only means the mutex was taken and the device took the message; no reply is read.
        /// </summary>
        private bool SendDongle(string message, int waitTime = 0)
        {
            bool writeAcquired = false;
            if (mutex.WaitOne(MutexTimeOut))
            {
                try
                {
                    writeAcquired = iFT260.WriteUart(message);
                    Thread.Sleep(waitTime);
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            else
            {
                logger.Warn($"SendDongle failed to acquire mutex within timeout. command={message}, timeoutMs={MutexTimeOut}");
            }

            return writeAcquired;
        }

        private bool SendAndReceiveDongle(string message, out string answer)
        {
            answer = string.Empty;
            bool communicationSuccessful = false;
            if (mutex.WaitOne(MutexTimeOut))
            {
                try
                {
                    // Each attempt re-sends the command, so a write can reach the sensor more than
                    // once.
                    for (int attempt = 0; attempt < SendAndReceiveRetryCount; attempt++)
                    {
                        if (attempt == 0)
                        {
                            logger.Trace($"SendAndReceiveDongle send. command={message}");
                        }
                        else
                        {
                            logger.Trace($"SendAndReceiveDongle retry. command={message}, try={attempt}");
                        }

                        // Non-threadsafe wrapper around UART communication
                        iFT260.WriteUart(message);

                        // Non-threadsafe wrapper around UART communication
                        if (iFT260.ReadUART(out answer))
                        {
                            communicationSuccessful = true;
                            break;
                        }
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }

                if (!communicationSuccessful)
                {
                    logger.Warn($"SendAndReceiveDongle received no valid response after retries. command={message}, retries={SendAndReceiveRetryCount}");
                    // Replaces any partial read, so callers always get text to match against.
                    answer = "NO_ANSWER";
                }
            }
            else
            {
                logger.Warn($"SendAndReceiveDongle failed to acquire mutex within timeout. command={message}, timeoutMs={MutexTimeOut}");
                answer = "NO_ANSWER";
            }

            return communicationSuccessful;
        }
        #endregion
    } // End class
}
