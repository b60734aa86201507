/*
 * Edits the alarm and filter settings of a sensor with up to three switch outputs. On each entry
 * the form reads the output-mode registers to show or hide each output's group. It also builds the
 * table of filter steps behind the trackbar, then rebinds every register to a control or to a
 * value-producing method. The warning setpoint, hysteresis and delay registers have no control of
 * their own: their values are copied from the matching alarm text boxes. The three static filter
 * factors all take the trackbar's current step. Saving to the sensor first runs range and step
 * checks on the alarm and delay boxes, then flags each updateable entry whose control is enabled,
 * or that has no control, for upload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Configurator.Core;
using QG40NConfiguratorTool.dataDefinitions;

namespace QG40NConfiguratorTool
{
    public partial class TiltAccelerationEditWindow : InterfaceFile
    {
        /// <summary>
        /// Set by CheckOutputs from the output-mode registers; GetPDF reads them, so the report
        /// reflects the state at the last EnterForm.
        /// </summary>
        bool output1Enabled;
        bool output2Enabled;
        bool output3Enabled;
        /// <summary>
        /// Upper limit handed to MaxTimingError for all six delay text boxes when saving to the
        /// sensor.
        /// </summary>
        int maxDelayTime = 65533;

        /// <summary>
        /// Filter steps indexed by trackbar position, filled by CheckOutputs; index 0 always holds
        /// 0 and is shown as "Filter disabled". GetN, SetN and TrackBar1_Scroll index into it.
        /// </summary>
        List<float> trackBarPoints;

        public TiltAccelerationEditWindow()
        {
            InitializeComponent();
        }

        public override void SetupWindow()
        {
            // These three buttons are disabled by SaveToSensorButton_Click when an upload starts,
            // and this class turns them back on only here.
            MainForm.Enable(CloseButton);
            MainForm.Enable(LoadFromFileButton);
            MainForm.Enable(SaveToFileButton);
            // Runs the scroll handler once so the cutoff label matches the trackbar's starting
            // position.
            TrackBar1_Scroll(null, null);

            base.SetupWindow();
        }

        public override void EnterForm()
        {
            // CheckOutputs must run first: it builds trackBarPoints, which SetN and GetN index
            // into, and it enables or disables the switch groups that the save step checks.
            CheckOutputs();
            SetControls();
        }

        public void SetControls()
        {
            // EnterForm calls this every time the form is entered, so the old bindings are dropped
            // first to avoid registering each register twice.
            Clear();
            // Read-only bindings (cIn) that show each output's function type through the
            // FunctionAxes formatter.
            AddTextControl(FunctionNameSW1Label, ReferenceHeader.Comp.registerList.MType1, ReferenceHeader.FunctionAxes, null, ControlFlow.cIn, "Function sw1 label");
            AddTextControl(FunctionNameSW2Label, ReferenceHeader.Comp.registerList.MType2, ReferenceHeader.FunctionAxes, null, ControlFlow.cIn, "Function sw2 label");
            AddTextControl(FunctionNameSW3Label, ReferenceHeader.Comp.registerList.MType3, ReferenceHeader.FunctionAxes, null, ControlFlow.cIn, "Function sw3 label");

            AddTextControl(AlarmSetPointSW1TextBox, ReferenceHeader.Comp.registerList.alarmSetPointSW1, ControlFlow.cUpdateable, "Alarm Set Point SW1");
            AddTextControl(AlarmSetPointSW2TextBox, ReferenceHeader.Comp.registerList.alarmSetPointSW2, ControlFlow.cUpdateable, "Alarm Set Point SW2");
            AddTextControl(AlarmSetPointSW3TextBox, ReferenceHeader.Comp.registerList.alarmSetPointSW3, ControlFlow.cUpdateable, "Alarm Set Point SW3");

            // These warning registers have no control; the method given in the fourth argument
            // returns the current alarm text box value, so each warning value always equals the
            // matching alarm value.
            AddTextControl(null, ReferenceHeader.Comp.registerList.warningSetPointSW1, null, CopyAlarmToWarning1, ControlFlow.cUpdateable, "Warning Set Point SW1");
            AddTextControl(null, ReferenceHeader.Comp.registerList.warningSetPointSW2, null, CopyAlarmToWarning2, ControlFlow.cUpdateable, "Warning Set Point SW2");
            AddTextControl(null, ReferenceHeader.Comp.registerList.warningSetPointSW3, null, CopyAlarmToWarning3, ControlFlow.cUpdateable, "Warning Set Point SW3");

            // Delay boxes use FormatNoDecimal, so they show whole numbers, which the save checks
            // then test for range and step.
            AddTextControl(AlarmDelayOffTimeSW1TextBox, ReferenceHeader.Comp.registerList.alarmDelayOffSW1, ReferenceHeader.FormatNoDecimal, null, ControlFlow.cUpdateable, "Alarm Delay off SW1");
            AddTextControl(AlarmDelayOffTimeSW2TextBox, ReferenceHeader.Comp.registerList.alarmDelayOffSW2, ReferenceHeader.FormatNoDecimal, null, ControlFlow.cUpdateable, "Alarm Delay off SW2");
            AddTextControl(AlarmDelayOffTimeSW3TextBox, ReferenceHeader.Comp.registerList.alarmDelayOffSW3, ReferenceHeader.FormatNoDecimal, null, ControlFlow.cUpdateable, "Alarm Delay off SW3");

            AddTextControl(null, ReferenceHeader.Comp.registerList.warningDelayOffSW1, null, CopyAlarmToDelayOff1, ControlFlow.cUpdateable, "Warning Delay off SW1");
            AddTextControl(null, ReferenceHeader.Comp.registerList.warningDelayOffSW2, null, CopyAlarmToDelayOff2, ControlFlow.cUpdateable, "Warning Delay off SW2");
            AddTextControl(null, ReferenceHeader.Comp.registerList.warningDelayOffSW3, null, CopyAlarmToDelayOff3, ControlFlow.cUpdateable, "Warning Delay off SW3");

            AddTextControl(AlarmDelayOnTimeSW1TextBox, ReferenceHeader.Comp.registerList.alarmDelayOnSW1, ReferenceHeader.FormatNoDecimal, null, ControlFlow.cUpdateable, "Alarm Delay on SW1");
            AddTextControl(AlarmDelayOnTimeSW2TextBox, ReferenceHeader.Comp.registerList.alarmDelayOnSW2, ReferenceHeader.FormatNoDecimal, null, ControlFlow.cUpdateable, "Alarm Delay on SW2");
            AddTextControl(AlarmDelayOnTimeSW3TextBox, ReferenceHeader.Comp.registerList.alarmDelayOnSW3, ReferenceHeader.FormatNoDecimal, null, ControlFlow.cUpdateable, "Alarm Delay on SW3");

            AddTextControl(null, ReferenceHeader.Comp.registerList.warningDelayOnSW1, null, CopyAlarmToDelayOn1, ControlFlow.cUpdateable, "Warning Delay on SW1");
            AddTextControl(null, ReferenceHeader.Comp.registerList.warningDelayOnSW2, null, CopyAlarmToDelayOn2, ControlFlow.cUpdateable, "Warning Delay on SW2");
            AddTextControl(null, ReferenceHeader.Comp.registerList.warningDelayOnSW3, null, CopyAlarmToDelayOn3, ControlFlow.cUpdateable, "Warning Delay on SW3");

            AddTextControl(AlarmHysteresisSW1TextBox, ReferenceHeader.Comp.registerList.alarmHystSW1, ControlFlow.cUpdateable, "Alarm Hysteresis SW1");
            AddTextControl(AlarmHysteresisSW2TextBox, ReferenceHeader.Comp.registerList.alarmHystSW2, ControlFlow.cUpdateable, "Alarm Hysteresis SW2");
            AddTextControl(AlarmHysteresisSW3TextBox, ReferenceHeader.Comp.registerList.alarmHystSW3, ControlFlow.cUpdateable, "Alarm Hysteresis SW3");

            AddTextControl(null, ReferenceHeader.Comp.registerList.warningHystSW1, null, CopyAlarmToHyst1, ControlFlow.cUpdateable, "Warning Hysteresis SW1");
            AddTextControl(null, ReferenceHeader.Comp.registerList.warningHystSW2, null, CopyAlarmToHyst2, ControlFlow.cUpdateable, "Warning Hysteresis SW2");
            AddTextControl(null, ReferenceHeader.Comp.registerList.warningHystSW3, null, CopyAlarmToHyst3, ControlFlow.cUpdateable, "Warning Hysteresis SW3");

            // Only factor 1 has SetN in the slot where the delay entries pass a formatter, so only
            // this register moves the trackbar. All three factors take their value from GetN, so
            // they always carry the same filter step.
            AddTextControl(null, ReferenceHeader.Comp.registerList.staticFactor1, SetN, GetN, ControlFlow.cUpdateable, "Static filter factor 1");
            AddTextControl(null, ReferenceHeader.Comp.registerList.staticFactor2, null, GetN, ControlFlow.cUpdateable, "Static filter factor 2");
            AddTextControl(null, ReferenceHeader.Comp.registerList.staticFactor3, null, GetN, ControlFlow.cUpdateable, "Static filter factor 3");

            // This binding uses iRegisterList directly rather than the connected sensor's register
            // list used by the other entries.
            AddTextControl(UserFieldTextBox, iRegisterList.userInformation, ControlFlow.cUpdateable, "User information label");
        }

        public override List<string> GetPDF()
        {
            List<string> PDFData = new List<string>() { "TECHNICAL INFORMATION" };

            // Relies on TrackBar1_Scroll writing "Filter disabled" for position 0; any other label
            // text is reported as the cutoff frequency, for example "1.50Hz".
            if (FilterCutOffFrequencyLabel.Text.Contains("disabled"))
            {
                PDFData.Add("low pass filter: disabled");
            }
            else
            {
                PDFData.Add("low pass filter: enabled (Frequency: " + FilterCutOffFrequencyLabel.Text + ")");
            }

            PDFData.Add("Zeroïng: enabled");
            PDFData.Add("");
            PDFData.Add("OUTPUT 1");
            // A hidden output is reported only as "Output not used", even though its text boxes
            // still hold values.
            if (output1Enabled)
            {
                PDFData.Add("Function: " + MainForm.GetTextBoxText(FunctionNameSW1Label));
                PDFData.Add("Alarm setpoint: " + MainForm.GetTextBoxText(AlarmSetPointSW1TextBox) + "mg");
                PDFData.Add("Alarm Hysteresis: " + MainForm.GetTextBoxText(AlarmHysteresisSW1TextBox) + "mg");
                PDFData.Add("Alarm delay (off time): " + MainForm.GetTextBoxText(AlarmDelayOffTimeSW1TextBox) + " ms");
                PDFData.Add("Alarm delay (on time): " + MainForm.GetTextBoxText(AlarmDelayOnTimeSW1TextBox) + " ms");

            }
            else
            {
                PDFData.Add("Output not used");
            }
            PDFData.Add("");
            PDFData.Add("OUTPUT 2");
            if (output2Enabled)
            {
                PDFData.Add("Function: " + MainForm.GetTextBoxText(FunctionNameSW2Label));
                PDFData.Add("Alarm setpoint: " + MainForm.GetTextBoxText(AlarmSetPointSW2TextBox) + "mg");
                PDFData.Add("Alarm Hysteresis: " + MainForm.GetTextBoxText(AlarmHysteresisSW2TextBox) + "mg");
                PDFData.Add("Alarm delay (off time): " + MainForm.GetTextBoxText(AlarmDelayOffTimeSW2TextBox) + " ms");
                PDFData.Add("Alarm delay (on time): " + MainForm.GetTextBoxText(AlarmDelayOnTimeSW2TextBox) + " ms");
            }
            else
            {
                PDFData.Add("Output not used");
            }
            PDFData.Add("");
            PDFData.Add("OUTPUT 3");
            if (output3Enabled)
            {
                PDFData.Add("Function: " + MainForm.GetTextBoxText(FunctionNameSW3Label));
                PDFData.Add("Alarm setpoint: " + MainForm.GetTextBoxText(AlarmSetPointSW3TextBox) + "mg");
                PDFData.Add("Alarm Hysteresis: " + MainForm.GetTextBoxText(AlarmHysteresisSW3TextBox) + "mg");
                PDFData.Add("Alarm delay (off time): " + MainForm.GetTextBoxText(AlarmDelayOffTimeSW3TextBox) + " ms");
                PDFData.Add("Alarm delay (on time): " + MainForm.GetTextBoxText(AlarmDelayOnTimeSW3TextBox) + " ms");
            }
            else
            {
                PDFData.Add("Output not used");
            }
            PDFData.Add("");

            return PDFData;
        }

        private void CheckOutputs()
        {
            // Register values arrive as text and are parsed below; any text that fails to parse
            // leaves the mode at 0.
            string sOutputMode1 = MainForm.ReadRegister(ReferenceHeader.Comp.registerList.OutputMode1);
            string sOutputMode2 = MainForm.ReadRegister(ReferenceHeader.Comp.registerList.OutputMode2);
            string sOutputMode3 = MainForm.ReadRegister(ReferenceHeader.Comp.registerList.OutputMode3);
            Int32.TryParse(sOutputMode1, out int mode1);
            Int32.TryParse(sOutputMode2, out int mode2);
            Int32.TryParse(sOutputMode3, out int mode3);
            // Any mode other than NotUsed shows and enables the group. Disabling a hidden group
            // also matters when saving, because its text boxes then read as disabled and are
            // skipped for upload.
            if (mode1 != (int)OutputFunction.NotUsed)
            {
                MainForm.MakeVisible(Switch1GroupBox);
                MainForm.Enable(Switch1GroupBox);
                output1Enabled = true;
            }
            else
            {
                MainForm.MakeInvisible(Switch1GroupBox);
                MainForm.Disable(Switch1GroupBox);
                output1Enabled = false;
            }

            if (mode2 != (int)OutputFunction.NotUsed)
            {
                MainForm.MakeVisible(Switch2GroupBox);
                MainForm.Enable(Switch2GroupBox);
                output2Enabled = true;
            }
            else
            {
                MainForm.MakeInvisible(Switch2GroupBox);
                MainForm.Disable(Switch2GroupBox);
                output2Enabled = false;
            }

            if (mode3 != (int)OutputFunction.NotUsed)
            {
                MainForm.MakeVisible(Switch3GroupBox);
                MainForm.Enable(Switch3GroupBox);
                output3Enabled = true;
            }
            else
            {
                MainForm.MakeInvisible(Switch3GroupBox);
                MainForm.Disable(Switch3GroupBox);
                output3Enabled = false;
            }

            //userField
            MainForm.ProbeRegister(iRegisterList.userInformation);
            MainForm.Enable(UserFieldTextBox);
            MainForm.MakeVisible(label18);
            MainForm.MakeVisible(UserFieldTextBox);

            //low pass filter
            int N = (int)GlobalMethods.FtoN(0.01f);
            // Starts from the N for 0.01 Hz, then raises the frequency by 0.01 Hz per step and
            // converts back to N until the conversion yields 0. The list therefore ends with 0,
            // and if the first N is already 0 it holds just [0].
            trackBarPoints = new List<float> { N };
            while (N != 0)
            {
                // The frequency is rounded to two decimals so that repeated additions of 0.01 do
                // not pile up floating-point drift between steps.
                N = (int)GlobalMethods.FtoN((float)Math.Round(GlobalMethods.NtoF(N) + 0.01, 2));
                trackBarPoints.Add(N);
            }
            // Reversing moves the terminating 0 to index 0, which the scroll handler treats as the
            // filter being off.
            trackBarPoints.Reverse();

            // The trackbar's range is set on the main form's UI thread, and the maximum of Count-1
            // keeps every trackbar position a valid index into trackBarPoints. If the form has
            // already been disposed, the update is simply dropped.
            try { MainForm.f.Invoke((MethodInvoker)delegate { trackBar1.Maximum = trackBarPoints.Count-1; }); }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Used as a value source for the warning setpoint of output 1; the argument is ignored.
        /// The CopyAlarmTo methods below do the same for the other outputs and for the hysteresis
        /// and delay registers.
        /// </summary>
        public string CopyAlarmToWarning1(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmSetPointSW1TextBox);
        }
        public string CopyAlarmToWarning2(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmSetPointSW2TextBox);
        }
        public string CopyAlarmToWarning3(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmSetPointSW3TextBox);
        }
        public string CopyAlarmToHyst1(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmHysteresisSW1TextBox);
        }

        public string CopyAlarmToHyst2(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmHysteresisSW2TextBox);
        }

        public string CopyAlarmToHyst3(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmHysteresisSW3TextBox);
        }
        public string CopyAlarmToDelayOn1(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmDelayOnTimeSW1TextBox);
        }

        public string CopyAlarmToDelayOn2(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmDelayOnTimeSW2TextBox);
        }

        public string CopyAlarmToDelayOn3(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmDelayOnTimeSW3TextBox);
        }
        public string CopyAlarmToDelayOff1(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmDelayOffTimeSW1TextBox);
        }
        public string CopyAlarmToDelayOff2(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmDelayOffTimeSW2TextBox);
        }

        public string CopyAlarmToDelayOff3(string dummy)
        {
            return MainForm.GetTextBoxText(AlarmDelayOffTimeSW3TextBox);
        }

        /// <summary>
        /// Reduces any positive value to 1 and leaves zero and negatives unchanged; for example 5
        /// gives 1 and -3 gives -3.
        /// </summary>
        public int CheckIfBandEnabled(int value)
        {
            if (value > 0)
            {
                value = 1;
            }
            return value;
        }
        /// <summary>
        /// Returns the filter step N for the current trackbar position as text; the argument is
        /// ignored. It needs trackBarPoints, which CheckOutputs builds, to be filled.
        /// </summary>
        public string GetN(string dummy)
        {
            int TrackbarValue = MainForm.GetTrackBarValue(trackBar1);
            return trackBarPoints.ElementAt(TrackbarValue).ToString();
        }

        /// <summary>
        /// Receives the register's text and moves the trackbar to a matching step. It always
        /// returns an empty string, so the bound value comes from the trackbar rather than from
        /// this return.
        /// </summary>
        public string SetN(string input)
        {
            if (Int32.TryParse(input, out int setPoint))
            {
                double diff = 100;
                int setIndex = 0;
                // Each point's distance to the input is compared with the distance of the point
                // before it, starting from 100. setIndex ends at the last index where the distance
                // shrank, and diff is overwritten on every pass.
                for (int i = 0; i < trackBarPoints.Count; i++)
                {
                    double newDiff = Math.Abs((Int32)trackBarPoints.ElementAt(i) - setPoint);
                    if (newDiff < diff)
                    {
                        setIndex = i;
                    }
                    diff = newDiff;
                }
                setPoint = setIndex;
            }
            else
            {
                // Input that is not an integer puts the trackbar at position 0, the disabled
                // position.
                setPoint = 0;
            }
            MainForm.UpdateTrackbar(trackBar1, setPoint);

            return "";
        }


        /// <summary>
        /// Sets up the validators over the alarm and delay text boxes, then marks the bound entries
        /// for upload only if every check passes.
        /// </summary>
        private void SaveToSensorButton_Click(object sender, EventArgs e)
        {
            bool ValidToSave = true;
            int nChanges = 0;

            Progress.SetProgressBar(Progress.saving);

            MaximumValueExceededError MaxAlarmError = new MaximumValueExceededError(MainForm.UpdateTextBox, MainForm.GetTextBoxText);
            MaxAlarmError.AddControl(AlarmSetPointSW1TextBox, "Alarm setpoint output 1");
            MaxAlarmError.AddControl(AlarmSetPointSW2TextBox, "Alarm setpoint output 2");
            MaxAlarmError.AddControl(AlarmSetPointSW3TextBox, "Alarm setpoint output 3");
            MaxAlarmError.AddControl(AlarmHysteresisSW1TextBox, "Alarm hysteresis output 1");
            MaxAlarmError.AddControl(AlarmHysteresisSW2TextBox, "Alarm hysteresis output 2");
            MaxAlarmError.AddControl(AlarmHysteresisSW3TextBox, "Alarm hysteresis output 3");
            // The limit scales the sensor's measuring range by 1000, so a range of 2 gives 2000;
            // setpoints and hysteresis are reported in mg.
            MaxAlarmError.MaxValue = ReferenceHeader.connectedSensor.maxMeasuringRange * 1000;

            MaximumValueExceededError MaxTimingError = new MaximumValueExceededError(MainForm.UpdateTextBox, MainForm.GetTextBoxText);
            MaxTimingError.AddControl(AlarmDelayOnTimeSW1TextBox, "Alarm delay on time output 1");
            MaxTimingError.AddControl(AlarmDelayOffTimeSW1TextBox, "Alarm delay off time output 1");
            MaxTimingError.AddControl(AlarmDelayOnTimeSW2TextBox, "Alarm delay on time output 2");
            MaxTimingError.AddControl(AlarmDelayOffTimeSW2TextBox, "Alarm delay off time output 2");
            MaxTimingError.AddControl(AlarmDelayOnTimeSW3TextBox, "Alarm delay on time output 3");
            MaxTimingError.AddControl(AlarmDelayOffTimeSW3TextBox, "Alarm delay off time output 3");
            MaxTimingError.MaxValue = maxDelayTime;

            // Delays must be multiples of StepSize, 40 here, the delay registers' factor. For
            // example 120 passes and 130 fails.
            NotDivisibleError NotDiv40TimingError = new NotDivisibleError(MainForm.UpdateTextBox, MainForm.GetTextBoxText) { StepSize = 40 };
            NotDivisibleError NotDiv22TimingError = new NotDivisibleError(MainForm.UpdateTextBox, MainForm.GetTextBoxText) { StepSize = 22 };
            NotDiv40TimingError.AddControl(AlarmDelayOnTimeSW1TextBox, "Alarm delay on time output 1");
            NotDiv40TimingError.AddControl(AlarmDelayOffTimeSW1TextBox, "Alarm delay off time output 1");
            NotDiv40TimingError.AddControl(AlarmDelayOnTimeSW2TextBox, "Alarm delay on time output 2");
            NotDiv40TimingError.AddControl(AlarmDelayOffTimeSW2TextBox, "Alarm delay off time output 2");
            NotDiv40TimingError.AddControl(AlarmDelayOnTimeSW3TextBox, "Alarm delay on time output 3");
            NotDiv40TimingError.AddControl(AlarmDelayOffTimeSW3TextBox, "Alarm delay off time output 3");

            // The single & operators evaluate every CheckErrors call even after one returns false,
            // so all validators run on every save attempt.
            if (ValidToSave & NotDiv22TimingError.CheckErrors() & MaxAlarmError.CheckErrors() & MaxTimingError.CheckErrors() & NotDiv40TimingError.CheckErrors())
            {
                // Locks navigation and file actions while the upload runs; only SetupWindow
                // enables them again here.
                MainForm.Disable(CloseButton);
                MainForm.Disable(LoadFromFileButton);
                MainForm.Disable(SaveToFileButton);
                foreach (TextControl textControl in TextControls)
                {
                    // Entries with no control, such as the warning and filter-factor registers,
                    // always qualify. Entries with a control qualify only while it is enabled,
                    // which leaves out the text boxes of hidden switch groups.
                    bool upload = textControl.target == null;
                    if (!upload)
                    {
                        upload |= textControl.target.Enabled;
                    }
                    // Read-only entries, such as the function labels, are never uploaded even when
                    // their control is enabled.
                    if (textControl.flow == ControlFlow.cUpdateable)
                    {
                        if (upload)
                        {
                            textControl.canUpload = true;
                            nChanges++;
                        }
                    }
                }
                // Passes the number of flagged entries so the main form can track the upload's
                // progress.
                MainForm.DataUploadStarted(nChanges);

            }
            else
            {
                // Failed validation stops the progress display started at the top of the handler,
                // and nothing is flagged.
                Progress.SetProgressBar(Progress.savingStopped);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Returns to the summary window without uploading anything.
            MainForm.SetWindow(MainForm.WindowType.sumWindow);
        }

        private void SaveToFileButton_Click(object sender, EventArgs e)
        {
            FileSaverAndLoader.OpenSelectionBox();
        }

        private void LoadFromFileButton_Click(object sender, EventArgs e)
        {
            // After the file's text is loaded, the controls are refreshed so the form shows the
            // loaded values.
            FileSaverAndLoader.UploadText();
            MainForm.RefreshControls();
        }

        /// <summary>
        /// Also called directly from SetupWindow with null arguments; neither argument is used.
        /// </summary>
        private void TrackBar1_Scroll(object sender, EventArgs e)
        {
            string s;
            int trackValue = MainForm.GetTrackBarValue(trackBar1);
            // Position 0 maps to the 0 entry at the front of trackBarPoints, which means no
            // filtering.
            if (trackValue == 0)
            {
                s = "Filter disabled";
            }
            else
            {
                // Turns the stored N back into a frequency with two decimals; for example, if NtoF
                // gives 1.5 the label reads "1.50Hz".
                s = GlobalMethods.NtoF((int)trackBarPoints.ElementAt(trackValue)).ToString("N2") + "Hz";
            }

            MainForm.UpdateTextBox(FilterCutOffFrequencyLabel, s);
        }
    }
}
