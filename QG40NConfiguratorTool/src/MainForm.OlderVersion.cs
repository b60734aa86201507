/*
 * Runs a configurator window for a sensor reached through a dongle. A background thread started on
 * load polls dongle and sensor presence, identifies the sensor, and switches one UI panel between
 * the main status screen, a summary screen and a configure screen. Static wrappers around one
 * shared DongleInterface read and write registers, scale values by each register's factor and turn
 * null or echoed reads into empty strings. On the other screens the loop walks the active
 * TextControls list: it reads values into controls after each window change, and it writes edited
 * values back once DataUploadStarted sets a pending count. Static flags tie the loop to screen
 * changes and uploads, and every control access from the loop thread is invoked through the form
 * instance f.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DongleCommunication;
using System.Diagnostics;
using System.Reflection;
using QG40NConfiguratorTool.Properties;
using System.Threading;
using System.Globalization;
using NLog;
using NLog.Config;

namespace QG40NConfiguratorTool
{
    //main form containing all possible controls and cables to switching to either separate forms with change in splash image, these separate form with each represent the functionality of a certain sensor or just for testing particular signals
    public class MainForm : Form
    {
        //device
        static DongleInterface iDongle;

        //shared fields
        public enum WindowType
        {
            /// <summary>
            /// mainWindow shows the status control MW; the other two show user controls from
            /// ReferenceHeader.Comp, and the loop forces a return to mainWindow whenever dongle or
            /// sensor is missing.
            /// </summary>
            mainWindow,
            sumWindow,
            configureWindow
        }
        //reference to self
        public static MainWindow MW;//mainwindow user-control
        /// <summary>
        /// Set by the constructor; every display helper calls Invoke on this instance to reach the
        /// UI thread from the loop thread.
        /// </summary>
        public static MainForm f;//mainform
        /// <summary>
        /// Refreshed from the assembly file version on each DisplayDongleVersion call and keeps
        /// "N/A" until the first one.
        /// </summary>
        public static string currentSoftwareVersion = "N/A";

        /// <summary>
        /// Written by SetWindow and read on each loop pass to choose between MainWindowLoop and the
        /// text control branch.
        /// </summary>
        public static WindowType currentWindow;
        /// <summary>
        /// Number of identification attempts made by one InitSensor call.
        /// </summary>
        public static int SENSOR_ANALYSIS_TRIES = 3;
        /// <summary>
        /// While false, the next TextControlLoop pass reads every cUpdateable control from the
        /// device and the loop calls LoadWindow; it becomes true only after a pass with no counted
        /// sensor disconnects, and a window change or RefreshControls clears it again.
        /// </summary>
        public static bool textInit = false;
        /// <summary>
        /// Set at the start of each TextControlLoop pass and cleared by UpdateFields and
        /// RefreshControls; a pass stops at the next control once it sees false, so a window change
        /// aborts the rest of the list.
        /// </summary>
        public static bool enteredLoop = false;
        /// <summary>
        /// Set by SetWindow; the next loop pass turns it into textInit = false so the new screen is
        /// read fresh.
        /// </summary>
        public static bool windowChanged = false;
        /// <summary>
        /// Logical AND of every write result since DataUploadStarted, which resets it to true.
        /// </summary>
        public static bool writingSuccesfull = false;
        /// <summary>
        /// Number of writes still pending; each write attempt lowers it by one, and reaching 0
        /// during an upload triggers the error check and reload in LogicLoop.
        /// </summary>
        public static int textUpdateCounter = 0;
        /// <summary>
        /// Recomputed from textUpdateCounter before each TextControlLoop pass, so it is still true
        /// in the pass that brings the counter to 0, which is what lets the completion block run.
        /// </summary>
        public static bool isUpdating = false;
        /// <summary>
        /// Latest presence results sampled by LogicLoop and used by MainWindowLoop in the same
        /// pass.
        /// </summary>
        static bool dongle = false;
        static bool sensor = false;

        /// <summary>
        /// Counts failed identification rounds on the main screen; it is reset to 0 when a sensor
        /// is recognized.
        /// </summary>
        public int nameAttemptCounter;

        public static bool Output1Enabled = false;
        public static bool Output2Enabled = false;
        public static bool Output3Enabled = false;
        public static bool Inverse1 = false;
        public static bool Inverse2 = false;
        public static bool Inverse3 = false;

        #region Public Functions

        //returns the version of the software tool
        public static string GetVersion()
        {
            // File version of the running executable, used in the window title.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        //returns the sensor version
        public static string GetSensorVersion()
        {
            // The sensor is put into factory mode before its version is read.
            iDongle.SetFactoryMode();
            return iDongle.GetSensorVersion();
        }

        //returns if the dongle is connected
        public static bool CheckDongle()
        {
            return iDongle.DongleConnected;
        }

        //sets the sensor ADC type
        public static bool SetSensorADCType(int type)
        {
            // Reports true whatever the dongle call does.
            iDongle.SetSensorADCType(type);
            return true;
        }

        //returns if a sensor is connected to the dongle
        public static bool CheckSensor()
        {
            return iDongle.SensorConnected;
        }

        //reads out a specified register from the sensor via dongle
        public static string ReadRegister(REG reg)
        {
            // A null register gives an empty string, the same result as a discarded read, so
            // callers treat both as having no value.
            if (reg == null)
                return "";

            String returnString = "";

            // TrimStart with an empty array removes leading whitespace.
            returnString = iDongle.ReadRegister(reg.register).TrimStart(Array.Empty<char>());

            // Scaled registers are multiplied by their factor and shown with one decimal in the
            // current culture; for example factor 0.1 and raw "235" give 23.5 and "23.5". Text
            // that does not parse is returned unscaled.
            if (reg.factor != 1)
            {
                // The comma is replaced so a reply such as "23,5" still parses under the invariant
                // culture.
                returnString = returnString.Replace(',', '.');
                if (float.TryParse(returnString, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out float doubleString))
                {
                    doubleString *= reg.factor;
                    returnString = doubleString.ToString("F1");
                }
            }
            // A reply containing "r" followed by the register number is discarded and returned as
            // empty.
            if (returnString.Contains("r" + reg.register))
            {
                returnString = "";
            }
            return returnString;
        }

        //checks if a register is valid
        public static bool ProbeRegister(REG reg) 
        {
            return iDongle.ProbeRegister(reg.register);
        }

        //writes a specified register with specifed value via dongle 
        public static bool WriteRegister(REG reg, string value)
        {
            // Read-only registers are never sent and report false.
            bool returnValue = false;

            if (!reg.readOnly)
            {
                // Reverse of the scaling in ReadRegister, with factor 0 excluded so no division by
                // zero occurs; for example factor 0.1 and input "23.5" give 235. Math.Round rounds
                // halves to even, and text that does not parse is sent unchanged.
                if (reg.factor != 1 && reg.factor != 0)
                {
                    // convert in the opposite way of the ReadRegister function
                    value = value.Replace(',', '.');
                    if (float.TryParse(value, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out float doubleString))
                    {
                        doubleString /= reg.factor;
                        value = Math.Round(doubleString).ToString();
                    }
                }
                returnValue = iDongle.WriteRegister(reg.register, value);
            }

            return returnValue;
        }

        public static bool GetSwitchState(int switchNo) 
        {
            // Pass-through to the dongle for the given switch number.
            return iDongle.GetSwitchState(switchNo);
        }

        public static void SetFactoryMode()
        {
            iDongle.SetFactoryMode();
        }

        //returns a boolean that indicates if TareOnStartup is enabled
        public static bool CheckZeroEnabled()
        {
            bool zerovalue = false;

            // Any reply containing the digit 1 counts as enabled, so "10" or "21" also give true;
            // an empty or discarded read gives false.
            if (ReadRegister(iRegisterList.zeroEnabled).Contains("1"))
            {
                zerovalue = true;
            }

            return zerovalue;
        }

        //check if any sensor disconnects have occured since the last time
        public static bool CheckIfDongleStable()
        {
            // True only while the dongle's sensor disconnect counter is zero.
            return iDongle.SensorDisconnectCounter == 0;
        }

        //performs zeroing of the sensor
        public static void PerformZero()
        {
            // The progress bar shows zeroing during the blocking dongle call and done afterwards;
            // the message box then blocks the calling thread until it is closed.
            Progress.SetProgressBar(Progress.zeroing);
            string completeFeedbackString = "Zeroing done";
            // The zeroing time comes from the register list of the component selected in
            // ReferenceHeader.
            iDongle.PerformZero(ReferenceHeader.Comp.registerList.zeroTime);
            Progress.SetProgressBar(Progress.done);
                          
            MessageBox.Show(completeFeedbackString, "Zeroing message", MessageBoxButtons.OK);
        }

        public static string GetVersionNumber()
        {
            return iDongle.GetVersionNumber();
        }

        #endregion

        #region Public Functions FormManager

        /// <summary>
        /// MW, f and iDongle are assigned before InitializeComponent wires the Load handler that
        /// starts the loop thread, which uses all three.
        /// </summary>
        public MainForm()
        {
            MW = new MainWindow();//create new User-control
            f = this;//reference to self
            iDongle = new DongleInterface();
            
            //draw main controls on form
            InitializeComponent();

            //setup mainwindow
            currentWindow = WindowType.mainWindow;
            // The location of the NormalScreenLabel label sets the form size, with its X used as
            // width and its Y as height.
            Size s = new Size
            {
                Width = NormalScreenLabel.Location.X,
                Height = NormalScreenLabel.Location.Y
            };
            f.Size = s;
            // Centering happens only after the size is set, because CenterForm uses the form's
            // height and width.
            CenterForm(this);
        }

        public static void UpdateFields()
        {
            // Clearing enteredLoop makes a running TextControlLoop pass stop at its next control,
            // and it blocks LoadWindow until a new pass sets the flag again.
            MainForm.enteredLoop = false;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            //setup application at current version            
            SetWindow(WindowType.mainWindow);
            // An empty version string leaves the dongle version out of the title.
            DisplayDongleVersion("");

            //note this thread stops if the form stops
            var t = new Thread(LogicLoop)
            {
                IsBackground = true
            };
            // The loop thread is a background thread, so it does not keep the process alive once
            // the foreground threads end.
            t.Start();
        }

        private static void MainForm_Close(object sender, EventArgs e)
        {
            // Releases the dongle when the form closes.
            iDongle.Close();
        }

        //slow loop that does stuff that does not require realtime
        public static void LogicLoop()
        {
            // The loop never sleeps except for 200 ms after a forced return to the main screen, so
            // the blocking time of the dongle calls sets its pace.
            while(true)
            {
                //force a dongle check, in case the dongle device was not found
                iDongle.ForceDongleCheck();

                // Presence is sampled once per pass and stored for MainWindowLoop.
                dongle = CheckDongle();
                sensor = CheckSensor();

                // A window change makes the new screen's values load from the device again.
                if (windowChanged)
                {
                    textInit = false;
                    windowChanged = false;
                }

                //check in every window if no sensor is connected
                if (currentWindow != WindowType.mainWindow && (!sensor || !dongle))
                {
                    // Losing dongle or sensor on any other screen returns to the main status
                    // screen.
                    SetWindow(WindowType.mainWindow);
                    Thread.Sleep(200);
                }

                if (currentWindow == WindowType.mainWindow)
                {
                    MainWindowLoop();
                }
                else
                {
                    // isUpdating follows the pending write count here, before TextControlLoop can
                    // lower it.
                    if (textUpdateCounter > 0)
                    {
                        isUpdating = true;
                    }
                    else
                    {
                        isUpdating = false;
                    }    

                    //update values
                    if (ReferenceHeader.TextControls != null)
                    {
                        // The list is null until a screen has assigned one.
                        TextControlLoop();
                    }

                    if (enteredLoop) //only fire once per screen, has to be pushed high by something
                    {
                        //update windows content if there were some changes
                        if (!textInit)
                        {
                            // LoadWindow runs only when the screen has not yet been loaded, and
                            // only after at least one TextControlLoop pass has started without a
                            // later abort.
                            LoadWindow();
                        }
                        //wait for everything to come back to normal, if a sensor disconnect occurred.
                        if (iDongle.SensorDisconnectCounter == 0)
                        {
                            // If disconnects are still counted, textInit stays false and the next
                            // pass reads and loads again.
                            textInit = true;
                        }
                    }

                    if (isUpdating)
                    {
                        // Completion of an upload: the counter reached 0 while this pass still
                        // counted as updating. A message is shown if any write failed, then
                        // LoadWindow reloads the screen through its isUpdating branch.
                        if (textUpdateCounter == 0)
                        {
                            if (!writingSuccesfull)
                            {
                                MessageBox.Show("One or more settings failed to be written correctly.", "Writing error", MessageBoxButtons.OK);
                            }
                            LoadWindow();
                        }
                    }
                }
            }
        }

        public static void TextControlLoop()
        {
            // Marks a pass in progress; ToList iterates over a copy, so a new TextControls list
            // assigned by SetWindow does not disturb this pass.
            enteredLoop = true;
            //do an (update) read/ and possibly write to and from device, if something changed
            foreach (TextControl textControl in ReferenceHeader.TextControls.ToList())
            {
                string readString = "empty";

                //break in case of a window change
                if (!enteredLoop)
                    break;

                if (textControl != null)
                {
                    // A control whose target is disabled is never uploaded.
                    if (textControl.target != null && !textControl.target.Enabled)
                    {
                        textControl.canUpload = false;
                    }

                    // Input controls are read on every pass; an empty read leaves the box
                    // unchanged.
                    if (textControl.flow == ControlFlow.cInput_1)
                    {
                        readString = ReadRegister(textControl.register);
                        //use a special function if required
                        if (textControl.inFunction != null)
                        {
                            readString = textControl.inFunction(readString);
                        }
                        if (readString != "")
                        {
                            // Whole numbers gain one decimal, so "5" becomes "5.0", and the
                            // register unit is appended; parsing here uses the current culture.
                            if (float.TryParse(readString, out float readFloat) && readFloat % 1 == 0)
                            {
                                readString = readFloat.ToString("F1");
                            }
                            if (textControl.register != null)
                            {
                                readString += textControl.register.unit;
                            }
                            UpdateTextBox(textControl.target, readString);
                        }
                    }
                    // Updateable controls are read only while the screen is not yet loaded; after
                    // that they are only written.
                    if (textControl.flow == ControlFlow.cUpdateable)
                    {
                        if (!textInit)
                        {
                            readString = ReadRegister(textControl.register).Trim();
                            //use a special function if required
                            if (textControl.inFunction != null)
                            {
                                readString = textControl.inFunction(readString);
                            }
                            // Here only fractional values are reformatted, so "23.46" becomes
                            // "23.5" and "5" stays "5"; unlike the input branch, an empty read
                            // still sets the box, leaving only the unit.
                            if (float.TryParse(readString, out float readFloat) && readFloat % 1 != 0)
                            {
                                readString = readFloat.ToString("F1");
                            }
                            if (textControl.register != null)
                            {
                                readString += textControl.register.unit;
                            }
                            UpdateTextBox(textControl.target, readString);
                        }
                        else if (textControl.canUpload && textUpdateCounter > 0)
                        {
                            bool tempWrite = true;
                            if (textControl.target != null)
                            {
                                // write new values if the destination has a new value
                                if (textControl.outFunction == null)
                                {
                                    // Without an outFunction the box text is written as typed.
                                    tempWrite = WriteRegister(textControl.register, textControl.target.Text);
                                }
                                else
                                {
                                    // The outFunction turns the shown text into the value to
                                    // write.
                                    tempWrite = WriteRegister(textControl.register, textControl.outFunction(textControl.target.Text));
                                }
                                // canUpload is cleared after one write, so each control writes at
                                // most once per upload.
                                textControl.canUpload = false;
                            }
                            else
                            {
                                // for certain "invisible"/internal registers, the target may be a dummy, but the outFunction may actually inforce the written register, without actual text in the destination textcontrol, use empty string in this case.
                                tempWrite = WriteRegister(textControl.register, textControl.outFunction(""));
                            }
                            // One failed write makes the whole upload count as failed.
                            writingSuccesfull &= tempWrite;

                            // Every attempt, failed or not, lowers the counter, so the count given
                            // to DataUploadStarted has to match the number of writes expected; if
                            // it is too high the completion block never runs.
                            textUpdateCounter--;
                        }
                    }
                }
            }
        }

        public static void LoadWindow()
        {
            // During an upload the current screen is rebuilt through SetWindow; otherwise only the
            // configure screen's setup runs in this branch.
            if (isUpdating)
            {
                SetWindow(currentWindow);
            }
            //there is a window to configure
            else if (currentWindow == WindowType.configureWindow)
            {
                ReferenceHeader.Comp.configureInterfaceFile.SetupWindow();
            }
            //there is a winow to show
            if (currentWindow == WindowType.sumWindow)
            {
                // This is a separate if, so the summary setup also runs after the SetWindow
                // rebuild during an upload.
                ReferenceHeader.Comp.summaryInterfaceFile.SetupWindow();
            }
        }

        public static bool InitSensor()
        {
            Logger logger = LogManager.GetCurrentClassLogger();

            bool found = false;
            // Stops at the first success; for example two failures then a success log two warnings
            // and return true.
            for (int i = 0; i < SENSOR_ANALYSIS_TRIES && !found; i++)
            {
                found = ReferenceHeader.IdentifySensor();
                if (!found) { logger.Warn("Sensor name not recognized!"); }
            }

            return found;
        }


        //start live update with desired count
        public static void DataUploadStarted(int textControlNumber)
        {
            // For example, DataUploadStarted(3) lets three write attempts happen, after which
            // LogicLoop reports and reloads.
            isUpdating = true;
            writingSuccesfull = true;
            textUpdateCounter = textControlNumber;
        }

        //only called when mainWindow is active
        public static void MainWindowLoop()
        {
            // Identification runs on every pass while both devices are present and the main screen
            // is shown.
            if (dongle && sensor)
            {
                SetFactoryMode();
                Progress.SetProgressBar(Progress.searching);

                if (!InitSensor())
                {
                    //after five sensor init tries, notify user that connected sensor is not recognized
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
                    MW.ChangeState("Sensora 1-wire Configurator");
                    // After a successful identification the title shows the dongle version as
                    // well.
                    DisplayDongleVersion(iDongle.GetVersionNumber());
                    f.nameAttemptCounter = 0;
                    // Switching to the summary screen runs InitSensor once more before the screen
                    // is shown, and the ADC type is set only afterwards.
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
                // The stored sensor identity is cleared while no sensor is attached.
                ReferenceHeader.ResetSensor();
                MW.ChangeState("Waiting for sensor");
            }

            //reset the dongle
            iDongle.ResetDongle();
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, positions and images come from the form's resource file through ApplyResources;
        /// the handlers at the end connect Load to MainForm_Load and FormClosed to MainForm_Close.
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
            this.pbar1.BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(118)))), ((int)(((byte)(191)))));
            resources.ApplyResources(this.pbar1, "pbar1");
            this.pbar1.Name = "pbar1";
            this.pbar1.TopColor = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(157)))), ((int)(((byte)(210)))));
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

        private Button LogButton;
        private RichTextBox DebugUSBTextBox;
        private Button LedButton;
        private Button PowerButton;
        public Label MainFeedbackTextLabel;
        /// <summary>
        /// Host panel whose single child is replaced by ChangeUIContainer on every window switch.
        /// </summary>
        private Panel UIContainer;
        private Button ClearButton;
        private Button CloseButton;
        private Label label1;
        private TextBox RegisterTextBox;
        private TextBox ValueTextBox;
        private Label label2;
        private Button WriteButton;
        private Button ReadButton;
        private GroupBox groupBox1;
        /// <summary>
        /// Its location is used by the constructor to set the form size.
        /// </summary>
        private Label NormalScreenLabel;
        private Label DebugScreenLabel;
        public CustomPbar.Pbar pbar1;
        #endregion

        //**Display related functions**
        #region Display functions

        //two function to modify GUI componetens of a different thread,

        //read the content of a control via invoke on the main thread
        public static string GetTextBoxText(Control c)
        {
            // Invoke waits for the UI thread, so the read value is available on return; a null
            // control gives "" and a disposed form gives "Invalid Conversion".
            string returnValue = "";
            if (c != null)
            {
                //make invoke to change it from this thread
                try
                {
                    f.Invoke(new MethodInvoker(delegate
                    {
                        returnValue = c.Text;
                    }));

                }
                catch (ObjectDisposedException)
                {
                    returnValue = "Invalid Conversion";
                }
            }
            return returnValue;
        }

        public static int GetTrackBarValue(TrackBar t)
        {
            // Returns 0 if the form has already been disposed.
            int currentBarValue = 0;
            try
            {
                f.Invoke(new MethodInvoker(delegate
                {
                    currentBarValue = t.Value;
                }));
            }
            catch (ObjectDisposedException)
            {
            }
            return currentBarValue;
        }

        //display the software tool [SW-version] and the dongle hardware version [HW-version] in the corner of the software
        public static void DisplayDongleVersion(string dongleVersion)
        {
            // The dongle version is appended only when it is non-empty and parses as a number, so
            // "1.2" is shown while "" gives the plain title.
            try
            {
                currentSoftwareVersion = GetVersion();
                f.Invoke(new MethodInvoker(delegate
                {
                    if (dongleVersion != "" && float.TryParse(dongleVersion, out _))
                    {
                        f.Text = "Sensora Configurator V"+ currentSoftwareVersion + "; Dongle version: " + dongleVersion;
                    }
                    else
                    {
                        f.Text = "Sensora Configurator V" + currentSoftwareVersion;
                    }
                }));
            }
            catch (ObjectDisposedException)
            {
            }
        }

        //change the content of a table cell
        public static void UpdateTextBox(Control c, string newText)
        {
            // A null control is ignored; Invoke throws InvalidOperationException when the form has
            // no window handle yet, and that case and a disposed form drop the update without an
            // error.
            if (c != null)
            {
                try
                {
                    f.Invoke(new MethodInvoker(delegate
                    {
                        c.Text = newText;
                    }));
                }
                catch (ObjectDisposedException)
                {

                }
                catch (InvalidOperationException)
                {
                    //requested operation invalid
                    //probably shouldnt be concerned
                }
            }
        }

        public static void UpdateTrackbar(TrackBar b, int newValue)
        {
            try
            {
                f.Invoke(new MethodInvoker(delegate
                {
                    // Values outside the track bar range are ignored; with range 0 to 10, a value
                    // of 12 leaves the bar unchanged.
                    if (b.Minimum <= newValue && newValue <= b.Maximum)
                    {
                        b.Value = newValue;
                    }
                }));
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                //requested operation invalid
                //probably shouldnt be concerned
            }
        }

        public static void UpdateNumeric(NumericUpDown b, int newValue)
        {
            try
            {
                f.Invoke(new MethodInvoker(delegate
                {
                    // Assigns the value without the range check that UpdateTrackbar applies.
                    b.Value = newValue;
                }));
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                //requested operation invalid
                //probably shouldnt be concerned
            }
        }

        //change state of main window, switch from mainWindow to desired window
        public static void SetWindow(WindowType newWindow)
        {
            // The window type and windowChanged are set first, so the next loop pass reloads this
            // screen.
            currentWindow = newWindow;
            windowChanged = true;

            if (newWindow != WindowType.mainWindow)
            {
                // Only the two sensor screens show the loading progress.
                Progress.SetProgressBar(Progress.loading);
            }

            if (newWindow == WindowType.mainWindow) //mainWindow
            {
                ChangeUIContainer(MW);
            }
            else if (newWindow == WindowType.configureWindow) //configure through I2C
            {
                
                // The screen's controls are hidden before it is shown, and its TextControls list
                // becomes the one the loop works through.
                ReferenceHeader.Comp.configureInterfaceFile.HideControls();
                ChangeUIContainer(ReferenceHeader.Comp.configureInterfaceFile);
                ReferenceHeader.TextControls = ReferenceHeader.Comp.configureInterfaceFile.TextControls;
            }
            else if (newWindow == WindowType.sumWindow)//config / summary general
            {
                // The sensor is identified again before the summary controls are shown.
                InitSensor();
                ReferenceHeader.Comp.summaryInterfaceFile.HideControls();
                ChangeUIContainer(ReferenceHeader.Comp.summaryInterfaceFile);
                ReferenceHeader.TextControls = ReferenceHeader.Comp.summaryInterfaceFile.TextControls;
            }
            // Any TextControlLoop pass still running on the old list stops at its next control.
            UpdateFields();
        }

        //change panel that stores for example the mainwindow UI to summary window, change and refresh if it is not the same panel that was already there
        public static void ChangeUIContainer(UserControl UserControlType)
        {
            try
            {
                // The old child is removed before the new one is added, and any exception from
                // Invoke is swallowed.
                f.Invoke(new MethodInvoker(delegate
                {
                    f.UIContainer.Controls.Clear();
                    f.UIContainer.Controls.Add(UserControlType);
                    f.UIContainer.Invalidate();
                }));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Makes the next loop pass reread the current screen; the configure screen hides its
        /// controls first.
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
            // On the UI thread the change is made directly; from any other thread it goes through
            // f.Invoke, and failures are swallowed.
            if (r.InvokeRequired)
            {
                try
                {
                    f.Invoke(new MethodInvoker(delegate
                    {
                        r.Checked = true;
                    }));
                }
                catch
                {
                }
            }
            else
            {
                r.Checked = true;
            }
        }

        public static void MakeInvisible(Control c)
        {
            if (c.InvokeRequired)
            {
                try
                {
                    f.Invoke(new MethodInvoker(delegate
                    {
                        c.Visible = false;
                    }));
                }
                catch
                {
                }
            }
            else
            {
                c.Visible = false;
            }
        }

        /// <summary>
        /// This helper always goes through Invoke, even on the UI thread.
        /// </summary>
        public static void MakeVisible(Control c)
        {
            try
            {
                f.Invoke(new MethodInvoker(delegate
                {
                    c.Visible = true;
                }));
            }
            catch
            {
            }
        }

        public static void Enable(Control c)
        {
            if (c.InvokeRequired)
            {
                try
                {
                    f.Invoke(new MethodInvoker(delegate
                    {
                        c.Enabled = true;
                    }));
                }
                catch
                {
                }
            }
            else
            {
                c.Enabled = true;
            }
        }

        public static void Disable(Control c)
        {
            if (c.InvokeRequired)
            {
                try
                {
                    f.Invoke(new MethodInvoker(delegate
                    {
                        c.Enabled = false;
                    }));
                }
                catch
                {
                }
            }
            else
            {
                c.Enabled = false;
            }
        }

        /// <summary>
        /// Centers the form on the first screen whose working area contains its current location;
        /// if no screen contains it, the form stays put. For a working area at 0,0 of 1920×1040 and
        /// a form of 800×600, the new location is X = 960 − 400 = 560 and Y = 520 − 300 = 220.
        /// </summary>
        private static void CenterForm(Form yourForm)
        {
            foreach (var screen in Screen.AllScreens)
            {
                var workingArea = screen.WorkingArea;
                if (workingArea.Contains(yourForm.Location))
                {
                    int screenCenterH = workingArea.Height / 2;
                    int screenCenterW = workingArea.Width / 2;

                    int frmCenterH = screenCenterH + workingArea.Top - yourForm.Height / 2;
                    int frmCenterW = screenCenterW + workingArea.Left - yourForm.Width / 2;

                    yourForm.Location = new Point(frmCenterW, frmCenterH);
                    break;
                }
            }
        }

        #endregion

        
    }
}
