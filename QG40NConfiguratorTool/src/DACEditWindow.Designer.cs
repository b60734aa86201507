using System.Drawing;
using System.Windows.Forms;

namespace QG40NConfiguratorTool
{
    partial class DACEditWindow
    {
        /// <summary>
        /// The three output groups; the filter, user information and buttons come from
        /// InclinationEditWindow.
        /// </summary>
        private void InitializeComponent()
        {
            this.Output1GroupBox = NewGroupBox("Output1GroupBox", "Output 1", 10, 10, 250, 200);
            this.FunctionName1Label = NewLabel("FunctionName1Label", "", 85, 30, 155);
            this.Range1TextBox = NewTextBox("Range1TextBox", 110, 72, 70);
            this.Out1TypeNormalRadioButton = new RadioButton { Name = "Out1TypeNormalRadioButton", Text = "Normal", Location = new Point(12, 30), Size = new Size(95, 24), Checked = true };
            this.Out1TypeInvRadioButton = new RadioButton { Name = "Out1TypeInvRadioButton", Text = "Inverted", Location = new Point(115, 30), Size = new Size(95, 24) };
            this.Output2GroupBox = NewGroupBox("Output2GroupBox", "Output 2", 275, 10, 250, 200);
            this.FunctionName2Label = NewLabel("FunctionName2Label", "", 85, 30, 155);
            this.Range2TextBox = NewTextBox("Range2TextBox", 110, 72, 70);
            this.Out2TypeNormalRadioButton = new RadioButton { Name = "Out2TypeNormalRadioButton", Text = "Normal", Location = new Point(12, 30), Size = new Size(95, 24), Checked = true };
            this.Out2TypeInvRadioButton = new RadioButton { Name = "Out2TypeInvRadioButton", Text = "Inverted", Location = new Point(115, 30), Size = new Size(95, 24) };
            this.Output3GroupBox = NewGroupBox("Output3GroupBox", "Output 3", 540, 10, 250, 200);
            this.FunctionName3Label = NewLabel("FunctionName3Label", "", 85, 30, 155);
            this.Range3TextBox = NewTextBox("Range3TextBox", 110, 72, 70);
            this.Out3TypeNormalRadioButton = new RadioButton { Name = "Out3TypeNormalRadioButton", Text = "Normal", Location = new Point(12, 30), Size = new Size(95, 24), Checked = true };
            this.Out3TypeInvRadioButton = new RadioButton { Name = "Out3TypeInvRadioButton", Text = "Inverted", Location = new Point(115, 30), Size = new Size(95, 24) };

            this.Output1GroupBox.Controls.AddRange(new Control[] { this.FunctionName1Label, this.Range1TextBox, DirectionGroupBox(this.Out1TypeNormalRadioButton, this.Out1TypeInvRadioButton) });
            this.Output2GroupBox.Controls.AddRange(new Control[] { this.FunctionName2Label, this.Range2TextBox, DirectionGroupBox(this.Out2TypeNormalRadioButton, this.Out2TypeInvRadioButton) });
            this.Output3GroupBox.Controls.AddRange(new Control[] { this.FunctionName3Label, this.Range3TextBox, DirectionGroupBox(this.Out3TypeNormalRadioButton, this.Out3TypeInvRadioButton) });
            foreach (GroupBox output in new[] { this.Output1GroupBox, this.Output2GroupBox, this.Output3GroupBox })
            {
                output.Controls.AddRange(new Control[] { NewLabel("", "Function:", 12, 30, 70), NewLabel("", "Range ±", 12, 75, 95), NewLabel("", "°", 185, 75, 30) });
            }
            this.Controls.AddRange(new Control[] { this.Output1GroupBox, this.Output2GroupBox, this.Output3GroupBox });
            this.Name = "DACEditWindow";
        }

        static GroupBox DirectionGroupBox(RadioButton normal, RadioButton inverted)
        {
            GroupBox direction = NewGroupBox("", "Direction", 12, 115, 226, 70);
            direction.Controls.AddRange(new Control[] { normal, inverted });
            return direction;
        }

        private GroupBox Output1GroupBox;
        private Label FunctionName1Label;
        private TextBox Range1TextBox;
        private RadioButton Out1TypeNormalRadioButton;
        private RadioButton Out1TypeInvRadioButton;
        private GroupBox Output2GroupBox;
        private Label FunctionName2Label;
        private TextBox Range2TextBox;
        private RadioButton Out2TypeNormalRadioButton;
        private RadioButton Out2TypeInvRadioButton;
        private GroupBox Output3GroupBox;
        private Label FunctionName3Label;
        private TextBox Range3TextBox;
        private RadioButton Out3TypeNormalRadioButton;
        private RadioButton Out3TypeInvRadioButton;
    }
}
