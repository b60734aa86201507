using System;
using System.Drawing;
using System.Windows.Forms;

namespace QG40NConfiguratorTool
{
    partial class SummaryWindow
    {
        private GroupBox SensorGroupBox;
        private Label SensorNameLabel;
        private Label TypeLabel;
        private Label OutputLabel;
        private Label MeasuringRangeLabel;
        private Label MountingLabel;
        private Label SensitiveAxesLabel;
        private Label SupplyVoltageLabel;
        /// <summary>
        /// One entry an output: Output1GroupBox at index 0, and so on.
        /// </summary>
        private GroupBox[] OutputGroupBoxes = new GroupBox[3];
        private Label[] FunctionLabels = new Label[3];
        private Label[] ValueLabels = new Label[3];
        /// <summary>
        /// Null on the analog screens, which show no switch.
        /// </summary>
        private Label[] SwitchStateLabels = new Label[3];
        private Button ConfigureButton;
        private Button ZeroButton;
        private Button SaveToFileButton;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new Font("Microsoft Sans Serif", 9.75F);
            // 
            // SensorGroupBox: a caption and a value a row.
            // 
            this.SensorGroupBox = new GroupBox();
            this.SensorGroupBox.BackColor = Color.Transparent;
            this.SensorGroupBox.Location = new Point(10, 10);
            this.SensorGroupBox.Name = "SensorGroupBox";
            this.SensorGroupBox.Size = new Size(780, 230);
            this.SensorGroupBox.Text = "Sensor";
            this.SensorNameLabel = AddRow(this.SensorGroupBox, "SensorNameLabel", "Sensor name:", 28, 160);
            this.TypeLabel = AddRow(this.SensorGroupBox, "TypeLabel", "Type:", 56, 160);
            this.OutputLabel = AddRow(this.SensorGroupBox, "OutputLabel", "Output:", 84, 160);
            this.MeasuringRangeLabel = AddRow(this.SensorGroupBox, "MeasuringRangeLabel", "Measuring range:", 112, 160);
            this.MountingLabel = AddRow(this.SensorGroupBox, "MountingLabel", "Mounting:", 140, 160);
            this.SensitiveAxesLabel = AddRow(this.SensorGroupBox, "SensitiveAxesLabel", "Sensitive axes:", 168, 160);
            this.SupplyVoltageLabel = AddRow(this.SensorGroupBox, "SupplyVoltageLabel", "Supply voltage:", 196, 160);
            this.Controls.Add(this.SensorGroupBox);
            // 
            // Output1GroupBox .. Output3GroupBox, side by side
            // 
            for (int i = 0; i < 3; i++)
            {
                GroupBox group = new GroupBox();
                group.BackColor = Color.Transparent;
                group.Location = new Point(10 + 263 * i, 255);
                group.Name = "Output" + (i + 1) + "GroupBox";
                group.Size = new Size(254, switching ? 165 : 120);
                group.Text = "Output " + (i + 1);
                this.FunctionLabels[i] = AddRow(group, "FunctionOutput" + (i + 1) + "Label", "Function:", 30, 75);
                this.ValueLabels[i] = AddRow(group, "ValueOutput" + (i + 1) + "Label", "Reading:", 70, 75, 34);
                this.ValueLabels[i].Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold);
                if (switching)
                {
                    this.SwitchStateLabels[i] = AddRow(group, "SwitchStateOutput" + (i + 1) + "Label", "Switch:", 120, 75);
                }
                this.OutputGroupBoxes[i] = group;
                this.Controls.Add(group);
            }
            // 
            // Buttons
            // 
            this.ConfigureButton = AddButton("ConfigureButton", "Configure", 10, ConfigureButton_Click);
            this.ZeroButton = AddButton("ZeroButton", "Zero", 170, ZeroButton_Click);
            this.SaveToFileButton = AddButton("SaveToFileButton", "Save to file", 640, SaveToFileButton_Click);
            // 
            // SummaryWindow
            // 
            this.BackColor = Color.Transparent;
            this.Name = GetType().Name;
            this.Size = new Size(800, 600);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds a caption at height y and, beside it, the label that shows the value; returns that
        /// label.
        /// </summary>
        private static Label AddRow(GroupBox group, string name, string caption, int y, int captionWidth, int height = 24)
        {
            group.Controls.Add(new Label { AutoSize = false, Location = new Point(15, y), Size = new Size(captionWidth, height), Text = caption, TextAlign = ContentAlignment.MiddleLeft });
            Label value = new Label { AutoSize = false, Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold), Location = new Point(20 + captionWidth, y), Name = name, Size = new Size(group.Width - captionWidth - 30, height), TextAlign = ContentAlignment.MiddleLeft };
            group.Controls.Add(value);
            return value;
        }

        private Button AddButton(string name, string text, int x, EventHandler click)
        {
            Button button = new Button { Location = new Point(x, 545), Name = name, Size = new Size(150, 40), Text = text, UseVisualStyleBackColor = true };
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }
    }
}
