/*
 * Edits the acceleration settings of a connected sensor by binding labels, text boxes, radio
 * buttons and a trackbar to sensor registers, then marking the editable bindings for upload when
 * the user saves. EnterForm runs CheckOutputs first, which shows or hides the three output groups
 * and builds the trackbar's table of filter factors. SetControls runs next and registers the
 * bindings, some of which convert register text through this class's callbacks. GetN, SetN and
 * TrackBar1_Scroll index that table by trackbar position, so it must be built before they see a
 * nonzero position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Configurator.Core;


namespace QG40NConfiguratorTool
{
    public partial class AccelerationEditWindow : InterfaceFile
    {
        /// <summary>
        /// Filter factor values indexed by trackbar position, built in CheckOutputs; position 0
        /// holds the factor 0 and is shown as "Filter disabled".
        /// </summary>
        private List<float> trackBarPoints;

        public AccelerationEditWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// TrackBar1_Scroll ignores its arguments, so it is called with nulls just to refresh the
        /// cut-off label from the current trackbar position.
        /// </summary>
        public override void SetupWindow()
        {
            MainForm.Enable(CloseButton);       //always enabled
            MainForm.Enable(LoadFromFileButton);  //always enabled
            MainForm.Enable(SaveToFileButton);    //always enabled
            TrackBar1_Scroll(null, null);
            base.SetupWindow();
        }

        /// <summary>
        /// CheckOutputs must come first so the factor table and trackbar maximum exist before the
        /// bindings that call SetN and GetN are added.
        /// </summary>
        public override void EnterForm()
        {
            CheckOutputs();
            SetControls();
        }

        /// <summary>
        /// Clears the previous bindings before re-adding them, so repeated entries into the form do
        /// not register them twice.
        /// </summary>
        public void SetControls()
        {
            Clear();

            // The three function labels are input only and show the register value passed through
            // FunctionAxes.
            AddTextControl(FunctionName1Label, ReferenceHeader.Comp.registerList.MType1, ReferenceHeader.FunctionAxes, null, ControlFlow.cIn, "Function sw1 label");
            AddTextControl(FunctionName2Label, ReferenceHeader.Comp.registerList.MType2, ReferenceHeader.FunctionAxes, null, ControlFlow.cIn, "Function sw2 label");
            AddTextControl(FunctionName3Label, ReferenceHeader.Comp.registerList.MType3, ReferenceHeader.FunctionAxes, null, ControlFlow.cIn, "Function sw3 label");
            AddTextControl(AccelerationRangeTextBox, ReferenceHeader.Comp.registerList.accelerationRange, null, null, ControlFlow.cUpdateable, "acceleration range");

            // These bindings have no control; the register value is routed to the radio buttons on
            // read and rebuilt from them on save.
            AddTextControl(null, ReferenceHeader.Comp.registerList.outputDirection1, UpdateDirectionRadioButton1, SaveDirectionRadioButton1, ControlFlow.cUpdateable, "outputDirection 1");
            AddTextControl(null, ReferenceHeader.Comp.registerList.outputDirection2, UpdateDirectionRadioButton2, SaveDirectionRadioButton2, ControlFlow.cUpdateable, "outputDirection 2");
            AddTextControl(null, ReferenceHeader.Comp.registerList.outputDirection3, UpdateDirectionRadioButton3, SaveDirectionRadioButton3, ControlFlow.cUpdateable, "outputDirection 3");

            // The trackbar is set only from factor 1, while all three factors take their value
            // from GetN, so they are written with the same trackbar-derived value.
            AddTextControl(null, ReferenceHeader.Comp.registerList.staticFactor1, SetN, GetN, ControlFlow.cUpdateable, "Static filter factor 1");
            AddTextControl(null, ReferenceHeader.Comp.registerList.staticFactor2, null, GetN, ControlFlow.cUpdateable, "Static filter factor 2");
            AddTextControl(null, ReferenceHeader.Comp.registerList.staticFactor3, null, GetN, ControlFlow.cUpdateable, "Static filter factor 3");

            AddTextControl(UserFieldTextBox, iRegisterList.userInformation, ControlFlow.cUpdateable);

        }

        /// <summary>
        /// Trims the text and maps the integers 0 to 8 to axis names, any other integer to
        /// "Unknown"; non-numeric text comes back trimmed but otherwise unchanged, e.g. " 4 " gives
        /// "Y inclination" and "abc" gives "abc".
        /// </summary>
        public string FunctionAxes(string s)
        {
            s = s.Trim();
            string result = s;

            if (int.TryParse(s, out int value))
            {
                switch (value)
                {
                    case 0: result = "XY vertical"; break;
                    case 1: result = "XZ horizontal"; break;
                    case 2: result = "YZ horizontal"; break;
                    case 3: result = "X inclination"; break;
                    case 4: result = "Y inclination"; break;
                    case 5: result = "Z inclination"; break;
                    case 6: result = "X acceleration"; break;
                    case 7: result = "Y acceleration"; break;
                    case 8: result = "Z acceleration"; break;
                    default: result = "Unknown"; break;
                }
            }

            return result;
        }

        /// <summary>
        /// Report lines for this window; the filter state is read back from the label text, so
        /// "Filter disabled" yields the disabled line and "12.50Hz" yields "low pass filter:
        /// enabled (Frequency: 12.50Hz)".
        /// </summary>
        public override List<string> GetPDF()
        {
            List<string> strings = new List<string> { "TECHNICAL INFORMATION" };
            if (FilterCutOffFrequencyLabel.Text.Contains("disabled"))
            {
                strings.Add("low pass filter: disabled");
            }
            else
            {
                strings.Add("low pass filter: enabled (Frequency: " + FilterCutOffFrequencyLabel.Text + ")");
            }
            strings.Add("Zeroïng: enabled");
            strings.Add("");
            strings.Add("Acceleration range: " + MainForm.GetTextBoxText(AccelerationRangeTextBox) + "g");
            strings.Add("");
            return strings;
        }

        /// <summary>
        /// Shows the user field, shows and enables each output group only when MainForm reports
        /// that output as enabled, and rebuilds the filter factor table.
        /// </summary>
        private void CheckOutputs()
        {
            MainForm.ProbeRegister(iRegisterList.userInformation);

            MainForm.Enable(UserFieldTextBox);
            MainForm.MakeVisible(label18);
            MainForm.MakeVisible(UserFieldTextBox);

            if (MainForm.Output1Enabled)
            {
                MainForm.Enable(Output1GroupBox);
                MainForm.MakeVisible(Output1GroupBox);
            }
            else
            {
                MainForm.Disable(Output1GroupBox);
                MainForm.MakeInvisible(Output1GroupBox);
            }

            if (MainForm.Output2Enabled)
            {
                MainForm.Enable(Output2GroupBox);
                MainForm.MakeVisible(Output2GroupBox);
            }
            else
            {
                MainForm.Disable(Output2GroupBox);
                MainForm.MakeInvisible(Output2GroupBox);
            }

            if (MainForm.Output3Enabled)
            {
                MainForm.Enable(Output3GroupBox);
                MainForm.MakeVisible(Output3GroupBox);
            }
            else
            {
                MainForm.Disable(Output3GroupBox);
                MainForm.MakeInvisible(Output3GroupBox);
            }

            // The table starts at the factor for 0.01 and then steps the frequency up by 0.01 per
            // entry.
            int N = (int)GlobalMethods.FtoN(0.01F);

            trackBarPoints = new List<float>();
            trackBarPoints.Add(N);
            // The loop ends only when FtoN yields 0; that 0 is added as the final entry.
            while (N != 0)
            {
                // Rounding to two decimals keeps each step on a whole hundredth rather than
                // letting float error accumulate through repeated NtoF and FtoN conversions.
                N = (int)GlobalMethods.FtoN((float)Math.Round(GlobalMethods.NtoF(N) + 0.01, 2));
                trackBarPoints.Add(N);
            }
            // Reversing puts the 0 factor at index 0 and the factor for 0.01 at the last index.
            trackBarPoints.Reverse();


            try
            {
                // The maximum is set on the UI thread through MainForm.f; Count - 1 keeps every
                // trackbar position a valid index into the table, and a disposed form is ignored.
                MainForm.f.Invoke(new MethodInvoker(() =>
                {
                    trackBar1.Maximum = trackBarPoints.Count - 1;
                }));
            }
            catch (ObjectDisposedException) {}
        }


        /// <summary>
        /// Checks the acceleration range against the connected sensor's maximum range and runs the
        /// step check; on success it locks the navigation buttons, flags every updateable binding
        /// whose control is absent or enabled, and starts the upload with that count.
        /// </summary>
        private void SaveToSensorButton_Click(object sender, EventArgs e)
        {
            bool validToSave = true;
            int numberToUpdate = 0;

            MaximumValueExceededError maxError = new MaximumValueExceededError(MainForm.UpdateTextBox, MainForm.GetTextBoxText);
            maxError.AddControl(AccelerationRangeTextBox, "Acceleration range output 1");
            maxError.MaxValue = ReferenceHeader.connectedSensor.maxMeasuringRange;

            NotDivisibleError stepError = new NotDivisibleError(MainForm.UpdateTextBox, MainForm.GetTextBoxText);
            stepError.StepSize = 22;

            // The non-short-circuit & makes both checks run, so both can report their errors in
            // the same pass.
            if (validToSave & stepError.CheckErrors() & maxError.CheckErrors())
            {
                MainForm.Disable(CloseButton);
                MainForm.Disable(LoadFromFileButton);
                MainForm.Disable(SaveToFileButton);

                foreach (TextControl textControl in TextControls)
                {
                    // Bindings without a control, such as the radio-button and filter-factor ones,
                    // always count as enabled and are uploaded even when their output group is
                    // hidden.
                    bool textControlEnabled = (textControl.target == null);
                    if (!textControlEnabled) textControlEnabled |= textControl.target.Enabled;
                    if (textControl.flow == ControlFlow.cUpdateable)
                    {
                        if (textControlEnabled)
                        {
                            textControl.canUpload = true;
                            numberToUpdate++;
                        }
                    }
                }


                Progress.SetProgressBar(Progress.saving);
                MainForm.DataUploadStarted(numberToUpdate);
            }
            else
            {
                Progress.SetProgressBar(Progress.savingStopped);
            }
        }

        private void SaveToFileButton_Click(object sender, EventArgs e)
        {
            FileSaverAndLoader.OpenSelectionBox();
        }
        /// <summary>
        /// RefreshControls pushes the loaded values into the window's controls.
        /// </summary>
        private void LoadFromFileButton_Click(object sender, EventArgs e)
        {
            FileSaverAndLoader.UploadText();
            MainForm.RefreshControls();
        }


        /// <summary>
        /// Returns to the summary window without saving anything.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            MainForm.SetWindow(MainForm.WindowType.sumWindow);
        }


        /// <summary>
        /// Converts the trackbar position into the stored factor by indexing the table; the
        /// argument is ignored, and position 0 gives "0".
        /// </summary>
        public string GetN(string dummy)
        {
            int value = MainForm.GetTrackBarValue(trackBar1);
            return trackBarPoints.ElementAt(value).ToString();
        }

        /// <summary>
        /// Walks the table comparing each entry's distance to the read value against the previous
        /// entry's distance (closest starts at 100), keeping the last index where the distance
        /// shrank, and moves the trackbar there; non-integer input moves it to 0, which shows as
        /// filter disabled.
        /// </summary>
        public string SetN(string input)
        {
            if (int.TryParse(input, out int value))
            {
                float closest = 100;
                int closestPoint = 0;
                for (int i = 0; i < trackBarPoints.Count; i++)
                {
                    float dif = Math.Abs(((int)trackBarPoints.ElementAt(i)) - value);
                    if (dif < closest)
                    {
                        closestPoint = i;
                    }
                    closest = dif;
                }
                value = closestPoint;
            }
            else
            {
                value = 0;
            }
            MainForm.UpdateTrackbar(trackBar1, value);

            return "";
        }

        /// <summary>
        /// Any input containing "0" selects normal output 1, otherwise inverted; for example "10"
        /// selects normal, and an input with no "0" selects inverted. The change runs on the UI
        /// thread, and a disposed window is ignored.
        /// </summary>
        public string UpdateDirectionRadioButton1(string input)
        {
            if (input.Contains("0"))
            {
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        Out1TypeNormalRadioButton.Checked = true;
                    }));
                }
                catch (ObjectDisposedException) { }
            }
            else
            {
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        Out1TypeInvRadioButton.Checked = true;
                    }));
                }
                catch (ObjectDisposedException) { }
            }
            return "";
        }

        /// <summary>
        /// Returns "0" for normal and "1" otherwise, matching how UpdateDirectionRadioButton1 reads
        /// the register.
        /// </summary>
        public string SaveDirectionRadioButton1(string dummy)
        {
            string input = "1";
            if (Out1TypeNormalRadioButton.Checked)
            {
                input = "0";
            }
            return input;
        }

        /// <summary>
        /// Same mapping as UpdateDirectionRadioButton1, applied to output 2.
        /// </summary>
        public string UpdateDirectionRadioButton2(string input)
        {
            if (input.Contains("0"))
            {
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        Out2TypeNormalRadioButton.Checked = true;
                    }));
                }
                catch (ObjectDisposedException) { }
            }
            else
            {
                try
                { 
                    this.Invoke(new MethodInvoker(() =>
                    {
                        Out2TypeInvRadioButton.Checked = true;
                    }));
                }
                catch (ObjectDisposedException) { }
            }
            return "";
        }

        /// <summary>
        /// Same encoding as SaveDirectionRadioButton1, for output 2.
        /// </summary>
        public string SaveDirectionRadioButton2(string dummy)
        {
            string input = "1";
            if (Out2TypeNormalRadioButton.Checked)
            {
                input = "0";
            }
            return input;
        }

        /// <summary>
        /// Same mapping as UpdateDirectionRadioButton1, applied to output 3.
        /// </summary>
        public string UpdateDirectionRadioButton3(string input)
        {
            if (input.Contains("0"))
            {
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        Out3TypeNormalRadioButton.Checked = true;
                    }));
                }
                catch (ObjectDisposedException) { }
            }
            else
            {
                try
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        Out3TypeInvRadioButton.Checked = true;
                    }));
                }
                catch (ObjectDisposedException) { }
            }
            return "";
        }

        /// <summary>
        /// Same encoding as SaveDirectionRadioButton1, for output 3.
        /// </summary>
        public string SaveDirectionRadioButton3(string dummy)
        {
            string input = "1";
            if (Out3TypeNormalRadioButton.Checked)
            {
                input = "0";
            }
            return input;
        }

        /// <summary>
        /// Returns the negated parsed value, e.g. "2.5" gives "-2.5"; unparseable text is treated
        /// as 0.
        /// </summary>
        public string CalculateSetPointMinOut(string s)
        {
            float.TryParse(s, out float input);
            return (-input).ToString();
        }

        /// <summary>
        /// Returns the parsed value re-formatted as text; unparseable text is treated as 0.
        /// </summary>
        public string CalculateSetPointMaxOut(string s)
        {
            float.TryParse(s, out float input);
            return input.ToString();
        }

        /// <summary>
        /// Averages the absolute values of the two DAC registers, e.g. -100 and 300 give 200;
        /// unparseable values count as 0.
        /// </summary>
        public string CalculateSetPointA(string dummy)
        {
            string a = MainForm.ReadRegister(ReferenceHeader.Comp.registerList.DACValueMinA);
            string b = MainForm.ReadRegister(ReferenceHeader.Comp.registerList.DACValueMaxA);
            float.TryParse(a, out float aF);
            float.TryParse(b, out float bF);

            return ((Math.Abs(aF) + Math.Abs(bF)) / 2).ToString();
        }

        /// <summary>
        /// Same calculation as CalculateSetPointA, using the B registers.
        /// </summary>
        public string CalculateSetPointB(string dummy)
        {
            string a = MainForm.ReadRegister(ReferenceHeader.Comp.registerList.DACValueMinB);
            string b = MainForm.ReadRegister(ReferenceHeader.Comp.registerList.DACValueMaxB);
            float.TryParse(a, out float aF);
            float.TryParse(b, out float bF);

            return ((Math.Abs(aF) + Math.Abs(bF)) / 2).ToString();
        }

        

        /// <summary>
        /// Shows "Filter disabled" at position 0; otherwise it converts the table entry back to a
        /// frequency and shows it with two decimals and "Hz".
        /// </summary>
        private void TrackBar1_Scroll(object sender, EventArgs e)
        {
            string text = "Filter disabled";
            int value = MainForm.GetTrackBarValue(trackBar1);
            if (value != 0)
            {
                text = GlobalMethods.NtoF((int)trackBarPoints.ElementAt(value)).ToString("N2") + "Hz";
            }
            MainForm.UpdateTextBox(FilterCutOffFrequencyLabel, text);
        }
    }
}
