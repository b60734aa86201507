namespace QG40NConfiguratorTool
{
    partial class TiltAccelerationEditWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TiltAccelerationEditWindow));
            this.Switch3GroupBox = new System.Windows.Forms.GroupBox();
            this.FunctionNameSW3Label = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.AlarmSetPointSW3TextBox = new System.Windows.Forms.TextBox();
            this.AlarmDelayOffTimeSW3TextBox = new System.Windows.Forms.TextBox();
            this.AlarmDelayOnTimeSW3TextBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.AlarmHysteresisSW3TextBox = new System.Windows.Forms.TextBox();
            this.LoadFromFileButton = new System.Windows.Forms.Button();
            this.UserFieldGroupBox = new System.Windows.Forms.GroupBox();
            this.UserFieldTextBox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.FilterGroupBox = new System.Windows.Forms.GroupBox();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.FilterCutOffFrequencyLabel = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.SaveToFileButton = new System.Windows.Forms.Button();
            this.SaveToSensorButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.Switch1GroupBox = new System.Windows.Forms.GroupBox();
            this.FunctionNameSW1Label = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.AlarmSW1GroupBox = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.AlarmSetPointSW1TextBox = new System.Windows.Forms.TextBox();
            this.AlarmDelayOffTimeSW1TextBox = new System.Windows.Forms.TextBox();
            this.AlarmDelayOnTimeSW1TextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.AlarmHysteresisSW1TextBox = new System.Windows.Forms.TextBox();
            this.Switch2GroupBox = new System.Windows.Forms.GroupBox();
            this.FunctionNameSW2Label = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.AlarmSW2GroupBox = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.AlarmSetPointSW2TextBox = new System.Windows.Forms.TextBox();
            this.AlarmDelayOnTimeSW2TextBox = new System.Windows.Forms.TextBox();
            this.AlarmDelayOffTimeSW2TextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.AlarmHysteresisSW2TextBox = new System.Windows.Forms.TextBox();
            this.Switch3GroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.UserFieldGroupBox.SuspendLayout();
            this.FilterGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.Switch1GroupBox.SuspendLayout();
            this.AlarmSW1GroupBox.SuspendLayout();
            this.Switch2GroupBox.SuspendLayout();
            this.AlarmSW2GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // Switch3GroupBox
            // 
            this.Switch3GroupBox.BackColor = System.Drawing.Color.Transparent;
            this.Switch3GroupBox.Controls.Add(this.FunctionNameSW3Label);
            this.Switch3GroupBox.Controls.Add(this.label2);
            this.Switch3GroupBox.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.Switch3GroupBox, "Switch3GroupBox");
            this.Switch3GroupBox.Name = "Switch3GroupBox";
            this.Switch3GroupBox.TabStop = false;
            // 
            // FunctionNameSW3Label
            // 
            resources.ApplyResources(this.FunctionNameSW3Label, "FunctionNameSW3Label");
            this.FunctionNameSW3Label.Name = "FunctionNameSW3Label";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.AlarmSetPointSW3TextBox);
            this.groupBox2.Controls.Add(this.AlarmDelayOffTimeSW3TextBox);
            this.groupBox2.Controls.Add(this.AlarmDelayOnTimeSW3TextBox);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.AlarmHysteresisSW3TextBox);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // AlarmSetPointSW3TextBox
            // 
            resources.ApplyResources(this.AlarmSetPointSW3TextBox, "AlarmSetPointSW3TextBox");
            this.AlarmSetPointSW3TextBox.Name = "AlarmSetPointSW3TextBox";
            // 
            // AlarmDelayOffTimeSW3TextBox
            // 
            resources.ApplyResources(this.AlarmDelayOffTimeSW3TextBox, "AlarmDelayOffTimeSW3TextBox");
            this.AlarmDelayOffTimeSW3TextBox.Name = "AlarmDelayOffTimeSW3TextBox";
            // 
            // AlarmDelayOnTimeSW3TextBox
            // 
            resources.ApplyResources(this.AlarmDelayOnTimeSW3TextBox, "AlarmDelayOnTimeSW3TextBox");
            this.AlarmDelayOnTimeSW3TextBox.Name = "AlarmDelayOnTimeSW3TextBox";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // AlarmHysteresisSW3TextBox
            // 
            resources.ApplyResources(this.AlarmHysteresisSW3TextBox, "AlarmHysteresisSW3TextBox");
            this.AlarmHysteresisSW3TextBox.Name = "AlarmHysteresisSW3TextBox";
            // 
            // LoadFromFileButton
            // 
            resources.ApplyResources(this.LoadFromFileButton, "LoadFromFileButton");
            this.LoadFromFileButton.Name = "LoadFromFileButton";
            this.LoadFromFileButton.UseVisualStyleBackColor = true;
            this.LoadFromFileButton.Click += new System.EventHandler(this.LoadFromFileButton_Click);
            // 
            // UserFieldGroupBox
            // 
            this.UserFieldGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.UserFieldGroupBox.Controls.Add(this.UserFieldTextBox);
            this.UserFieldGroupBox.Controls.Add(this.label18);
            resources.ApplyResources(this.UserFieldGroupBox, "UserFieldGroupBox");
            this.UserFieldGroupBox.Name = "UserFieldGroupBox";
            this.UserFieldGroupBox.TabStop = false;
            // 
            // UserFieldTextBox
            // 
            resources.ApplyResources(this.UserFieldTextBox, "UserFieldTextBox");
            this.UserFieldTextBox.Name = "UserFieldTextBox";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // FilterGroupBox
            // 
            this.FilterGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.FilterGroupBox.Controls.Add(this.trackBar1);
            this.FilterGroupBox.Controls.Add(this.FilterCutOffFrequencyLabel);
            this.FilterGroupBox.Controls.Add(this.label17);
            resources.ApplyResources(this.FilterGroupBox, "FilterGroupBox");
            this.FilterGroupBox.Name = "FilterGroupBox";
            this.FilterGroupBox.TabStop = false;
            // 
            // trackBar1
            // 
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.Maximum = 500;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Value = 1;
            this.trackBar1.Scroll += new System.EventHandler(this.TrackBar1_Scroll);
            // 
            // FilterCutOffFrequencyLabel
            // 
            resources.ApplyResources(this.FilterCutOffFrequencyLabel, "FilterCutOffFrequencyLabel");
            this.FilterCutOffFrequencyLabel.Name = "FilterCutOffFrequencyLabel";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // SaveToFileButton
            // 
            resources.ApplyResources(this.SaveToFileButton, "SaveToFileButton");
            this.SaveToFileButton.Name = "SaveToFileButton";
            this.SaveToFileButton.UseVisualStyleBackColor = true;
            this.SaveToFileButton.Click += new System.EventHandler(this.SaveToFileButton_Click);
            // 
            // SaveToSensorButton
            // 
            resources.ApplyResources(this.SaveToSensorButton, "SaveToSensorButton");
            this.SaveToSensorButton.Name = "SaveToSensorButton";
            this.SaveToSensorButton.UseVisualStyleBackColor = true;
            this.SaveToSensorButton.Click += new System.EventHandler(this.SaveToSensorButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.FlatAppearance.BorderColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // Switch1GroupBox
            // 
            this.Switch1GroupBox.BackColor = System.Drawing.Color.Transparent;
            this.Switch1GroupBox.Controls.Add(this.FunctionNameSW1Label);
            this.Switch1GroupBox.Controls.Add(this.label23);
            this.Switch1GroupBox.Controls.Add(this.AlarmSW1GroupBox);
            resources.ApplyResources(this.Switch1GroupBox, "Switch1GroupBox");
            this.Switch1GroupBox.Name = "Switch1GroupBox";
            this.Switch1GroupBox.TabStop = false;
            // 
            // FunctionNameSW1Label
            // 
            resources.ApplyResources(this.FunctionNameSW1Label, "FunctionNameSW1Label");
            this.FunctionNameSW1Label.Name = "FunctionNameSW1Label";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // AlarmSW1GroupBox
            // 
            this.AlarmSW1GroupBox.BackColor = System.Drawing.Color.Transparent;
            this.AlarmSW1GroupBox.Controls.Add(this.label4);
            this.AlarmSW1GroupBox.Controls.Add(this.label12);
            this.AlarmSW1GroupBox.Controls.Add(this.label5);
            this.AlarmSW1GroupBox.Controls.Add(this.AlarmSetPointSW1TextBox);
            this.AlarmSW1GroupBox.Controls.Add(this.AlarmDelayOffTimeSW1TextBox);
            this.AlarmSW1GroupBox.Controls.Add(this.AlarmDelayOnTimeSW1TextBox);
            this.AlarmSW1GroupBox.Controls.Add(this.label11);
            this.AlarmSW1GroupBox.Controls.Add(this.AlarmHysteresisSW1TextBox);
            resources.ApplyResources(this.AlarmSW1GroupBox, "AlarmSW1GroupBox");
            this.AlarmSW1GroupBox.Name = "AlarmSW1GroupBox";
            this.AlarmSW1GroupBox.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // AlarmSetPointSW1TextBox
            // 
            resources.ApplyResources(this.AlarmSetPointSW1TextBox, "AlarmSetPointSW1TextBox");
            this.AlarmSetPointSW1TextBox.Name = "AlarmSetPointSW1TextBox";
            // 
            // AlarmDelayOffTimeSW1TextBox
            // 
            resources.ApplyResources(this.AlarmDelayOffTimeSW1TextBox, "AlarmDelayOffTimeSW1TextBox");
            this.AlarmDelayOffTimeSW1TextBox.Name = "AlarmDelayOffTimeSW1TextBox";
            // 
            // AlarmDelayOnTimeSW1TextBox
            // 
            resources.ApplyResources(this.AlarmDelayOnTimeSW1TextBox, "AlarmDelayOnTimeSW1TextBox");
            this.AlarmDelayOnTimeSW1TextBox.Name = "AlarmDelayOnTimeSW1TextBox";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // AlarmHysteresisSW1TextBox
            // 
            resources.ApplyResources(this.AlarmHysteresisSW1TextBox, "AlarmHysteresisSW1TextBox");
            this.AlarmHysteresisSW1TextBox.Name = "AlarmHysteresisSW1TextBox";
            // 
            // Switch2GroupBox
            // 
            this.Switch2GroupBox.BackColor = System.Drawing.Color.Transparent;
            this.Switch2GroupBox.Controls.Add(this.FunctionNameSW2Label);
            this.Switch2GroupBox.Controls.Add(this.label26);
            this.Switch2GroupBox.Controls.Add(this.AlarmSW2GroupBox);
            resources.ApplyResources(this.Switch2GroupBox, "Switch2GroupBox");
            this.Switch2GroupBox.Name = "Switch2GroupBox";
            this.Switch2GroupBox.TabStop = false;
            // 
            // FunctionNameSW2Label
            // 
            resources.ApplyResources(this.FunctionNameSW2Label, "FunctionNameSW2Label");
            this.FunctionNameSW2Label.Name = "FunctionNameSW2Label";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // AlarmSW2GroupBox
            // 
            this.AlarmSW2GroupBox.BackColor = System.Drawing.Color.Transparent;
            this.AlarmSW2GroupBox.Controls.Add(this.label7);
            this.AlarmSW2GroupBox.Controls.Add(this.label8);
            this.AlarmSW2GroupBox.Controls.Add(this.label13);
            this.AlarmSW2GroupBox.Controls.Add(this.AlarmSetPointSW2TextBox);
            this.AlarmSW2GroupBox.Controls.Add(this.AlarmDelayOnTimeSW2TextBox);
            this.AlarmSW2GroupBox.Controls.Add(this.AlarmDelayOffTimeSW2TextBox);
            this.AlarmSW2GroupBox.Controls.Add(this.label16);
            this.AlarmSW2GroupBox.Controls.Add(this.AlarmHysteresisSW2TextBox);
            resources.ApplyResources(this.AlarmSW2GroupBox, "AlarmSW2GroupBox");
            this.AlarmSW2GroupBox.Name = "AlarmSW2GroupBox";
            this.AlarmSW2GroupBox.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Name = "label13";
            // 
            // AlarmSetPointSW2TextBox
            // 
            resources.ApplyResources(this.AlarmSetPointSW2TextBox, "AlarmSetPointSW2TextBox");
            this.AlarmSetPointSW2TextBox.Name = "AlarmSetPointSW2TextBox";
            // 
            // AlarmDelayOnTimeSW2TextBox
            // 
            resources.ApplyResources(this.AlarmDelayOnTimeSW2TextBox, "AlarmDelayOnTimeSW2TextBox");
            this.AlarmDelayOnTimeSW2TextBox.Name = "AlarmDelayOnTimeSW2TextBox";
            // 
            // AlarmDelayOffTimeSW2TextBox
            // 
            resources.ApplyResources(this.AlarmDelayOffTimeSW2TextBox, "AlarmDelayOffTimeSW2TextBox");
            this.AlarmDelayOffTimeSW2TextBox.Name = "AlarmDelayOffTimeSW2TextBox";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // AlarmHysteresisSW2TextBox
            // 
            resources.ApplyResources(this.AlarmHysteresisSW2TextBox, "AlarmHysteresisSW2TextBox");
            this.AlarmHysteresisSW2TextBox.Name = "AlarmHysteresisSW2TextBox";
            // 
            // TiltAccelerationEditWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Switch3GroupBox);
            this.Controls.Add(this.LoadFromFileButton);
            this.Controls.Add(this.UserFieldGroupBox);
            this.Controls.Add(this.FilterGroupBox);
            this.Controls.Add(this.SaveToFileButton);
            this.Controls.Add(this.SaveToSensorButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.Switch1GroupBox);
            this.Controls.Add(this.Switch2GroupBox);
            this.Name = "TiltAccelerationEditWindow";
            this.Switch3GroupBox.ResumeLayout(false);
            this.Switch3GroupBox.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.UserFieldGroupBox.ResumeLayout(false);
            this.UserFieldGroupBox.PerformLayout();
            this.FilterGroupBox.ResumeLayout(false);
            this.FilterGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.Switch1GroupBox.ResumeLayout(false);
            this.Switch1GroupBox.PerformLayout();
            this.AlarmSW1GroupBox.ResumeLayout(false);
            this.AlarmSW1GroupBox.PerformLayout();
            this.Switch2GroupBox.ResumeLayout(false);
            this.Switch2GroupBox.PerformLayout();
            this.AlarmSW2GroupBox.ResumeLayout(false);
            this.AlarmSW2GroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TextBox UserFieldTextBox;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox FilterGroupBox;
        private System.Windows.Forms.Label FilterCutOffFrequencyLabel;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox Switch2GroupBox;
        private System.Windows.Forms.GroupBox AlarmSW2GroupBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox AlarmSetPointSW2TextBox;
        private System.Windows.Forms.TextBox AlarmDelayOnTimeSW2TextBox;
        private System.Windows.Forms.TextBox AlarmDelayOffTimeSW2TextBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox AlarmHysteresisSW2TextBox;
        private System.Windows.Forms.GroupBox Switch1GroupBox;
        private System.Windows.Forms.Button SaveToFileButton;
        private System.Windows.Forms.Button SaveToSensorButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.GroupBox AlarmSW1GroupBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox AlarmSetPointSW1TextBox;
        private System.Windows.Forms.TextBox AlarmDelayOffTimeSW1TextBox;
        private System.Windows.Forms.TextBox AlarmDelayOnTimeSW1TextBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox AlarmHysteresisSW1TextBox;
        private System.Windows.Forms.Label FunctionNameSW1Label;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label FunctionNameSW2Label;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.GroupBox UserFieldGroupBox;
        private System.Windows.Forms.Button LoadFromFileButton;
        private System.Windows.Forms.GroupBox Switch3GroupBox;
        private System.Windows.Forms.Label FunctionNameSW3Label;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox AlarmSetPointSW3TextBox;
        private System.Windows.Forms.TextBox AlarmDelayOffTimeSW3TextBox;
        private System.Windows.Forms.TextBox AlarmDelayOnTimeSW3TextBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox AlarmHysteresisSW3TextBox;
        private System.Windows.Forms.TrackBar trackBar1;
    }
}
