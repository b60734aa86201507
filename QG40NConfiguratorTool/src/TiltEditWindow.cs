/*
 * Binds the settings screen for a two-switch inclination sensor to its registers, checks the
 * entered values before upload and writes them to the report. CheckOutputs decides from the two
 * OutputMode registers which switch groups to show, and GetPDF later reads the groups' Enabled
 * state to list either their values or "Output not used". SetControls pairs each alarm box with a
 * hidden warning control that copies the box text. CheckErrors builds new checkers on every call,
 * so the range limit follows whichever sensor is connected at that moment.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Configurator.Core;
using QG40NConfiguratorTool.dataDefinitions;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Settings of a dual inclination sensor with switching outputs (QG40NDUALInclinoREGLIST): per
    /// switch the alarm setpoint, hysteresis (degrees) and delays (ms, steps of 15), in the pattern
    /// of TiltAccelerationEditWindow.
    /// </summary>
    public partial class TiltEditWindow : InclinationEditWindow
    {
        public TiltEditWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only OutputMode1 and OutputMode2 are read, since the screen has just two switch groups.
        /// For example, a mode of "0" matches NotUsed and passes false for that group.
        /// </summary>
        protected override void CheckOutputs()
        {
            // As TiltAccelerationEditWindow: text that fails to parse leaves the mode at 0.
            int.TryParse(MainForm.ReadRegister(ReferenceHeader.Comp.registerList.OutputMode1), out int mode1);
            int.TryParse(MainForm.ReadRegister(ReferenceHeader.Comp.registerList.OutputMode2), out int mode2);
            ShowIfUsed(Switch1GroupBox, mode1 != (int)OutputFunction.NotUsed);
            ShowIfUsed(Switch2GroupBox, mode2 != (int)OutputFunction.NotUsed);
        }

        protected override void SetControls()
        {
            iRegisterList r = ReferenceHeader.Comp.registerList;
            // The function labels are read-only (cIn): FunctionAxes formats the register text
            // coming in, and nothing is written back.
            AddTextControl(FunctionNameSW1Label, r.MType1, ReferenceHeader.FunctionAxes, null, ControlFlow.cIn, "Function sw1 label");
            AddTextControl(FunctionNameSW2Label, r.MType2, ReferenceHeader.FunctionAxes, null, ControlFlow.cIn, "Function sw2 label");
            // Setpoints and hysteresis pass a null in-function, so their register text is shown as
            // it is. The four delays go through FormatNoDecimal instead.
            AddAlarm(AlarmSetPointSW1TextBox, r.alarmSetPointSW1, r.warningSetPointSW1, null, "Set Point SW1");
            AddAlarm(AlarmSetPointSW2TextBox, r.alarmSetPointSW2, r.warningSetPointSW2, null, "Set Point SW2");
            AddAlarm(AlarmHysteresisSW1TextBox, r.alarmHystSW1, r.warningHystSW1, null, "Hysteresis SW1");
            AddAlarm(AlarmHysteresisSW2TextBox, r.alarmHystSW2, r.warningHystSW2, null, "Hysteresis SW2");
            AddAlarm(AlarmDelayOnTimeSW1TextBox, r.alarmDelayOnSW1, r.warningDelayOnSW1, ReferenceHeader.FormatNoDecimal, "Delay on SW1");
            AddAlarm(AlarmDelayOnTimeSW2TextBox, r.alarmDelayOnSW2, r.warningDelayOnSW2, ReferenceHeader.FormatNoDecimal, "Delay on SW2");
            AddAlarm(AlarmDelayOffTimeSW1TextBox, r.alarmDelayOffSW1, r.warningDelayOffSW1, ReferenceHeader.FormatNoDecimal, "Delay off SW1");
            AddAlarm(AlarmDelayOffTimeSW2TextBox, r.alarmDelayOffSW2, r.warningDelayOffSW2, ReferenceHeader.FormatNoDecimal, "Delay off SW2");
        }

        /// <summary>
        /// Binds an alarm box to its register. The warning register has no box of its own: at upload
        /// it takes the alarm box text, so warnings always equal alarms.
        /// </summary>
        void AddAlarm(TextBox box, REG alarm, REG warning, customFunction inFunction, string name)
        {
            AddTextControl(box, alarm, inFunction, null, ControlFlow.cUpdateable, "Alarm " + name);
            // The lambda captures the box, so the warning register is given whatever the alarm box
            // holds when the upload reads it, not its text at bind time.
            AddTextControl(null, warning, null, dummy => MainForm.GetTextBoxText(box), ControlFlow.cUpdateable, "Warning " + name);
        }

        /// <summary>
        /// Setpoints and hysteresis may not exceed the sensor's measuring range (degrees); delays
        /// must be multiples of 15 ms, the delay registers' factor.
        /// </summary>
        protected override bool CheckErrors()
        {
            // The limit is read from the connected sensor at check time. With a range of 45, a
            // setpoint of 45 is allowed and 46 is reported.
            MaximumValueExceededError maxError = new MaximumValueExceededError(MainForm.UpdateTextBox, MainForm.GetTextBoxText) { MaxValue = ReferenceHeader.connectedSensor.maxMeasuringRange };
            maxError.AddControl(AlarmSetPointSW1TextBox, "Alarm setpoint output 1");
            maxError.AddControl(AlarmSetPointSW2TextBox, "Alarm setpoint output 2");
            maxError.AddControl(AlarmHysteresisSW1TextBox, "Alarm hysteresis output 1");
            maxError.AddControl(AlarmHysteresisSW2TextBox, "Alarm hysteresis output 2");

            // With a step of 15, a delay of 30 passes and 40 is reported.
            NotDivisibleError stepError = new NotDivisibleError(MainForm.UpdateTextBox, MainForm.GetTextBoxText) { StepSize = 15 };
            stepError.AddControl(AlarmDelayOnTimeSW1TextBox, "Alarm delay on time output 1");
            stepError.AddControl(AlarmDelayOffTimeSW1TextBox, "Alarm delay off time output 1");
            stepError.AddControl(AlarmDelayOnTimeSW2TextBox, "Alarm delay on time output 2");
            stepError.AddControl(AlarmDelayOffTimeSW2TextBox, "Alarm delay off time output 2");

            // Single & so that every check asks its questions, as on the other edit screens.
            return maxError.CheckErrors() & stepError.CheckErrors();
        }

        public override List<string> GetPDF()
        {
            // The lines that the base class produces come first, followed by output 1 and then
            // output 2.
            List<string> lines = base.GetPDF();
            // The delay-off box is passed ahead of delay-on, so the report lists the off time
            // first.
            AddSwitchToPDF(lines, 1, Switch1GroupBox, FunctionNameSW1Label, AlarmSetPointSW1TextBox, AlarmHysteresisSW1TextBox, AlarmDelayOffTimeSW1TextBox, AlarmDelayOnTimeSW1TextBox);
            AddSwitchToPDF(lines, 2, Switch2GroupBox, FunctionNameSW2Label, AlarmSetPointSW2TextBox, AlarmHysteresisSW2TextBox, AlarmDelayOffTimeSW2TextBox, AlarmDelayOnTimeSW2TextBox);
            return lines;
        }

        static void AddSwitchToPDF(List<string> lines, int number, GroupBox group, Label function, TextBox setPoint, TextBox hysteresis, TextBox delayOff, TextBox delayOn)
        {
            lines.Add("OUTPUT " + number);
            // This depends on the group's Enabled state when the report is made, not on a fresh
            // read of the mode register.
            if (group.Enabled)
            {
                lines.Add("Function: " + MainForm.GetTextBoxText(function));
                // The degree sign and " ms" are appended to the raw box text, so an empty box
                // still prints its unit.
                lines.Add("Alarm setpoint: " + MainForm.GetTextBoxText(setPoint) + "°");
                lines.Add("Alarm Hysteresis: " + MainForm.GetTextBoxText(hysteresis) + "°");
                lines.Add("Alarm delay (off time): " + MainForm.GetTextBoxText(delayOff) + " ms");
                lines.Add("Alarm delay (on time): " + MainForm.GetTextBoxText(delayOn) + " ms");
            }
            else
            {
                lines.Add("Output not used");
            }
            lines.Add("");
        }
    }
}
