using System.Drawing;
using System.Windows.Forms;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Start screen shown while no sensor is identified; it shows the connection state.
    /// </summary>
    public class MainWindow : UserControl
    {
        private Label StateLabel;

        public MainWindow()
        {
            StateLabel = new Label
            {
                Dock = DockStyle.Fill,
                Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter,
                BackColor = Color.Transparent,
                Text = "Starting..."
            };
            BackColor = Color.Transparent;
            Dock = DockStyle.Fill;
            Controls.Add(StateLabel);
        }

        public string State => StateLabel.Text;

        /// <summary>
        /// Called from the polling thread; the label is updated on the UI thread.
        /// </summary>
        public void ChangeState(string text)
        {
            MainForm.UpdateTextBox(StateLabel, text);
        }
    }
}
