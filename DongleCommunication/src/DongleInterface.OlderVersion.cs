/*
 * Drives a sensor through an FT260 USB-to-UART bridge by sending short text commands and parsing
 * the text replies. Repeated calls to ForceDongleCheck move the connection state forward: one call
 * finds the bridge and reinitialises the UART, and later calls check the sensor, switch factory
 * mode on once and probe the bridge again. Register reads and writes go out only while
 * DongleConnected, SensorConnected and a zero SensorDisconnectCounter all hold, so they depend on
 * the state left by the last ForceDongleCheck. All traffic passes through SendDongle or
 * SendAndReceiveDongle, which use one static mutex shared by every instance.
 */
using FT260Wrapper;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;

namespace DongleCommunication
{
    public class DongleInterface
    {
        #region "commands for dongle"
        /// <summary>
        /// Command templates filled by string.Format, so ReadADC(3) sends "ca3" and a write of
        /// register 5 sends "w5 = 12.5".
        /// </summary>
        const string commandReadADC = "ca{0}";
        const string commandReadRegister = "r{0}";
        const string commandWriteRegister = "w{0} = {1}";
        const string commandCheckSensor = "ir";
        const string commandSwitchState = "cSW{0}";
        const string commandVersionDongle = "sd";
        const string commandZeroing = "z";
        const string commandFactoryMode = "i" + "\u001B" + "~";
        const string commandSensorADCType = "cp{0}";
        /// <summary>
        /// Substrings searched for in replies; the reply only has to contain them, not equal them.
        /// </summary>
        const string answerSwitchStateOn = "true";
        const string answerFactoryModeActivated = "FM is ON";
        const string answerSensorConnectedMessage = "r > ?";

        #endregion
        FT260 iFT260 = new FT260();

        private Logger logger = LogManager.GetCurrentClassLogger();

        public int PauseAfterDongleCheck { get; set; }
 
        /// <summary>
        /// CheckSensor tolerates this many missed sensor replies in a row before it reports the
        /// sensor as gone.
        /// </summary>
        const int numSensorTimeOutCycles = 2;
        const int numSensorNewConnectionCounter = -1;

        bool inFactoryMode = false;

        /// <summary>
        /// Static, so the lock covers every DongleInterface in the process, not just this instance.
        /// </summary>
        static Mutex mutex = new Mutex();
        readonly uint baud = 38400;
        const int mutexTimeOut = 1000;

        public DongleInterface()
        {
            iFT260.InitUART(baud);
        }
        public void Close()
        {
            iFT260.CloseUART();
        }
        public List<string> ReadErrors { get; private set; } = new List<string>();

        public int SensorDisconnectCounter { get; private set; }

        public int SensorConnectCounter { get; private set; }
      
        /// <summary>
        /// Succeeds only if device index 0 with the given vendor and product IDs opens with
        /// FT260_OK; the handle is closed straight away, so this only probes and leaves the UART
        /// instance untouched.
        /// </summary>
        public bool CheckDongle()
        {
            bool found = false;
            UInt32 numDevs = 10;
            IntPtr handle = new IntPtr();

            FT260.FT260_STATUS ftStatus = FT260.FT260_CreateDeviceList(ref numDevs);
            ftStatus = FT260.FT260_OpenByVidPid(1027, 24624, 0, ref handle);
            if (ftStatus == FT260.FT260_STATUS.FT260_OK)
                found = true;

            FT260.FT260_Close(handle);
            return found;

        }
        /// <summary>
        /// Replaces the FT260 instance with a fresh one at the same baud rate, so any later UART
        /// call uses the new instance.
        /// </summary>
        public void ResetDongle()
        {
            iFT260.ResetUART();
            iFT260.CloseUART();
            iFT260 = new FT260();
            iFT260.InitUART(baud);
        }


        bool _dongleConnected = false;
        public bool DongleConnected
        {
            get { return _dongleConnected; }
            // Logs on every assignment, even when the value does not change, and ForceDongleCheck
            // assigns it on every call.
            private set
            {
                _dongleConnected = value;
                if (value)
                    logger.Trace("donge connected");
                else
                    logger.Trace("donge disconnected");
            }
        }

        public bool SensorConnected { get; private set; }

        /// <summary>
        /// Read the ADC
        /// </summary>
        /// <param name="number"> 10 = Factory Reg, 11 = Zero counts 1, 13 = Zero counts2, 14 = pitch factor, 15= RollFactor, 16= Yaw Factor, 17 = Zero counts 3</param>
        /// <returns></returns>
        public int ReadADC(int number)
        {
            // Stays 0 when the dongle is down or the reply is not an integer, because int.TryParse
            // writes 0 on failure; the sensor state is not checked here.
            int ret = 0;
            if (DongleConnected)
            {
                string answer;
                var comm = string.Format(commandReadADC, number);
                SendAndReceiveDongle(comm, out answer);
                int.TryParse(answer, out ret);
            }
            return ret;
        }

