using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Configurator.Core;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Settings of an inclination sensor with analog outputs (QG40NDACREGLIST): per output a range
    /// box (degrees), written as -X to DACValueMin and X to DACValueMax and read as the mean of
    /// both, and the direction, in the pattern of AccelerationEditWindow.
    /// </summary>
    public partial class DACEditWindow : InclinationEditWindow
    {
        public DACEditWindow()
        {
            InitializeComponent();
        }

        protected override void CheckOutputs()
        {
            // The analog summary screen sets these from OutputMode1-3 before this runs.
            ShowIfUsed(Output1GroupBox, MainForm.Output1Enabled);
            ShowIfUsed(Output2GroupBox, MainForm.Output2Enabled);
            ShowIfUsed(Output3GroupBox, MainForm.Output3Enabled);
        }

        protected override void SetControls()
        {
            iRegisterList r = ReferenceHeader.Comp.registerList;
            // AccelerationEditWindow holds the range conversions (its own list has outputs A and B).
            AccelerationEditWindow ranges = ReferenceHeader.AEW;
            AddOutput(1, FunctionName1Label, r.MType1, Range1TextBox, r.DACValueMinA, r.DACValueMaxA, ranges.CalculateSetPointA, r.outputDirection1, Out1TypeNormalRadioButton, Out1TypeInvRadioButton);
            AddOutput(2, FunctionName2Label, r.MType2, Range2TextBox, r.DACValueMinB, r.DACValueMaxB, ranges.CalculateSetPointB, r.outputDirection2, Out2TypeNormalRadioButton, Out2TypeInvRadioButton);
            AddOutput(3, FunctionName3Label, r.MType3, Range3TextBox, r.DACValueMinC, r.DACValueMaxC, CalculateSetPointC, r.outputDirection3, Out3TypeNormalRadioButton, Out3TypeInvRadioButton);
        }

        /// <summary>
        /// The direction register has no control of its own: "0" (any text holding a 0, as in
        /// AccelerationEditWindow) checks normal, anything else inverted; normal writes "0" and
        /// inverted "1".
        /// </summary>
        void AddOutput(int number, Label function, REG type, TextBox range, REG min, REG max, customFunction readRange, REG direction, RadioButton normal, RadioButton inverted)
        {
            AccelerationEditWindow ranges = ReferenceHeader.AEW;
            AddTextControl(function, type, ReferenceHeader.FunctionAxes, null, ControlFlow.cIn, "Function output " + number + " label");
            AddTextControl(range, min, readRange, ranges.CalculateSetPointMinOut, ControlFlow.cUpdateable, "DAC minimum output " + number);
            AddTextControl(range, max, readRange, ranges.CalculateSetPointMaxOut, ControlFlow.cUpdateable, "DAC maximum output " + number);
            AddTextControl(null, direction, s =>
            {
                MainForm.CheckRadioButton(s.Contains("0") ? normal : inverted);
                return "";
            }, dummy => normal.Checked ? "0" : "1", ControlFlow.cUpdateable, "outputDirection " + number);
        }

        /// <summary>
        /// Mean of the absolute min and max of output C, as AccelerationEditWindow.CalculateSetPointA
        /// and B give it for A and B.
        /// </summary>
        public string CalculateSetPointC(string dummy)
        {
            float.TryParse(MainForm.ReadRegister(ReferenceHeader.Comp.registerList.DACValueMinC), out float min);
            float.TryParse(MainForm.ReadRegister(ReferenceHeader.Comp.registerList.DACValueMaxC), out float max);
            return ((Math.Abs(min) + Math.Abs(max)) / 2).ToString();
        }

        /// <summary>
        /// A range may not exceed the sensor's measuring range.
        /// </summary>
        protected override bool CheckErrors()
        {
            MaximumValueExceededError maxError = new MaximumValueExceededError(MainForm.UpdateTextBox, MainForm.GetTextBoxText) { MaxValue = ReferenceHeader.connectedSensor.maxMeasuringRange };
            maxError.AddControl(Range1TextBox, "Range output 1");
            maxError.AddControl(Range2TextBox, "Range output 2");
            maxError.AddControl(Range3TextBox, "Range output 3");
            return maxError.CheckErrors();
        }

        public override List<string> GetPDF()
        {
            List<string> lines = base.GetPDF();
            AddOutputToPDF(lines, 1, Output1GroupBox, FunctionName1Label, Range1TextBox, Out1TypeNormalRadioButton);
            AddOutputToPDF(lines, 2, Output2GroupBox, FunctionName2Label, Range2TextBox, Out2TypeNormalRadioButton);
            AddOutputToPDF(lines, 3, Output3GroupBox, FunctionName3Label, Range3TextBox, Out3TypeNormalRadioButton);
            return lines;
        }

        static void AddOutputToPDF(List<string> lines, int number, GroupBox group, Label function, TextBox range, RadioButton normal)
        {
            lines.Add("OUTPUT " + number);
            if (group.Enabled)
            {
                lines.Add("Function: " + MainForm.GetTextBoxText(function));
                lines.Add("Range: ±" + MainForm.GetTextBoxText(range) + "°");
                lines.Add("Direction: " + (normal.Checked ? "normal" : "inverted"));
            }
            else
            {
                lines.Add("Output not used");
            }
            lines.Add("");
        }
    }
}
