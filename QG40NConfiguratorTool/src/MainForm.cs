/*
 * Hosts the configurator's single window and the background loop that drives it. The constructor
 * creates one dongle interface kept in a static field. On load, a background thread runs LogicLoop
 * forever: each pass polls dongle and sensor, then either identifies the sensor on the main window
 * or, on the summary or configure window, reads and writes registers through the current
 * interface's TextControls. Register reads multiply by each REG's factor, and writes divide by it
 * and round. Static flags pass state between the loop and callers such as SetWindow and
 * DataUploadStarted, and every control change from the loop goes through f.Invoke onto the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Configurator.Core;
using DongleCommunication;
using System.Threading;

namespace QG40NConfiguratorTool
{
    public class MainForm : Form
    {
        /// <summary>
        /// Which of the three views is shown; LogicLoop identifies the sensor on mainWindow and
        /// syncs registers on the other two.
        /// </summary>
        public enum WindowType
        {
            mainWindow,
            sumWindow,
            configureWindow
        }

        /* ========== FIELDS ========== */
        public static string currentSoftwareVersion = "N/A";
        /// <summary>
        /// Number of identification attempts InitSensor makes before it reports failure.
        /// </summary>
        public static int SENSOR_ANALYSIS_TRIES = 3;
        /// <summary>
        /// Set once the current window's updateable controls have been filled from the sensor; a
        /// window change or RefreshControls clears it so they are read again.
        /// </summary>
        public static bool textInit = false;
        /// <summary>
        /// Set at the start of each TextControlLoop pass and cleared by UpdateFields or
        /// RefreshControls; a cleared flag stops the pass and skips LoadWindow in that LogicLoop
        /// pass.
        /// </summary>
        public static bool enteredLoop = false;
        /// <summary>
        /// Raised by SetWindow and consumed by LogicLoop, which then clears textInit.
        /// </summary>
        public static bool windowChanged = false;
        /// <summary>
        /// Set to true in DataUploadStarted and ANDed with each write result; if it is false after
        /// the last write, the error message is shown.
        /// </summary>
        public static bool writingSuccesfull = false;
        /// <summary>
        /// Writes still pending in an upload; TextControlLoop decrements it once per register
        /// written.
        /// </summary>
        public static int textUpdateCounter = 0;
        public static bool isUpdating = false;
        /// <summary>
        /// dongle and sensor hold the connection state read at the start of each LogicLoop pass.
        /// </summary>
        static bool dongle = false;

        static bool sensor = false;
        public static bool Output1Enabled = false;
        public static bool Output2Enabled = false;
        public static bool Output3Enabled = false;
        public static bool Inverse1 = false;
        public static bool Inverse2 = false;
        public static bool Inverse3 = false;

        /// <summary>
        /// Dongle connection created in the constructor; every register access in this class goes
        /// through it.
        /// </summary>
        private static DongleInterface iDongle;

        public static MainWindow MW;
        /// <summary>
        /// The running form, used by the static helpers to marshal work onto the UI thread and by
        /// MainWindowLoop for nameAttemptCounter.
        /// </summary>
        public static MainForm f;
        public static WindowType currentWindow;
        /// <summary>
        /// Consecutive failed identification rounds; MainWindowLoop switches to an unknown-sensor
        /// message after five and resets the count on success.
        /// </summary>
        public int nameAttemptCounter;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button LogButton;
        private System.Windows.Forms.RichTextBox DebugUSBTextBox;
        private System.Windows.Forms.Button LedButton;
        private System.Windows.Forms.Button PowerButton;
        public System.Windows.Forms.Label MainFeedbackTextLabel;
        private System.Windows.Forms.Panel UIContainer;
        private System.Windows.Forms.Button ClearButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox RegisterTextBox;
        private System.Windows.Forms.TextBox ValueTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button WriteButton;
        private System.Windows.Forms.Button ReadButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label NormalScreenLabel;
        private System.Windows.Forms.Label DebugScreenLabel;
        public CustomPbar.Pbar pbar1;

        /* ========== GENERIC FUNCTIONS ========== */
        #region Generic functions
        public static string GetVersion()
        {
            // Reads the file version of the running assembly, which is shown in the window title.
            return System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        public static string GetSensorVersion()
        {
            // Factory mode is set before the version is requested.
            iDongle.SetFactoryMode();
            return iDongle.GetSensorVersion();
        }

        /* ========== Dongle functions ========== */
        #region Dongle functions
        public static bool CheckDongle()
        {
            return iDongle.DongleConnected;
        }

        public static bool SetSensorADCType(int type)
        {
            // Returns true whatever the dongle call does.
            iDongle.SetSensorADCType(type);
            return true;
        }

        public static bool CheckSensor()
        {
            return iDongle.SensorConnected;
        }

        /// <summary>
        /// Reads a register as text; a null REG gives an empty string without touching the dongle.
        /// </summary>
        public static string ReadRegister(REG reg)
        {
            if (reg == null)
            {
                return "";
            }

            string returnString = "";
            returnString = iDongle.ReadRegister(reg.register).TrimStart();
            // For scaled registers, a comma decimal separator is swapped for a dot so invariant
            // parsing works. The number is then multiplied by the factor and shown with one
            // decimal, e.g. a reply of "123" with factor 0.1 gives "12.3". Text that does not
            // parse is left as read.
            if (reg.factor != 1)
            {
                returnString = returnString.Replace(',', '.');
                if (float.TryParse(returnString, NumberStyles.Any, CultureInfo.InvariantCulture, out float result))
                {
                    result *= reg.factor;
                    returnString = result.ToString("F1");
                }
            }

            // A reply that contains "r" followed by the register number is not treated as a value
            // and is returned as empty.
            if (returnString.Contains("r" + reg.register))
            {
                returnString = "";
            }

            return returnString;
        }

        public static bool ProbeRegister(REG reg)
        {
            return iDongle.ProbeRegister(reg.register);
        }

        /// <summary>
        /// Sends a value unless the register is read-only, in which case nothing is sent and false
        /// is returned.
        /// </summary>
        public static bool WriteRegister(REG reg, string value)
        {
            bool returnValue = false;
            if (!reg.readOnly)
            {
                // This reverses the scaling in ReadRegister and is skipped for factor 0 to avoid a
                // division by zero. With factor 0.1, "12,3" becomes 12.3, then 123, and is sent as
                // "123". Math.Round sends halves to the nearest even number, and unparsable text
                // is sent unchanged.
                if (reg.factor != 1 && reg.factor != 0)
                {
                    value = value.Replace(',', '.');
                    if (float.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out float result))
                    {
                        result /= reg.factor;
                        value = Math.Round(result).ToString();
                    }
                }
                returnValue = iDongle.WriteRegister(reg.register, value);
            }
            return returnValue;
        }

        public static bool GetSwitchState(int switchNo)
        {
            return iDongle.GetSwitchState(switchNo);
        }

        public static void SetFactoryMode()
        {
            iDongle.SetFactoryMode();
        }

        #endregion

        /* ========== FUNCTION FUNCTIONS ========== */
        #region Function functions
        public static bool CheckZeroEnabled()
        {
            bool returnBool = false;
            // True when the read text contains the character 1 anywhere.
            if (ReadRegister(iRegisterList.zeroEnabled).Contains("1")) returnBool = true;
            return returnBool;
        }
        public static bool CheckIfDongleStable()
        {
            // The dongle counts as stable only while its sensor disconnect counter is zero.
            return (iDongle.SensorDisconnectCounter == 0);
        }

        public static void PerformZero()
        {
            //interfere for cross-tilt zero elevation beyond dealer-installable limit (<45°)
            float rawX, rawY, rawZ;
            // The single & between the three parses makes all three reads run, so every raw value
            // is assigned before the crosstilt test. On sensors without the check, or when any
            // parse fails, zeroing goes ahead.
            if ( ReferenceHeader.SupportsCrosstiltCheck()
                && float.TryParse(ReadRegister(iRegisterList.rawAccelerationX), out rawX)
                & float.TryParse(ReadRegister(iRegisterList.rawAccelerationY), out rawY)
                & float.TryParse(ReadRegister(iRegisterList.rawAccelerationZ), out rawZ)
                && SensorMath.ExceedsCrosstiltLimit(rawX, rawY, rawZ) )
            {
                Progress.SetProgressBar(Progress.zeroingFailed);
                MessageBox.Show("Sensor crosstilt exceeds the maximum allowed 45°. Zeroing has been cancelled.", "Zeroing warning", MessageBoxButtons.OK);
                return;
            }

            Progress.SetProgressBar(Progress.zeroing);
            // The platform's zero registers are read before and after the zero command, and
            // success is judged only by whether any of them changed.
            List<REG> registers = SensorMath.GetZeroRegistersForPlatform(ReferenceHeader.connectedSensor.platform);
            Dictionary<int, string> before = new Dictionary<int, string>();
            foreach (REG reg in registers)
            {
                before[reg.register] = ReadRegister(reg);
            }

            iDongle.PerformZero(ReferenceHeader.Comp.registerList.zeroTime);

            Dictionary<int, string> after = new Dictionary<int, string>();
            foreach (REG reg in registers)
            {
                after[reg.register] = ReadRegister(reg);
            }

            bool changed = false;
            foreach (REG reg in registers)
            {
                if (before[reg.register] != after[reg.register])
                {
                    changed = true;
                    break;
                }
            }

            Progress.SetProgressBar(Progress.done);
            MessageBox.Show(changed
                ? "Zeroing successful"
                : "Zero values were not updated, please check if the sensor is in the correct zeroing position and connected correctly",
                "Zeroing message", MessageBoxButtons.OK);
        }

        public static string GetVersionNumber()
        {
            return iDongle.GetVersionNumber();
        }

        #endregion
        #endregion

        /* ========== FORM/WINDOW FUNCTIONS ========== */
        #region Form/window functions
        public MainForm()
        {
            // The static MW and f, and the dongle interface, are set before InitializeComponent,
            // so the static helpers can use them once the loop starts.
            MW = new MainWindow();
            f = this;
            iDongle = new DongleInterface();

            InitializeComponent();
            currentWindow = WindowType.mainWindow;
            // The window size is taken from the position of NormalScreenLabel.
            Size = new System.Drawing.Size(NormalScreenLabel.Location.X, NormalScreenLabel.Location.Y);
            CenterForm(this);
        }
        /// <summary>
        /// Clearing enteredLoop ends any running TextControlLoop pass early and keeps LogicLoop
        /// from loading the window until a fresh pass has run.
        /// </summary>
        public static void UpdateFields()
        {
            enteredLoop = false;
        }
        private void MainForm_Load(object sender, EventArgs e)
        {
            SetWindow(WindowType.mainWindow);
            DisplayDongleVersion("");
            // The loop runs on a background thread, so it does not keep the process alive after
            // the form closes; all its UI changes go through f.Invoke.
            Thread WindowThread = new Thread(LogicLoop);
            WindowThread.IsBackground = true;
            WindowThread.Start();
        }
        static void MainForm_Close(object sender, EventArgs e)
        {
            // Closes the dongle connection when the form closes.
            iDongle.Close();
        }

        /// <summary>
        /// Runs for the life of the process, with no pause between passes except 200 ms after
        /// falling back to the main window.
        /// </summary>
        public static void LogicLoop()
        {
            while (true)
            {
                iDongle.ForceDongleCheck();
                dongle = CheckDongle();
                sensor = CheckSensor();

                // A window change invalidates the loaded values, so the new window's controls are
                // read from the sensor again.
                if (windowChanged)
                {
                    textInit = false;
                    windowChanged = false;
                }

                // Losing the dongle or the sensor on the summary or configure window returns to
                // the main window, where identification starts over.
                if (currentWindow != WindowType.mainWindow) //ifnot mainWindow then sensor and dongle must be connected
                {
                    if (!sensor || !dongle)
                    {
                        SetWindow(WindowType.mainWindow);
                        Thread.Sleep(200);
                    }
                }

                if (currentWindow == WindowType.mainWindow) //Main Window
                {
                    MainWindowLoop();
                }

                else
                {
                    if (textUpdateCounter > 0) //A textcontrol update is queued (writing or zeroing)
                    {
                        isUpdating = true;
                    }
                    else
                    {
                        isUpdating = false;
                    }

                    if (ReferenceHeader.TextControls != null)
                    {
                        TextControlLoop();
                    }

                    // LoadWindow runs only when the pass finished without a window change or
                    // refresh. textInit is set only while no disconnect is counted, so otherwise
                    // the load repeats on the next pass.
                    if (enteredLoop)
                    {
                        if (!textInit)
                        {
                            LoadWindow(); //pulls information from EEPROM and loads it into the UI
                        }
                        if (iDongle.SensorDisconnectCounter == 0)
                        {
                            textInit = true;
                        }
                    }

                    // isUpdating was fixed before TextControlLoop ran, so the pass that brings the
                    // counter to zero still sees it true and handles completion exactly once; the
                    // next pass sees a zero counter and clears it.
                    if (isUpdating)
                    {
                        if (textUpdateCounter == 0)
                        {
                            if (!writingSuccesfull)
                            {
                                MessageBox.Show("One or more settings failed to be written correctly.", "Writing error", MessageBoxButtons.OK);
                            }
                            LoadWindow(); //pulls information from EEPROM and loads it into the UI
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Iterates a ToList copy of the current TextControls, so replacing or changing the list
        /// during the pass does not disturb the iteration.
        /// </summary>
        public static void TextControlLoop()
        {
            enteredLoop = true;
            foreach (TextControl text in ReferenceHeader.TextControls.ToList())
            {
                string value = "empty";
                if (!enteredLoop) //Enters is broken if a tab change is requested
                {
                    break;
                }
                if (text != null)
                {
                    //if target is null, it's important it's still executed

                    if (text.target != null)
                    {
                        // A control whose target is disabled loses its upload flag.
                        if (!text.target.Enabled) text.canUpload = false;
                    }
                    // Input-only controls are read on every pass; inFunction may reshape the raw
                    // text first.
                    if (text.flow == ControlFlow.cIn)
                    {
                        value = ReadRegister(text.register);
                        if (text.inFunction != null)
                        {
                            value = text.inFunction.Invoke(value);
                        }
                        if (value != "")
                        {
                            // Whole numbers get one decimal, e.g. "5" shows as "5.0", and then the
                            // register unit is appended. An empty reading leaves the control
                            // untouched. Parsing here uses the current culture.
                            if (float.TryParse(value, out float result))
                            {
                                if (result % 1 == 0)
                                {
                                    value = result.ToString("F1");
                                }
                            }
                            if (text.register != null)
                            {
                                value += text.register.unit;
                            }
                            UpdateTextBox(text.target, value);
                        }
                    }
                    if (text.flow == ControlFlow.cUpdateable)
                    {
                        // Updateable controls are read only while textInit is false, which is once
                        // after a window change or refresh; after that they are only written.
                        if (!textInit)
                        {
                            //Get data in textbox
                            value = ReadRegister(text.register).Trim();
                            if (text.inFunction != null)
                            {
                                value = text.inFunction.Invoke(value);
                            }
                            // Unlike input controls, only fractional values are cut to one decimal
                            // ("12.34" becomes "12.3"), whole numbers stay as read, and even an
                            // empty reading is written to the control.
                            if (float.TryParse(value, out float result))
                            {
                                if (result % 1 != 0)
                                {
                                    value = result.ToString("F1");
                                }
                            }
                            if (text.register != null)
                            {
                                value += text.register.unit;
                            }
                            UpdateTextBox(text.target, value);
                        }

                        else
                        {
                            if (text.canUpload && textUpdateCounter > 0) //Important that this is checked AFTER textinit is set true, else infinite loop occurs
                            {
                                bool writtenSuccesfully = true;
                                if (text.target != null)
                                {
#pragma warning disable CA1062 // Validate arguments of public methods
                                    // The target's text goes through outFunction when one is set.
                                    // The upload flag is then cleared, so each control with a
                                    // target is sent once per upload.
                                    if (text.outFunction == null)
                                    {
                                        writtenSuccesfully = WriteRegister(text.register, text.target.Text);
                                    }
                                    else
                                    {
                                        writtenSuccesfully = WriteRegister(text.register, text.outFunction.Invoke(text.target.Text));
                                    }
                                    text.canUpload = false;
#pragma warning restore CA1062 // Validate arguments of public methods
                                }
                                else
                                {
                                    // A control without a target gets its value from outFunction
                                    // called with an empty string, and its upload flag stays set.
                                    writtenSuccesfully = WriteRegister(text.register, text.outFunction.Invoke(""));
                                }
                                // One failed write marks the whole upload as failed; each write
                                // counts down the pending total.
                                writingSuccesfull &= writtenSuccesfully;
                                textUpdateCounter--;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// During an upload, the current window is set up again through SetWindow, which resets
        /// textInit so every value is re-read from the sensor. Otherwise only the configure window
        /// runs its setup here. The summary window runs its setup in both cases.
        /// </summary>
        public static void LoadWindow()
        {
            if (isUpdating)
            {
                SetWindow(currentWindow);
            }
            else
            {
                if (currentWindow == WindowType.configureWindow)
                {
                    ReferenceHeader.Comp.configureInterfaceFile.SetupWindow();
                }
            }
            if (currentWindow == WindowType.sumWindow)
            {
                ReferenceHeader.Comp.summaryInterfaceFile.SetupWindow();
            }
        }

        public static bool InitSensor() //Returns when the sensorname is recognized, stops if dongle is diconnected
        {
            NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
            bool found = false;
            // Stops at the first successful identification and logs a warning for each failed try.
            for(int i = 0 ; i < SENSOR_ANALYSIS_TRIES && found == false ; i++)
            {
                found = ReferenceHeader.IdentifySensor();
                if (found == false)
                {
                    logger.Warn("Sensor name not recognized!");
                }
            }
            return found;
        }

        /// <summary>
        /// Starts an upload of textControlNumber writes; LogicLoop reports the result and reloads
        /// once TextControlLoop has counted them down to zero.
        /// </summary>
        public static void DataUploadStarted(int textControlNumber)
        {
            isUpdating = true;
            writingSuccesfull = true;
            textUpdateCounter = textControlNumber;
        }

        public static void MainWindowLoop()
        {
            // With both connected, one identification round runs. On success the title shows the
            // dongle version and the summary window opens, which identifies the sensor again
            // inside SetWindow before the ADC type is sent.
            if (dongle && sensor)
            {
                SetFactoryMode();
                Progress.SetProgressBar(Progress.searching);
                if (!InitSensor())
                {
                    // Each failed round of up to three tries is counted. From the sixth
                    // consecutive failure on, the message changes from identifying to unknown
                    // sensor.
                    if (f.nameAttemptCounter < 5)
                    {
                        f.nameAttemptCounter++;
                        MW.ChangeState("Identifying sensor");
                    }
                    else
                    {
                        MW.ChangeState("Unknown sensor");
                    }
                }
                else
                {
                    MW.ChangeState("Nordvale 1-wire Configurator");
                    DisplayDongleVersion(iDongle.GetVersionNumber());
                    f.nameAttemptCounter = 0;
                    SetWindow(WindowType.sumWindow);
                    SetSensorADCType(ReferenceHeader.Comp.sensorADCType);
                }
            }
            else if (!dongle)
            {
                MW.ChangeState("Dongle Disconnected");
                DisplayDongleVersion("");
            }
            else if (!sensor)
            {
                // With the dongle present but no sensor, ReferenceHeader's sensor state is reset
                // while waiting.
                ReferenceHeader.ResetSensor();
                MW.ChangeState("Waiting for sensor");
            }

            // The dongle is reset at the end of every main-window pass, whatever the connection
            // state.
            iDongle.ResetDongle();
        }
        #endregion

        /* ========== USER INTERFACE FUNCTIONS ========== */
        #region User Interface Functions
        #region Form functions
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.LogButton = new System.Windows.Forms.Button();
            this.DebugUSBTextBox = new System.Windows.Forms.RichTextBox();
            this.LedButton = new System.Windows.Forms.Button();
            this.PowerButton = new System.Windows.Forms.Button();
            this.MainFeedbackTextLabel = new System.Windows.Forms.Label();
            this.UIContainer = new System.Windows.Forms.Panel();
            this.ClearButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.RegisterTextBox = new System.Windows.Forms.TextBox();
            this.ValueTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.WriteButton = new System.Windows.Forms.Button();
            this.ReadButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NormalScreenLabel = new System.Windows.Forms.Label();
            this.DebugScreenLabel = new System.Windows.Forms.Label();
            this.pbar1 = new CustomPbar.Pbar();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LogButton
            // 
            resources.ApplyResources(this.LogButton, "LogButton");
            this.LogButton.Name = "LogButton";
            this.LogButton.UseVisualStyleBackColor = true;
            // 
            // DebugUSBTextBox
            // 
            resources.ApplyResources(this.DebugUSBTextBox, "DebugUSBTextBox");
            this.DebugUSBTextBox.Name = "DebugUSBTextBox";
            // 
            // LedButton
            // 
            resources.ApplyResources(this.LedButton, "LedButton");
            this.LedButton.Name = "LedButton";
            this.LedButton.UseVisualStyleBackColor = true;
            // 
            // PowerButton
            // 
            resources.ApplyResources(this.PowerButton, "PowerButton");
            this.PowerButton.Name = "PowerButton";
            this.PowerButton.UseVisualStyleBackColor = true;
            // 
            // MainFeedbackTextLabel
            // 
            this.MainFeedbackTextLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.MainFeedbackTextLabel, "MainFeedbackTextLabel");
            this.MainFeedbackTextLabel.Name = "MainFeedbackTextLabel";
            // 
            // UIContainer
            // 
            this.UIContainer.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.UIContainer, "UIContainer");
            this.UIContainer.Name = "UIContainer";
            // 
            // ClearButton
            // 
            resources.ApplyResources(this.ClearButton, "ClearButton");
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.UseVisualStyleBackColor = true;
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // RegisterTextBox
            // 
            resources.ApplyResources(this.RegisterTextBox, "RegisterTextBox");
            this.RegisterTextBox.Name = "RegisterTextBox";
            // 
            // ValueTextBox
            // 
            resources.ApplyResources(this.ValueTextBox, "ValueTextBox");
            this.ValueTextBox.Name = "ValueTextBox";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // WriteButton
            // 
            resources.ApplyResources(this.WriteButton, "WriteButton");
            this.WriteButton.Name = "WriteButton";
            this.WriteButton.UseVisualStyleBackColor = true;
            // 
            // ReadButton
            // 
            resources.ApplyResources(this.ReadButton, "ReadButton");
            this.ReadButton.Name = "ReadButton";
            this.ReadButton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.WriteButton);
            this.groupBox1.Controls.Add(this.ReadButton);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.RegisterTextBox);
            this.groupBox1.Controls.Add(this.ValueTextBox);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // NormalScreenLabel
            // 
            resources.ApplyResources(this.NormalScreenLabel, "NormalScreenLabel");
            this.NormalScreenLabel.Name = "NormalScreenLabel";
            // 
            // DebugScreenLabel
            // 
            resources.ApplyResources(this.DebugScreenLabel, "DebugScreenLabel");
            this.DebugScreenLabel.Name = "DebugScreenLabel";
            // 
            // pbar1
            // 
            this.pbar1.BackColor = System.Drawing.Color.Transparent;
            this.pbar1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbar1.BottomColor = System.Drawing.Color.FromArgb(
        ((int)(((byte)(0)))),
        ((int)(((byte)(118)))),
        ((int)(((byte)(191)))));
            resources.ApplyResources(this.pbar1, "pbar1");
            this.pbar1.Name = "pbar1";
            this.pbar1.TopColor = System.Drawing.Color.FromArgb(
        ((int)(((byte)(14)))),
        ((int)(((byte)(157)))),
        ((int)(((byte)(210)))));
            this.pbar1.Value = 0;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackgroundImage = global::QG40NConfiguratorTool.Properties.Resources.achtergrond_raster;
            this.Controls.Add(this.pbar1);
            this.Controls.Add(this.DebugScreenLabel);
            this.Controls.Add(this.NormalScreenLabel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ClearButton);
            this.Controls.Add(this.UIContainer);
            this.Controls.Add(this.PowerButton);
            this.Controls.Add(this.LedButton);
            this.Controls.Add(this.DebugUSBTextBox);
            this.Controls.Add(this.LogButton);
            this.Controls.Add(this.MainFeedbackTextLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(MainForm_Close);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion

        #region Specific interface functions
        #region invoker end callers
        /// <summary>
        /// Reads a control's text on the UI thread. A null control gives an empty string, and a
        /// disposed form gives "Invalid Conversion".
        /// </summary>
        public static string GetTextBoxText(Control c)
        {
            string returnString = "";
            if (c == null || returnString == null)
            {
                return returnString;
            }
            if (c != null)
            {
                try
                {
                    f.Invoke(new MethodInvoker(() => { returnString = c.Text; }));
                }
                catch (ObjectDisposedException) { returnString = "Invalid Conversion"; }
            }
            return returnString;
        }

        /// <summary>
        /// Reads the value on the UI thread and returns 0 if the form has been disposed.
        /// </summary>
        public static int GetTrackBarValue(TrackBar t)
        {
            int n = 0;
            try
            {
                f.Invoke(new MethodInvoker(() => { n = t.Value; }));
            }
            catch(ObjectDisposedException) { }
            return n;
        }

        public static void DisplayDongleVersion(string dongleVersion)
        {
            try
            {
                currentSoftwareVersion = GetVersion();
                f.Invoke(new MethodInvoker(() => 
                { 
                    // The dongle version appears in the title only when it parses as a number; an
                    // empty string leaves just the application version.
                    if (dongleVersion != "" && float.TryParse(dongleVersion,out float result))
                    { 
                        f.Text = "Nordvale Configurator V" + currentSoftwareVersion + "; Dongle version: " + dongleVersion;
                    } else
                    {
                        f.Text = "Nordvale Configurator V" + currentSoftwareVersion;
                    }
                }));
            }
            catch(ObjectDisposedException) { }
        }

        /// <summary>
        /// Sets a control's text on the UI thread. Null controls are ignored, and the exceptions
        /// Invoke throws for a disposed form or one without a window handle are swallowed.
        /// </summary>
        public static void UpdateTextBox(Control c, string newText)
        {
            if (c == null) return;
            if (c != null)
            {
                try
                {
                    f.Invoke(new MethodInvoker(() => { c.Text = newText; }));
                }
                catch(ObjectDisposedException) { }
                catch(InvalidOperationException) { } //happens when running without dongle
            }
        }

        public static void UpdateTrackbar(TrackBar b, int newValue)
        {
            try
            {
                // Values outside the trackbar's range are ignored rather than set.
                f.Invoke(new MethodInvoker(() => { if (b.Minimum <= newValue && newValue <= b.Maximum) { b.Value = newValue; } }));
            }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { } 
        }

        public static void UpdateNumeric(NumericUpDown b, int newValue)
        {
            try
            {
                f.Invoke(new MethodInvoker(() => { b.Value = newValue; }));
            }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }
        /// <summary>
        /// Switches the shown window and points ReferenceHeader.TextControls at its controls so
        /// LogicLoop works on them. UpdateFields at the end stops any pass still working on the old
        /// list.
        /// </summary>
        public static void SetWindow(WindowType newWindow)
        {
            currentWindow = newWindow;
            windowChanged = true;
            // Every window except the main one shows the loading state until it is set up.
            if(newWindow != WindowType.mainWindow) Progress.SetProgressBar(Progress.loading);
            if (newWindow == WindowType.mainWindow)
            {
                ChangeUIContainer(MW);
            }
            
            else if (newWindow == WindowType.configureWindow)
            {
                ReferenceHeader.Comp.configureInterfaceFile.HideControls();
                ChangeUIContainer(ReferenceHeader.Comp.configureInterfaceFile);
                ReferenceHeader.TextControls = ReferenceHeader.Comp.configureInterfaceFile.TextControls;
                
            }

            else if (newWindow == WindowType.sumWindow)
            {
                // Opening the summary window identifies the sensor first, which blocks the caller
                // for up to SENSOR_ANALYSIS_TRIES attempts.
                InitSensor();
                ReferenceHeader.Comp.summaryInterfaceFile.HideControls();
                ChangeUIContainer(ReferenceHeader.Comp.summaryInterfaceFile);
                ReferenceHeader.TextControls = ReferenceHeader.Comp.summaryInterfaceFile.TextControls;
            }
            UpdateFields();
        }

        /// <summary>
        /// The container holds one user control at a time: it is emptied, the new control is added
        /// and repainted, and any failure, such as a disposed form, is ignored.
        /// </summary>
        public static void ChangeUIContainer(UserControl userControl)
        {
            try
            {
                f.Invoke(new MethodInvoker(() => {
                    f.UIContainer.Controls.Clear();
                    f.UIContainer.Controls.Add(userControl);
                    f.UIContainer.Invalidate();
                }));
            }
            catch
            {   //ignore
            }
        }

        

        /// <summary>
        /// Forces a re-read of the current window: a false textInit makes updateable controls load
        /// again, and a false enteredLoop stops the running pass.
        /// </summary>
        public static void RefreshControls()
        {
            if (currentWindow == WindowType.configureWindow)
            {
                ReferenceHeader.Comp.configureInterfaceFile.HideControls();
            }
            textInit = false;
            enteredLoop = false;
        }

        public static void CheckRadioButton(RadioButton r)
        {
            // On the UI thread the change is made directly; from other threads it is marshalled
            // through the form, and errors are ignored. MakeInvisible, Enable and Disable follow
            // the same pattern.
            if (!r.InvokeRequired)
            {
                r.Checked = true;
                return;
            }
            try
            {
                f.Invoke(new MethodInvoker(() =>
                {
                    r.Checked = true;
                }));
            }
            catch
            {
                //ignore
            }
        }

        public static void MakeInvisible(Control c)
        {
            if (!c.InvokeRequired)
            {
                c.Visible = false;
                return;
            }
            try
            {
                f.Invoke(new MethodInvoker(() =>
                {
                    c.Visible = false;
                }));
            }
            catch
            {
                //ignore
            }
        }

        /// <summary>
        /// Always goes through f.Invoke, which runs the delegate at once when already on the UI
        /// thread.
        /// </summary>
        public static void MakeVisible(Control c)
        {
            try
            {
                f.Invoke(new MethodInvoker(() =>
                {
                    c.Visible = true;
                }));
            }
            catch
            {
                //ignore
            }
        }

        public static void Enable(Control c)
        {
            if (!c.InvokeRequired)
            {
                c.Enabled = true;
                return;
            }
            try
            {
                f.Invoke(new MethodInvoker(() =>
                {
                    c.Enabled = true;
                }));
            }
            catch
            {
                //ignore
            }
        }

        public static void Disable(Control c)
        {
            if (!c.InvokeRequired)
            {
                c.Enabled = false;
                return;
            }
            try
            {
                f.Invoke(new MethodInvoker(() =>
                {
                    c.Enabled = false;
                }));
            }
            catch
            {
                //ignore
            }
        }

        #endregion

        /// <summary>
        /// Uses the first screen whose working area contains the form's top-left corner. For a
        /// 1920x1040 area at (0,0) and an 800x600 form, the form moves to (560, 220). If no screen
        /// contains that corner, the form stays where it is.
        /// </summary>
        private static void CenterForm(System.Windows.Forms.Form yourForm)
        {
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.WorkingArea.Contains(yourForm.Location))
                {
                    int centerY = screen.WorkingArea.Height / 2;
                    int centerX = screen.WorkingArea.Width / 2;

                    int y = centerY + (screen.WorkingArea.Top) - yourForm.Height / 2;
                    int x = centerX + (screen.WorkingArea.Left) - yourForm.Width / 2;

                    yourForm.Location = new System.Drawing.Point(x, y);
                    return;
                }
            }
        } //Centers a form on the screen that holds its location
        #endregion
        #endregion
    }
}
