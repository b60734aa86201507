using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Configurator.Core;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// What the two inclination edit screens (TiltEditWindow, DACEditWindow) share, done as
    /// TiltAccelerationEditWindow and AccelerationEditWindow do it: the filter slider
    /// (staticFactor1-3), user information, Save to sensor, Load from file, Save to file and Close.
    /// Each screen adds its outputs, their bindings and its checks.
    /// </summary>
    public class InclinationEditWindow : InterfaceFile
    {
        /// <summary>
        /// Index is the slider position and the value is the N to upload. Index 0 is always 0,
        /// shown as "Filter disabled".
        /// </summary>
        List<float> trackBarPoints = new List<float> { 0 };

        protected readonly TrackBar trackBar1 = new TrackBar { Name = "trackBar1", Location = new Point(12, 62), Size = new Size(490, 45), Maximum = 500 };
        protected readonly Label FilterCutOffFrequencyLabel = NewLabel("FilterCutOffFrequencyLabel", "Filter disabled", 145, 32, 200);
        protected readonly TextBox UserFieldTextBox = NewTextBox("UserFieldTextBox", 12, 60, 226);
        protected readonly Button LoadFromFileButton = NewButton("LoadFromFileButton", "Load from file", 10);
        protected readonly Button SaveToFileButton = NewButton("SaveToFileButton", "Save to file", 170);
        protected readonly Button SaveToSensorButton = NewButton("SaveToSensorButton", "Save to sensor", 480);
        protected readonly Button CloseButton = NewButton("CloseButton", "Close", 640);

        public InclinationEditWindow()
        {
            Size = new Size(800, 600);
            BackgroundImage = Properties.Resources.achtergrond_raster;
            GroupBox FilterGroupBox = NewGroupBox("FilterGroupBox", "Low pass filter", 10, 275, 515, 130);
            FilterGroupBox.Controls.AddRange(new Control[] { NewLabel("label17", "Cut-off frequency:", 12, 32, 130), FilterCutOffFrequencyLabel, trackBar1 });
            GroupBox UserFieldGroupBox = NewGroupBox("UserFieldGroupBox", "User information", 540, 275, 250, 130);
            UserFieldGroupBox.Controls.AddRange(new Control[] { NewLabel("label18", "Text stored in the sensor:", 12, 32, 226), UserFieldTextBox });
            Controls.AddRange(new Control[] { FilterGroupBox, UserFieldGroupBox, LoadFromFileButton, SaveToFileButton, SaveToSensorButton, CloseButton });

            trackBar1.Scroll += TrackBar1_Scroll;
            SaveToSensorButton.Click += SaveToSensorButton_Click;
            SaveToFileButton.Click += (sender, e) => FileSaverAndLoader.OpenSelectionBox();
            LoadFromFileButton.Click += (sender, e) =>
            {
                FileSaverAndLoader.UploadText();
                MainForm.RefreshControls();
            };
            CloseButton.Click += (sender, e) => MainForm.SetWindow(MainForm.WindowType.sumWindow);
        }

        protected static Label NewLabel(string name, string text, int x, int y, int width)
        {
            return new Label { Name = name, Text = text, Location = new Point(x, y), Size = new Size(width, 20) };
        }

        protected static TextBox NewTextBox(string name, int x, int y, int width)
        {
            return new TextBox { Name = name, Location = new Point(x, y), Size = new Size(width, 20) };
        }

        protected static GroupBox NewGroupBox(string name, string text, int x, int y, int width, int height)
        {
            return new GroupBox { Name = name, Text = text, Location = new Point(x, y), Size = new Size(width, height), BackColor = Color.Transparent };
        }

        static Button NewButton(string name, string text, int x)
        {
            return new Button { Name = name, Text = text, Location = new Point(x, 550), Size = new Size(150, 35), UseVisualStyleBackColor = true };
        }

        public override void SetupWindow()
        {
            MainForm.Enable(CloseButton);
            MainForm.Enable(LoadFromFileButton);
            MainForm.Enable(SaveToFileButton);
            // The Scroll event fires only when the user moves the slider.
            TrackBar1_Scroll(null, null);
            base.SetupWindow();
        }

        /// <summary>
        /// Shows the used outputs and builds the slider table before the bindings, since SetN and
        /// GetN index into it.
        /// </summary>
        public override void EnterForm()
        {
            CheckOutputs();
            MainForm.ProbeRegister(iRegisterList.userInformation);

            // From the factor for 0.01 Hz up in 0.01 Hz steps until FtoN gives 0, as the
            // acceleration edit screens build theirs; reversed, index 0 holds that 0.
            trackBarPoints = new List<float>();
            for (int n = (int)GlobalMethods.FtoN(0.01f); ; n = (int)GlobalMethods.FtoN((float)Math.Round(GlobalMethods.NtoF(n) + 0.01, 2)))
            {
                trackBarPoints.Insert(0, n);
                if (n == 0) break;
            }
            try { MainForm.f.Invoke((MethodInvoker)delegate { trackBar1.Maximum = trackBarPoints.Count - 1; }); }
            catch (ObjectDisposedException) { }

            Clear();
            SetControls();
            // Only factor 1 sets the slider; all three upload the same slider point.
            AddTextControl(null, ReferenceHeader.Comp.registerList.staticFactor1, SetN, GetN, ControlFlow.cUpdateable, "Static filter factor 1");
            AddTextControl(null, ReferenceHeader.Comp.registerList.staticFactor2, null, GetN, ControlFlow.cUpdateable, "Static filter factor 2");
            AddTextControl(null, ReferenceHeader.Comp.registerList.staticFactor3, null, GetN, ControlFlow.cUpdateable, "Static filter factor 3");
            AddTextControl(UserFieldTextBox, iRegisterList.userInformation, ControlFlow.cUpdateable, "User information label");
        }

        /// <summary>
        /// Shows and enables each used output's group, hides and disables the others; the boxes of
        /// a disabled group are not uploaded.
        /// </summary>
        protected virtual void CheckOutputs()
        {
        }

        protected virtual void SetControls()
        {
        }

        /// <summary>
        /// The screen's checks before a save; false stops it.
        /// </summary>
        protected virtual bool CheckErrors()
        {
            return true;
        }

        protected static void ShowIfUsed(Control group, bool used)
        {
            if (used)
            {
                MainForm.MakeVisible(group);
                MainForm.Enable(group);
            }
            else
            {
                MainForm.MakeInvisible(group);
                MainForm.Disable(group);
            }
        }

        public string GetN(string dummy)
        {
            return trackBarPoints.ElementAt(MainForm.GetTrackBarValue(trackBar1)).ToString();
        }

        /// <summary>
        /// Moves the slider to the position whose N lies nearest the register's; text that is no
        /// whole number moves it to 0.
        /// </summary>
        public string SetN(string input)
        {
            int position = 0;
            if (int.TryParse(input, out int n))
            {
                position = trackBarPoints.IndexOf(trackBarPoints.OrderBy(point => Math.Abs(point - n)).First());
            }
            MainForm.UpdateTrackbar(trackBar1, position);
            return "";
        }

        void TrackBar1_Scroll(object sender, EventArgs e)
        {
            int position = MainForm.GetTrackBarValue(trackBar1);
            MainForm.UpdateTextBox(FilterCutOffFrequencyLabel, position == 0 ? "Filter disabled"
                : GlobalMethods.NtoF((int)trackBarPoints.ElementAt(position)).ToString("N2") + "Hz");
        }

        void SaveToSensorButton_Click(object sender, EventArgs e)
        {
            Progress.SetProgressBar(Progress.saving);
            if (!CheckErrors())
            {
                Progress.SetProgressBar(Progress.savingStopped);
                return;
            }
            // SetupWindow enables them again once the upload has been read back.
            MainForm.Disable(CloseButton);
            MainForm.Disable(LoadFromFileButton);
            MainForm.Disable(SaveToFileButton);
            // A setting without a control of its own (warnings, filter factors, directions) always
            // uploads; one with a control only where that control is enabled.
            List<TextControl> upload = TextControls.Where(t => t.flow == ControlFlow.cUpdateable && (t.target == null || t.target.Enabled)).ToList();
            upload.ForEach(t => t.canUpload = true);
            MainForm.DataUploadStarted(upload.Count);
        }

        public override List<string> GetPDF()
        {
            List<string> lines = new List<string> { "TECHNICAL INFORMATION" };
            lines.Add(FilterCutOffFrequencyLabel.Text.Contains("disabled") ? "low pass filter: disabled"
                : "low pass filter: enabled (Frequency: " + FilterCutOffFrequencyLabel.Text + ")");
            lines.Add("Zeroïng: enabled");
            lines.Add("");
            return lines;
        }
    }
}
