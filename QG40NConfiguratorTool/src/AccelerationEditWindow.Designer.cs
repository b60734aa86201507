using System.ComponentModel;

namespace QG40NConfiguratorTool
{
    partial class AccelerationEditWindow
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer created container-owned components. Child
            // controls are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccelerationEditWindow));
            this.LoadFromFileButton = new System.Windows.Forms.Button();
            this.SaveToFileButton = new System.Windows.Forms.Button();
            this.SaveToSensorButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.UserFieldGroupBox = new System.Windows.Forms.GroupBox();
            this.UserFieldTextBox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.FilterGroupBox = new System.Windows.Forms.GroupBox();
            this.FilterCutOffFrequencyLabel = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.Output2GroupBox = new System.Windows.Forms.GroupBox();
            this.FunctionName2Label = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.Output1GroupBox = new System.Windows.Forms.GroupBox();
            this.FunctionName1Label = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.Output3GroupBox = new System.Windows.Forms.GroupBox();
            this.FunctionName3Label = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.AccelerationRangeGroupBox = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.AccelerationRangeTextBox = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.Output2Container = new System.Windows.Forms.Panel();
            this.Out2TypeNormalRadioButton = new System.Windows.Forms.RadioButton();
            this.Out2TypeInvRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.Output1Container = new System.Windows.Forms.Panel();
            this.Out1TypeNormalRadioButton = new System.Windows.Forms.RadioButton();
            this.Out1TypeInvRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.Output3Container = new System.Windows.Forms.Panel();
            this.Out3TypeNormalRadioButton = new System.Windows.Forms.RadioButton();
            this.Out3TypeInvRadioButton = new System.Windows.Forms.RadioButton();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.AccelerationRangeGroupBox.SuspendLayout();
            this.Output3GroupBox.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.Output3Container.SuspendLayout();
            this.Output2GroupBox.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.Output2Container.SuspendLayout();
            this.Output1GroupBox.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.Output1Container.SuspendLayout();
            this.FilterGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.UserFieldGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AccelerationRangeGroupBox
            // 
            this.AccelerationRangeGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.AccelerationRangeGroupBox.Controls.Add(this.label4);
            this.AccelerationRangeGroupBox.Controls.Add(this.label5);
            this.AccelerationRangeGroupBox.Controls.Add(this.AccelerationRangeTextBox);
            resources.ApplyResources(this.AccelerationRangeGroupBox, "AccelerationRangeGroupBox");
            this.AccelerationRangeGroupBox.Name = "AccelerationRangeGroupBox";
            this.AccelerationRangeGroupBox.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // AccelerationRangeTextBox
            // 
            resources.ApplyResources(this.AccelerationRangeTextBox, "AccelerationRangeTextBox");
            this.AccelerationRangeTextBox.Name = "AccelerationRangeTextBox";
            // 
            // Output3GroupBox
            // 
            this.Output3GroupBox.BackColor = System.Drawing.Color.Transparent;
            this.Output3GroupBox.Controls.Add(this.groupBox6);
            this.Output3GroupBox.Controls.Add(this.FunctionName3Label);
            this.Output3GroupBox.Controls.Add(this.label2);
            resources.ApplyResources(this.Output3GroupBox, "Output3GroupBox");
            this.Output3GroupBox.Name = "Output3GroupBox";
            this.Output3GroupBox.TabStop = false;
            // 
            // groupBox6
            // 
            this.groupBox6.BackColor = System.Drawing.Color.Transparent;
            this.groupBox6.Controls.Add(this.Output3Container);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // Output3Container
            // 
            this.Output3Container.Controls.Add(this.Out3TypeNormalRadioButton);
            this.Output3Container.Controls.Add(this.Out3TypeInvRadioButton);
            resources.ApplyResources(this.Output3Container, "Output3Container");
            this.Output3Container.Name = "Output3Container";
            // 
            // Out3TypeNormalRadioButton
            // 
            resources.ApplyResources(this.Out3TypeNormalRadioButton, "Out3TypeNormalRadioButton");
            this.Out3TypeNormalRadioButton.Checked = true;
            this.Out3TypeNormalRadioButton.Name = "Out3TypeNormalRadioButton";
            this.Out3TypeNormalRadioButton.TabStop = true;
            this.Out3TypeNormalRadioButton.UseVisualStyleBackColor = true;
            // 
            // Out3TypeInvRadioButton
            // 
            resources.ApplyResources(this.Out3TypeInvRadioButton, "Out3TypeInvRadioButton");
            this.Out3TypeInvRadioButton.Name = "Out3TypeInvRadioButton";
            this.Out3TypeInvRadioButton.TabStop = true;
            this.Out3TypeInvRadioButton.UseVisualStyleBackColor = true;
            // 
            // FunctionName3Label
            // 
            resources.ApplyResources(this.FunctionName3Label, "FunctionName3Label");
            this.FunctionName3Label.Name = "FunctionName3Label";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // Output2GroupBox
            // 
            this.Output2GroupBox.BackColor = System.Drawing.Color.Transparent;
            this.Output2GroupBox.Controls.Add(this.groupBox4);
            this.Output2GroupBox.Controls.Add(this.FunctionName2Label);
            this.Output2GroupBox.Controls.Add(this.label26);
            resources.ApplyResources(this.Output2GroupBox, "Output2GroupBox");
            this.Output2GroupBox.Name = "Output2GroupBox";
            this.Output2GroupBox.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.Output2Container);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // Output2Container
            // 
            this.Output2Container.Controls.Add(this.Out2TypeNormalRadioButton);
            this.Output2Container.Controls.Add(this.Out2TypeInvRadioButton);
            resources.ApplyResources(this.Output2Container, "Output2Container");
            this.Output2Container.Name = "Output2Container";
            // 
            // Out2TypeNormalRadioButton
            // 
            resources.ApplyResources(this.Out2TypeNormalRadioButton, "Out2TypeNormalRadioButton");
            this.Out2TypeNormalRadioButton.Checked = true;
            this.Out2TypeNormalRadioButton.Name = "Out2TypeNormalRadioButton";
            this.Out2TypeNormalRadioButton.TabStop = true;
            this.Out2TypeNormalRadioButton.UseVisualStyleBackColor = true;
            // 
            // Out2TypeInvRadioButton
            // 
            resources.ApplyResources(this.Out2TypeInvRadioButton, "Out2TypeInvRadioButton");
            this.Out2TypeInvRadioButton.Name = "Out2TypeInvRadioButton";
            this.Out2TypeInvRadioButton.TabStop = true;
            this.Out2TypeInvRadioButton.UseVisualStyleBackColor = true;
            // 
            // FunctionName2Label
            // 
            resources.ApplyResources(this.FunctionName2Label, "FunctionName2Label");
            this.FunctionName2Label.Name = "FunctionName2Label";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // Output1GroupBox
            // 
            this.Output1GroupBox.BackColor = System.Drawing.Color.Transparent;
            this.Output1GroupBox.Controls.Add(this.groupBox5);
            this.Output1GroupBox.Controls.Add(this.FunctionName1Label);
            this.Output1GroupBox.Controls.Add(this.label23);
            resources.ApplyResources(this.Output1GroupBox, "Output1GroupBox");
            this.Output1GroupBox.Name = "Output1GroupBox";
            this.Output1GroupBox.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.Color.Transparent;
            this.groupBox5.Controls.Add(this.Output1Container);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // Output1Container
            // 
            this.Output1Container.Controls.Add(this.Out1TypeNormalRadioButton);
            this.Output1Container.Controls.Add(this.Out1TypeInvRadioButton);
            resources.ApplyResources(this.Output1Container, "Output1Container");
            this.Output1Container.Name = "Output1Container";
            // 
            // Out1TypeNormalRadioButton
            // 
            resources.ApplyResources(this.Out1TypeNormalRadioButton, "Out1TypeNormalRadioButton");
            this.Out1TypeNormalRadioButton.Checked = true;
            this.Out1TypeNormalRadioButton.Name = "Out1TypeNormalRadioButton";
            this.Out1TypeNormalRadioButton.TabStop = true;
            this.Out1TypeNormalRadioButton.UseVisualStyleBackColor = true;
            // 
            // Out1TypeInvRadioButton
            // 
            resources.ApplyResources(this.Out1TypeInvRadioButton, "Out1TypeInvRadioButton");
            this.Out1TypeInvRadioButton.Name = "Out1TypeInvRadioButton";
            this.Out1TypeInvRadioButton.TabStop = true;
            this.Out1TypeInvRadioButton.UseVisualStyleBackColor = true;
            // 
            // FunctionName1Label
            // 
            resources.ApplyResources(this.FunctionName1Label, "FunctionName1Label");
            this.FunctionName1Label.Name = "FunctionName1Label";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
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
            // LoadFromFileButton
            // 
            resources.ApplyResources(this.LoadFromFileButton, "LoadFromFileButton");
            this.LoadFromFileButton.Name = "LoadFromFileButton";
            this.LoadFromFileButton.UseVisualStyleBackColor = true;
            this.LoadFromFileButton.Click += new System.EventHandler(this.LoadFromFileButton_Click);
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
            // AccelerationEditWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::QG40NConfiguratorTool.Properties.Resources.achtergrond_raster;
            this.Controls.Add(this.AccelerationRangeGroupBox);
            this.Controls.Add(this.Output3GroupBox);
            this.Controls.Add(this.Output2GroupBox);
            this.Controls.Add(this.Output1GroupBox);
            this.Controls.Add(this.FilterGroupBox);
            this.Controls.Add(this.UserFieldGroupBox);
            this.Controls.Add(this.LoadFromFileButton);
            this.Controls.Add(this.SaveToFileButton);
            this.Controls.Add(this.SaveToSensorButton);
            this.Controls.Add(this.CloseButton);
            this.Name = "AccelerationEditWindow";
            this.AccelerationRangeGroupBox.ResumeLayout(false);
            this.AccelerationRangeGroupBox.PerformLayout();
            this.Output3GroupBox.ResumeLayout(false);
            this.Output3GroupBox.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.Output3Container.ResumeLayout(false);
            this.Output3Container.PerformLayout();
            this.Output2GroupBox.ResumeLayout(false);
            this.Output2GroupBox.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.Output2Container.ResumeLayout(false);
            this.Output2Container.PerformLayout();
            this.Output1GroupBox.ResumeLayout(false);
            this.Output1GroupBox.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.Output1Container.ResumeLayout(false);
            this.Output1Container.PerformLayout();
            this.FilterGroupBox.ResumeLayout(false);
            this.FilterGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.UserFieldGroupBox.ResumeLayout(false);
            this.UserFieldGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button LoadFromFileButton;
        private System.Windows.Forms.Button SaveToFileButton;
        private System.Windows.Forms.Button SaveToSensorButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.GroupBox UserFieldGroupBox;
        private System.Windows.Forms.TextBox UserFieldTextBox;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox FilterGroupBox;
        /// <summary>
        /// GetPDF reads this text back and looks for "disabled" to decide how to report the filter.
        /// </summary>
        private System.Windows.Forms.Label FilterCutOffFrequencyLabel;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox Output2GroupBox;
        private System.Windows.Forms.Label FunctionName2Label;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.GroupBox Output1GroupBox;
        private System.Windows.Forms.Label FunctionName1Label;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox Output3GroupBox;
        private System.Windows.Forms.Label FunctionName3Label;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox AccelerationRangeGroupBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Checked against connectedSensor.maxMeasuringRange before saving to the sensor. The
        /// report adds "g".
        /// </summary>
        private System.Windows.Forms.TextBox AccelerationRangeTextBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Panel Output2Container;
        private System.Windows.Forms.RadioButton Out2TypeNormalRadioButton;
        private System.Windows.Forms.RadioButton Out2TypeInvRadioButton;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Panel Output1Container;
        /// <summary>
        /// Checked means output direction "0". The designer starts each output on normal.
        /// </summary>
        private System.Windows.Forms.RadioButton Out1TypeNormalRadioButton;
        private System.Windows.Forms.RadioButton Out1TypeInvRadioButton;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Panel Output3Container;
        private System.Windows.Forms.RadioButton Out3TypeNormalRadioButton;
        private System.Windows.Forms.RadioButton Out3TypeInvRadioButton;
        /// <summary>
        /// The value is an index into trackBarPoints. CheckOutputs replaces the designer Maximum of
        /// 500 with the table size minus one.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBar1;
    }
}
