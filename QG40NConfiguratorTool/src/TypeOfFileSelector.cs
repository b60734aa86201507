/*
 * Small fixed dialog that asks for a save format. Each button sets its public flag and closes the
 * form. The caller shows the dialog and then reads SavePDFFormat or SaveTXTFormat; if the window
 * is closed any other way, both flags stay false.
 */
using System;
using System.Windows.Forms;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Asks whether the settings are saved as a PDF report or as a .dis batch file.
    /// </summary>
    public class TypeOfFileSelector : Form
    {
        /// <summary>
        /// Both flags start false. At most one is set, because each click closes the form right
        /// after setting its flag.
        /// </summary>
        public bool SavePDFFormat;
        public bool SaveTXTFormat;
        private Button PDFButton;
        private Button TXTButton;

        public TypeOfFileSelector()
        {
            PDFButton = new Button { Text = "PDF", Location = new System.Drawing.Point(20, 50), Size = new System.Drawing.Size(100, 30) };
            TXTButton = new Button { Text = "TXT", Location = new System.Drawing.Point(140, 50), Size = new System.Drawing.Size(100, 30) };
            PDFButton.Click += PDFButton_Click;
            TXTButton.Click += TXTButton_Click;
            Controls.Add(new Label { Text = "Save the settings as:", Location = new System.Drawing.Point(20, 15), Size = new System.Drawing.Size(220, 25) });
            Controls.Add(PDFButton);
            Controls.Add(TXTButton);
            Text = "Save to file";
            ClientSize = new System.Drawing.Size(260, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // CenterParent only takes effect when the dialog is shown with an owner, as ShowDialog
            // does.
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        private void PDFButton_Click(object sender, EventArgs e)
        {
            SavePDFFormat = true;
            // Close ends the modal show, so the caller continues and reads the flag that was just
            // set.
            Close();
        }

        private void TXTButton_Click(object sender, EventArgs e)
        {
            SaveTXTFormat = true;
            Close();
        }
    }
}
