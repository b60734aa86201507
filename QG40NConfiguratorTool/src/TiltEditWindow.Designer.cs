using System.Windows.Forms;

namespace QG40NConfiguratorTool
{
    partial class TiltEditWindow
    {
        /// <summary>
        /// The two switch groups; the filter, user information and buttons come from
        /// InclinationEditWindow.
        /// </summary>
        private void InitializeComponent()
        {
            this.Switch1GroupBox = NewGroupBox("Switch1GroupBox", "Switch 1", 10, 10, 385, 250);
            this.FunctionNameSW1Label = NewLabel("FunctionNameSW1Label", "", 85, 30, 280);
            this.AlarmSW1GroupBox = NewGroupBox("AlarmSW1GroupBox", "Alarm", 12, 60, 361, 176);
            this.AlarmSetPointSW1TextBox = NewTextBox("AlarmSetPointSW1TextBox", 175, 30, 80);
            this.AlarmHysteresisSW1TextBox = NewTextBox("AlarmHysteresisSW1TextBox", 175, 66, 80);
            this.AlarmDelayOnTimeSW1TextBox = NewTextBox("AlarmDelayOnTimeSW1TextBox", 175, 102, 80);
            this.AlarmDelayOffTimeSW1TextBox = NewTextBox("AlarmDelayOffTimeSW1TextBox", 175, 138, 80);
            this.Switch2GroupBox = NewGroupBox("Switch2GroupBox", "Switch 2", 405, 10, 385, 250);
            this.FunctionNameSW2Label = NewLabel("FunctionNameSW2Label", "", 85, 30, 280);
            this.AlarmSW2GroupBox = NewGroupBox("AlarmSW2GroupBox", "Alarm", 12, 60, 361, 176);
            this.AlarmSetPointSW2TextBox = NewTextBox("AlarmSetPointSW2TextBox", 175, 30, 80);
            this.AlarmHysteresisSW2TextBox = NewTextBox("AlarmHysteresisSW2TextBox", 175, 66, 80);
            this.AlarmDelayOnTimeSW2TextBox = NewTextBox("AlarmDelayOnTimeSW2TextBox", 175, 102, 80);
            this.AlarmDelayOffTimeSW2TextBox = NewTextBox("AlarmDelayOffTimeSW2TextBox", 175, 138, 80);

            foreach (GroupBox alarm in new[] { this.AlarmSW1GroupBox, this.AlarmSW2GroupBox })
            {
                alarm.Controls.AddRange(new Control[] {
                    NewLabel("", "Setpoint (°):", 10, 33, 160),
                    NewLabel("", "Hysteresis (°):", 10, 69, 160),
                    NewLabel("", "Delay on (ms):", 10, 105, 160),
                    NewLabel("", "Delay off (ms):", 10, 141, 160) });
            }
            this.AlarmSW1GroupBox.Controls.AddRange(new Control[] { this.AlarmSetPointSW1TextBox, this.AlarmHysteresisSW1TextBox, this.AlarmDelayOnTimeSW1TextBox, this.AlarmDelayOffTimeSW1TextBox });
            this.AlarmSW2GroupBox.Controls.AddRange(new Control[] { this.AlarmSetPointSW2TextBox, this.AlarmHysteresisSW2TextBox, this.AlarmDelayOnTimeSW2TextBox, this.AlarmDelayOffTimeSW2TextBox });
            this.Switch1GroupBox.Controls.AddRange(new Control[] { NewLabel("label23", "Function:", 12, 30, 70), this.FunctionNameSW1Label, this.AlarmSW1GroupBox });
            this.Switch2GroupBox.Controls.AddRange(new Control[] { NewLabel("label26", "Function:", 12, 30, 70), this.FunctionNameSW2Label, this.AlarmSW2GroupBox });
            this.Controls.AddRange(new Control[] { this.Switch1GroupBox, this.Switch2GroupBox });
            this.Name = "TiltEditWindow";
        }

        private GroupBox Switch1GroupBox;
        private Label FunctionNameSW1Label;
        private GroupBox AlarmSW1GroupBox;
        private TextBox AlarmSetPointSW1TextBox;
        private TextBox AlarmHysteresisSW1TextBox;
        private TextBox AlarmDelayOnTimeSW1TextBox;
        private TextBox AlarmDelayOffTimeSW1TextBox;
        private GroupBox Switch2GroupBox;
        private Label FunctionNameSW2Label;
        private GroupBox AlarmSW2GroupBox;
        private TextBox AlarmSetPointSW2TextBox;
        private TextBox AlarmHysteresisSW2TextBox;
        private TextBox AlarmDelayOnTimeSW2TextBox;
        private TextBox AlarmDelayOffTimeSW2TextBox;
    }
}
