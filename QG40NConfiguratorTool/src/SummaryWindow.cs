using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Configurator.Core;
using QG40NConfiguratorTool.dataDefinitions;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// What the four summary screens share: the identified sensor, each used output's function
    /// and live reading (and switch state on switching sensors), and the Configure, Zero and Save
    /// to file buttons. A screen names the registers that hold its live readings.
    /// </summary>
    public partial class SummaryWindow : InterfaceFile
    {
        private readonly bool switching;
        private readonly Func<iRegisterList, REG[]> liveRegisters;
        /// <summary>
        /// Shown after a reading whose register carries no unit of its own.
        /// </summary>
        private readonly string unit;
        private readonly bool[] outputUsed = new bool[3];
        private bool zeroEnabled;

        protected SummaryWindow(bool switching, Func<iRegisterList, REG[]> liveRegisters, string unit = "")
        {
            this.switching = switching;
            this.liveRegisters = liveRegisters;
            this.unit = unit;
            InitializeComponent();
        }

        public override void SetupWindow()
        {
            MainForm.Enable(ConfigureButton);
            MainForm.Enable(ZeroButton);
            MainForm.Enable(SaveToFileButton);
            base.SetupWindow();
            // Disabled after ShowControls, so the button stays in sight, greyed.
            if (!zeroEnabled)
            {
                MainForm.Disable(ZeroButton);
            }
        }

        /// <summary>
        /// An output is used when its OutputMode register holds another value than NotUsed (text
        /// that fails to parse counts as 0) and the list has its function and reading registers.
        /// The analog screens hand the result on to AccelerationEditWindow.CheckOutputs through
        /// MainForm.Output1Enabled..3.
        /// </summary>
        public override void EnterForm()
        {
            iRegisterList list = ReferenceHeader.Comp.registerList;
            REG[] modes = { list.OutputMode1, list.OutputMode2, list.OutputMode3 };
            REG[] types = { list.MType1, list.MType2, list.MType3 };
            REG[] values = liveRegisters(list);
            for (int i = 0; i < 3; i++)
            {
                Int32.TryParse(MainForm.ReadRegister(modes[i]), out int mode);
                outputUsed[i] = mode != (int)OutputFunction.NotUsed && types[i] != null && values[i] != null;
                // Only enabled controls come back with ShowControls, so an unused group stays hidden.
                if (outputUsed[i])
                {
                    MainForm.MakeVisible(OutputGroupBoxes[i]);
                    MainForm.Enable(OutputGroupBoxes[i]);
                }
                else
                {
                    MainForm.MakeInvisible(OutputGroupBoxes[i]);
                    MainForm.Disable(OutputGroupBoxes[i]);
                }
            }
            if (!switching)
            {
                MainForm.Output1Enabled = outputUsed[0];
                MainForm.Output2Enabled = outputUsed[1];
                MainForm.Output3Enabled = outputUsed[2];
            }
            zeroEnabled = MainForm.CheckZeroEnabled();
            SetControls(types, values);
        }

        private void SetControls(REG[] types, REG[] values)
        {
            Clear();
            AddTextControl(SensorNameLabel, iRegisterList.NOREG, ReferenceHeader.DisplayAdjustedSensorName, ControlFlow.cIn, "Sensor name");
            AddTextControl(TypeLabel, iRegisterList.NOREG, ReferenceHeader.DisplayType, ControlFlow.cIn, "Type");
            AddTextControl(OutputLabel, iRegisterList.NOREG, ReferenceHeader.DisplayOutput, ControlFlow.cIn, "Output");
            AddTextControl(MeasuringRangeLabel, iRegisterList.NOREG, ReferenceHeader.DisplayMeasuringRange, ControlFlow.cIn, "Measuring range");
            AddTextControl(MountingLabel, iRegisterList.NOREG, ReferenceHeader.DisplayMounting, ControlFlow.cIn, "Mounting");
            AddTextControl(SensitiveAxesLabel, iRegisterList.NOREG, ReferenceHeader.DisplaySensitiveAxes, ControlFlow.cIn, "Sensitive axes");
            AddTextControl(SupplyVoltageLabel, iRegisterList.NOREG, ReferenceHeader.DisplaySupplyVoltage, ControlFlow.cIn, "Supply voltage");

            for (int i = 0; i < 3; i++)
            {
                if (!outputUsed[i])
                {
                    continue;
                }
                int switchNo = i + 1;
                AddTextControl(FunctionLabels[i], types[i], ReferenceHeader.FunctionAxes, ControlFlow.cIn, "Function output " + switchNo);
                AddTextControl(ValueLabels[i], values[i], unit == "" ? null : (customFunction)WithUnit, ControlFlow.cIn, "Value output " + switchNo);
                if (switching)
                {
                    AddTextControl(SwitchStateLabels[i], iRegisterList.NOREG, dummy => MainForm.GetSwitchState(switchNo) ? "Closed" : "Open", ControlFlow.cIn, "Switch state " + switchNo);
                }
            }
        }

        /// <summary>
        /// "35" gives "35.0mg" for unit "mg", as TextControlLoop shows a reading whose register
        /// carries the unit. An empty reading stays empty, so the label keeps its text.
        /// </summary>
        private string WithUnit(string value)
        {
            return float.TryParse(value, out float result) ? result.ToString("F1") + unit : value;
        }

        public override List<string> GetPDF()
        {
            List<string> PDFData = new List<string>() { "TECHNICAL INFORMATION" };
            PDFData.Add("Zeroïng: " + (zeroEnabled ? "enabled" : "disabled"));
            PDFData.Add("");
            for (int i = 0; i < 3; i++)
            {
                PDFData.Add("OUTPUT " + (i + 1));
                if (outputUsed[i])
                {
                    PDFData.Add("Function: " + MainForm.GetTextBoxText(FunctionLabels[i]));
                    PDFData.Add("Measured value: " + MainForm.GetTextBoxText(ValueLabels[i]));
                    if (switching)
                    {
                        PDFData.Add("Switch state: " + MainForm.GetTextBoxText(SwitchStateLabels[i]));
                    }
                }
                else
                {
                    PDFData.Add("Output not used");
                }
                PDFData.Add("");
            }
            return PDFData;
        }

        private void ConfigureButton_Click(object sender, EventArgs e)
        {
            MainForm.SetWindow(MainForm.WindowType.configureWindow);
        }

        private void ZeroButton_Click(object sender, EventArgs e)
        {
            MainForm.PerformZero();
        }

        private void SaveToFileButton_Click(object sender, EventArgs e)
        {
            FileSaverAndLoader.OpenSelectionBox();
        }
    }
}