        public string GetSensorVersion()
        {
            return ReadRegister(8888);
        }

        public void UpdateErrors()
        {
            // Only a nonzero integer code is added, so an empty or non-numeric reply is ignored,
            // and the same code read again is added again because the list is never cleared here.
            string error = ReadRegister(1017);
            int Num;
            if (int.TryParse(error, out Num))
            {
                if (Num != 0)
                {
                    ReadErrors.Add(error);
                }
            }
        }
        /// <summary>
        /// Connect with sensor and test connection, give a maximum of 2 timeouts before return false
        /// </summary>
        /// <returns></returns>
        public bool CheckSensor()
        {
            // Trace: the counters start at 0, so a reply containing "r > ?" sets
            // SensorDisconnectCounter to 0 and returns true. A first miss raises it to 1 and a
            // second to 2, and both still return true. A third miss finds 2 >= 2, returns false
            // and resets SensorConnectCounter, and the counter stays at 2 until a good reply.
            // Register access needs the counter at 0, so it is blocked even during the misses that
            // still return true.
            bool ret = false;
            string result;
            SendAndReceiveDongle(commandCheckSensor, out result);
            if (result.Contains(answerSensorConnectedMessage))
            {
                if (SensorConnectCounter < numSensorNewConnectionCounter)
                {
                    SensorConnectCounter++;
                    if (SensorDisconnectCounter >= numSensorTimeOutCycles)
                        ret = false;
                }
                else
                {
                    SensorDisconnectCounter = 0;
                    ret = true;
                }
            }
            else
            {
                if (SensorDisconnectCounter >= numSensorTimeOutCycles)
                {
                    ret = false;
                    SensorConnectCounter = 0;
                }
                else
                {
                    SensorDisconnectCounter++;
                    if (SensorConnectCounter >= numSensorNewConnectionCounter)
                        ret = true;
                }
            }

            return ret;
        }


        /// <summary>
        /// Read an register and convert value to float and set it to 1 decimal
        /// </summary>
        /// <param name="regNumber"></param>
        /// <param name="factor"></param>
        /// <returns></returns>
        public string ReadRegister(int regNumber, float factor)
        {
            string ret = ReadRegister(regNumber);
            if (ret != "")
            {
                // A factor of 1 or 0 returns the raw reply unchanged, so the division by zero in
                // the write path is never reached either.
                if (factor != 1.0 && factor != 0.0)
                {
                    float value;
                    // Parsing is culture invariant, but "N1" formats in the current culture with
                    // group separators: a reply of "617.25" with factor 2 gives "1,234.5" under
                    // en-US.
                    if (float.TryParse(ret, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                        ret = (value * factor).ToString("N1");
                }
            }
            return ret;
        }

        /// <summary>
        /// Read an register to check availability
        /// </summary>
        /// <param name="regNumber"></param>
        /// <returns></returns>
        public bool ProbeRegister(int regNumber)
        {
            bool ret = false;
            if (DongleConnected)
            {
                if (SensorConnected)
                {
                    if (SensorDisconnectCounter == 0)
                    {
                        // Up to three attempts, each of which may write the command up to five
                        // times inside SendAndReceiveDongle, so a dead sensor costs up to fifteen
                        // writes.
                        for (int lp = 0; lp < 3; lp++)
                        {
                            string comm = "r";
                            comm += regNumber.ToString();
                            string answer;
                            SendAndReceiveDongle(comm, out answer);
                            // A reply counts as valid unless it contains "timeout" or is exactly
                            // "> ?" or the "NO_ANSWER" marker from a failed exchange.
                            ret = !answer.Contains("timeout") && answer != "> ?" && answer != "NO_ANSWER";
                            if (ret)
                                break;
                        }
                    }
                }
            }
            return ret;

        }
        /// <summary>
        /// Read register number
        /// </summary>
        /// <param name="regNumber"></param>
        /// <returns></returns>
        public string ReadRegister(int regNumber)
        {
            string cmd = string.Format(commandReadRegister, regNumber);
            string ret = "";
            if (DongleConnected)
            {
                if (SensorConnected)
                {
                    if (SensorDisconnectCounter == 0)
                    {
                        SendAndReceiveDongle(cmd, out ret);
                        SensorConnected = true;
                        if (ret != "")
                        {
                            // Any "?" in the reply, such as the "> ?" prompt, counts as a failed
                            // read.
                            if (!ret.Contains("?"))
                            {
                                //D7m-62 3305 > r0= 0x0   = 0x0
                                var ftd = cmd + " > ";
                                int echo = ret.IndexOf(ftd);
                                int pos = echo + ftd.Length;
                                // The reply must echo the command followed by " > " with at least
                                // one character after it. For "r12" and a reply ending "r12 >
                                // 345", the value after the echo, trimmed of leading spaces, is
                                // "345". Otherwise the reply is logged and an empty string is
                                // returned.
                                if (echo < 0 || pos > (ret.Length - 1))
                                {
                                    logger.Warn(cmd + ", answer: " + ret);
                                    ret = "";
                                }
                                else
                                    ret = ret.Substring(pos).TrimStart();
                            }
                            else
                            {
                                logger.Warn(cmd + ", answer: " + ret);
                                ret = "";
                            }
                        }
                    }
                }
            }
            return ret;
        }

        public bool WriteRegister(int regNumber, string value, float factor)
        {
            bool ret = false;

            // Inverse of the scaled read: "25" with factor 2 is sent as "12.5". Here the value is
            // parsed and formatted in the current culture, not the invariant one, and an
            // unparsable value returns false without sending anything.
            if (factor == 1.0 || factor == 0.0)
                ret = WriteRegister(regNumber, value);
            else
            {
                float fvalue;
                if (float.TryParse(value, out fvalue))
                    ret = WriteRegister(regNumber, (fvalue / factor).ToString());
                else
                    ret = false;
            }
            return ret;
        }

        public bool WriteRegister(int regNumber, string value)
        {
            string comm = string.Format(commandWriteRegister, regNumber, value);
            bool ret = false;
            if (DongleConnected)
            {
                if (SensorConnected)
                {
                    if (SensorDisconnectCounter == 0)
                    {
                        string answer;
                        // True means only that some reply was read, whatever its content.
                        ret = SendAndReceiveDongle(comm, out answer);
                    }
                }
            }
            return ret;
        }


        public bool GetSwitchState(int switchNo)
        {
            if (DongleConnected)
            {
                string answer;
                SendAndReceiveDongle(string.Format(commandSwitchState, switchNo), out answer);
                // For example, switch 3 sends "cSW3" and is on if the reply contains "true"
                // anywhere.
                return answer.Contains(answerSwitchStateOn);
            }
            else
                return false;
        }

        public void SetSensorADCType(int type)
        {
            SendDongle(string.Format(commandSensorADCType, type));
        }

        /// <summary>
        /// Toggle between factory mode and normal mode
        /// In Factory mode answer with "FM is OFF"
        /// In NormalMode answer with "FM is ON"
        /// </summary>
        /// <returns></returns>
        public bool SetFactoryMode()
        {
            string answer;

            SendAndReceiveDongle(commandFactoryMode, out answer);

            // The command toggles the mode, so a second call while in factory mode would switch it
            // off; ForceDongleCheck guards against that with inFactoryMode.
            return answer.Contains(answerFactoryModeActivated);
        }


        public void PerformZero(int zeroTime)
        {
            // The sleep happens while the mutex is held, so other dongle calls wait up to zeroTime
            // milliseconds, and a wait longer than a second makes them give up after mutexTimeOut.
            SendDongle(commandZeroing, zeroTime);
        }

        public string GetVersionNumber()
        {
            string answer;
            SendAndReceiveDongle(commandVersionDongle, out answer);
            return answer;
        }

        public void ForceDongleCheck()
        {
            // When the bridge has just been found, this call only resets the UART; the sensor is
            // checked on the next call. When it is missing, the sensor and factory-mode flags are
            // cleared so both start over once it returns.
            if (!DongleConnected)
            {
                DongleConnected = CheckDongle();
                if (DongleConnected)
                    ResetDongle();
                else
                {
                    SensorConnected = false;
                    inFactoryMode = false;
                }
            }
            else
            {
                SensorConnected = CheckSensor();
                if (SensorConnected)
                    if (!inFactoryMode)
                        inFactoryMode = SetFactoryMode();
                // Probed after the sensor exchange, so a lost bridge is seen on this call, but
                // SensorConnected keeps its last value until the next call clears it.
                DongleConnected = CheckDongle();
            }

        }

        private bool SendDongle(string message, int waitTime = 0)
        {
            // Returns false without writing anything if the lock cannot be taken within
            // mutexTimeOut milliseconds.
            if (mutex.WaitOne(mutexTimeOut))
            {
                try
                {
                    iFT260.WriteUart(message);
                    Thread.Sleep(waitTime);
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
                return true;
            }
            return false;
        }

        private bool SendAndReceiveDongle(string message, out string answer)
        {
            string noAnswer = "NO_ANSWER";
            if (mutex.WaitOne(mutexTimeOut))
            {
                try
                {
                    // Each try writes the command again and returns on the first successful read;
                    // the finally block releases the mutex even on that early return. After five
                    // failed reads, or if the lock is not taken in time, the answer becomes
                    // "NO_ANSWER" so callers can call string methods on it.
                    for (int lp = 0; lp < 5; lp++)
                    {
                        if (lp == 0)
                            logger.Trace("SendAndReceiveDongle: " + message);
                        else
                            logger.Trace("SendAndReceiveDongle: " + message + ", try=" + lp);
                        iFT260.WriteUart(message);

                        if (iFT260.ReadUART(out answer))
                        {
                            return true;
                        }
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
                answer = noAnswer;
                return false;

            }
            answer = noAnswer;
            return false;
        }
    }
}
