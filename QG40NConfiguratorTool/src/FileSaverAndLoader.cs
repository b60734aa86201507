using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Configurator.Core;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;
using static QG40NConfiguratorTool.ReferenceHeader;
using static QG40NConfiguratorTool.Properties.Settings;

namespace QG40NConfiguratorTool
{
    public static class FileSaverAndLoader
    {
        /// <summary>
        /// Win32 MB_TOPMOST flag, not defined by MessageBoxOptions.
        /// </summary>
        private const MessageBoxOptions MessageBoxTopMost = (MessageBoxOptions)0x40000;

        public static void OpenSelectionBox()
        {
            //change loading bar
            Progress.SetProgressBar(Progress.loading);
            TypeOfFileSelector file = new TypeOfFileSelector();
            file.ShowDialog();

            // PDF takes priority if the selector reports both formats. If it reports neither,
            // nothing is saved, yet the progress bar is still set to done.
            if (file.SavePDFFormat)
            {
                SaveDataToPDF();
            }
            else if (file.SaveTXTFormat)
            {
                SaveDataToTXT();
            }

            //change loading bar
            Progress.SetProgressBar(Progress.done);
        }

        /// <summary>
        /// Uploads data from a file - showing a file-open dialog (*.dis).
        /// </summary>
        public static void UploadText()
        {
            OpenFileDialog ofd = new OpenFileDialog()
            {
                Title = "Please Select a File",
                InitialDirectory = Default.ReadFromTxtDir,
                Filter = "DIS QG40N Batch File | *.dis",
                FilterIndex = 1
            };
            //Open dialog for file-open
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                
                //change loading bar
                Progress.SetProgressBar(Progress.loading);

                string filePath = ofd.FileName;
                Default.ReadFromTxtDir = Path.GetDirectoryName(filePath);
                Default.Save();

                //get the rows from the file (without line breaks).
                string[] fileRows = System.IO.File.ReadAllLines(ofd.FileName);
                
                string registerToWrite;
                string valueToWrite;
                bool writingError = false;
                for (int i = 0; i < fileRows.Length; i++)
                {
                    // Only lines longer than six characters and not starting with '#' are treated
                    // as data; blank lines and the '#' header block written by CreateTXTFile are
                    // skipped.
                    if (fileRows[i].Length > 6 && fileRows[i][0] != '#')
                    {
                        if (writingError) break; //stop writing after a writing error
                        bool canReadAndWrite = true;
                        // Characters 1 to 4 form the register number, so each data line must start
                        // with one letter followed by four digits, as CreateTXTFile writes them
                        // ("w" + register + "=" + value). A register number with other than four
                        // digits would break the round trip.
                        registerToWrite = fileRows[i][1] + "" + fileRows[i][2] + "" + fileRows[i][3] + "" + fileRows[i][4];
                        // The value is everything after the first '='. A line with no '=' makes
                        // IndexOf return -1, so the whole line becomes the value.
                        valueToWrite = fileRows[i].Substring(fileRows[i].IndexOf("=") + 1);
                        valueToWrite = valueToWrite.Trim();

                        //checking if registry is read only 
                        foreach (REG reg in Comp.registerList.canWriteList)
                        {
                            // Registers are matched by their text form, so the comparison depends
                            // on REG.register printing the same four digits that were read from
                            // the file.
                            if (reg.register.ToString() == registerToWrite)
                            {
                                if (reg.readOnly)
                                {
                                    canReadAndWrite = false;
                                }
                            }
                        }

                        // Registers not found in canWriteList keep canReadAndWrite true and are
                        // still written; only a listed read-only register or a register that is no
                        // number stops the load.
                        if (canReadAndWrite && Int32.TryParse(registerToWrite, out int register))
                        {
                            //loading the value
                            MainForm.WriteRegister(new REG(register), valueToWrite);
                        }
                        else
                        {
                            //the register is read only or no number, so no further values are written.
                            writingError = true;
                            // Lines written before the failing register stay written, so the
                            // sensor can be left partly configured.
                            break;
                        }


                    }
                }
                if (writingError) MessageBox.Show("Writing error: One or more of the parameters in the file have invalid registers attached to them", "Writing error.", MessageBoxButtons.OK);

            }

        }

        private static string GenerateDateString()
        {
            return DateTime.Now.Date.ToString("dd_MM_yyyy");
        }

        #region TXT File 
        private static void SaveDataToTXT()
        {
            string[] rowList = CreateTXTFile();

            

            SaveFileDialog sfd = new SaveFileDialog()
            {
                Title = "Please select a save location",
                InitialDirectory = Default.ReadFromTxtDir,
                Filter = "DIS QG40N Batch File | *.dis",
                FilterIndex = 1,
                FileName = connectedSensor.adjustedSensorName + "_" + GenerateDateString()
            };
            
            
            // The save location is remembered in ReadFromTxtDir, which is shared by the open
            // dialog and both save dialogs.
            if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName != "")
            {
                
                string filePath = sfd.FileName;
                Default.ReadFromTxtDir = Path.GetDirectoryName(filePath);
                Default.Save();

                // sfd.OpenFile creates or overwrites the chosen file.
                StreamWriter wr = new StreamWriter(sfd.OpenFile());
                for (int i = 0; i < rowList.Length; i++)
                {
                    wr.WriteLine(rowList[i]);
                }
                wr.Dispose();
                wr.Close();
            }
        }
        #endregion

        #region PDF File   
        private static void SaveDataToPDF()
        {
            
            // Where the system has no fonts that PDFsharp can find (Linux), its fallback resolver
            // serves them.
            if (GlobalFontSettings.FallbackFontResolver == null)
            {
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
            }
            PdfDocument document = new PdfDocument();
            document.Info.Title = "Sensor summary";

            PdfPage page = document.AddPage();

            XGraphics gfx = XGraphics.FromPdfPage(page);

            int x = 80, y = 60;
            int lineSpace = 3;
            int titleSize = 15;
            XFont titleFont = new XFont("Verdana", titleSize, XFontStyleEx.Bold);
            int textSize1 = 14;
            XFont textFont1 = new XFont("Verdana", textSize1, XFontStyleEx.Regular);
            int textSize2 = 12;
            XFont textFont2 = new XFont("Verdana", textSize2, XFontStyleEx.Regular);
            
            //File save menu.
            SaveFileDialog sfd = new SaveFileDialog()
            {
                Title = "Please select a save location",
                InitialDirectory = Default.ReadFromTxtDir,
                Filter = "PDF(*.pdf)|*.pdf",
                FilterIndex = 1,
                FileName = connectedSensor.adjustedSensorName + "_" + GenerateDateString()
            };
            
            
            //Get the text into rows
            string[] rowList = CreatePDFFile();
            //Write the rows to the PDF
            int yPos = y;
            for (int i = 0; i < rowList.Length; i++)
            {
                if (i == 0)
                {
                    gfx.DrawString(rowList[i], titleFont, XBrushes.Black,
                        new XRect(x, yPos, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
                    // yPos advances by the font size plus lineSpace, in PDF points, so the title
                    // is followed by 15 + 3 = 18 points. Rows beyond the page height are not moved
                    // to a new page.
                    yPos += titleSize;
                }
                else if (rowList[i].Length > 3 && Char.IsUpper(rowList[i][3]))
                {
                    gfx.DrawString(rowList[i], textFont1, XBrushes.Black,
                        new XRect(x, yPos, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
                    yPos += textSize1;
                }
                else
                {
                    gfx.DrawString(rowList[i], textFont2, XBrushes.Black,
                        new XRect(x, yPos, page.Width.Point, page.Height.Point), XStringFormats.TopLeft);
                    yPos += textSize2;
                }
                yPos += lineSpace;
            }

            //Save document
            try
            {
                // The save dialog is shown only after the page is drawn, so cancelling throws away
                // the layout already built.
                if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName != "")
                {
                    document.Save(sfd.FileName);
                    OpenPDF(sfd.FileName);
                }
            }
            catch (Exception)
            {
                    
                // A failed save is usually the target PDF still being open in a viewer. The
                // message is topmost so it stays in front of that viewer, and the save is tried
                // once more after the user confirms.
                MessageBox.Show("If file " + sfd.FileName.Split('\\').Last() + " is open, please close the file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxTopMost);
                try
                {
                    document.Save(sfd.FileName);
                    OpenPDF(sfd.FileName);

                }
                catch (Exception e)
                {
                    MessageBox.Show("Error: File not saved: \n" + e.Message);
                }
            }

        }

        /// <summary>
        /// Prompts user to open the saved PDF.
        /// </summary>
        /// <param name="Filename">Filename of the PDF.</param>
        private static void OpenPDF(string Filename)
        {
            try
            {
                if (MessageBox.Show("Do you want to open the file?", "" ,MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Process pdfProcess = new Process();
                    pdfProcess.StartInfo = new ProcessStartInfo(Filename)
                    {
                        CreateNoWindow = true,
                        UseShellExecute = true
                    };
                    pdfProcess.Start();
                }
            }
            catch (Exception)
            {
                // Failing to open the viewer is ignored because the file has already been saved.
                return;
            }
        }
        #endregion 
        
        #region CreateDataFile
        /// <summary>
        /// Prepares data to be created into a PDF file. 
        /// </summary>
        private static string[] CreatePDFFile()
        {
            //filling in standard data and adding a linebreak.
            List<string> rowList = new List<string>
            {
                "Sensor \"" + connectedSensor.adjustedSensorName + "\"", "", "SENSOR OVERVIEW",
                "Original name: " + MainForm.ReadRegister(iRegisterList.sensorName),
                "Sensitive axes: " + connectedSensor.sensitiveAxes,
                
            };
            //Stating Output configuration
            switch (connectedSensor.output)
            {
                // Any other output code adds no configuration line.
                case "ASP":
                    rowList.Add("Output configuration: Switching output PNP");
                    break;
                case "ASN":
                    rowList.Add("Output configuration: Switching output NPN");
                    break;
                case "AV":
                    rowList.Add("Output configuration: Analog voltage");
                    break;
                case "AI":
                    rowList.Add("Output configuration: Analog current");
                    break;
                default:
                    break;
            }

            rowList.Add("Mounting: " + connectedSensor.mounting);
            rowList.Add("Type: " + connectedSensor.type);
            rowList.Add("Actual range: ±" + connectedSensor.maxMeasuringRange.ToString() + "°");
            rowList.Add("Supply voltage: " + connectedSensor.supplyVoltage);
            rowList.Add("Serial number: " + MainForm.GetVersionNumber());
            rowList.Add("User info: (not supported)");
            rowList.Add("");
            //set the datafile we want to use

            List<string> data = null;

            // Only the summary and configure windows add settings to the PDF. From any other
            // window the PDF holds just the sensor overview.
            switch (MainForm.currentWindow)
            {
                case MainForm.WindowType.sumWindow:
                    data = Comp.summaryInterfaceFile.GetPDF();
                    if (data != null)
                    {
                        rowList.AddRange(data);
                    }
                    break;
                case MainForm.WindowType.configureWindow:
                    data = Comp.configureInterfaceFile.GetPDF();
                    if (data != null)
                    {
                        rowList.AddRange(data);
                    }
                    break;
            }
            return rowList.ToArray();


        }

        /// <summary>
        /// Creates the QG40N batch file format and prepares it creation.
        /// </summary>
        private static string[] CreateTXTFile()
        {
            //filling in standard data
            List<string> rowList = new List<string>
            {
                "#QG40N BATCH FILE\n#\n" +
                "#Original sensor (source): " + MainForm.ReadRegister(iRegisterList.sensorName).ToUpper() + "\n" +
                "#Serial number: " + MainForm.GetVersionNumber() + "\n" + 
                "#User info: User information" + "\n" +
                "#Created on: " + DateTime.Now.ToString() + "\n" +
                "#Lines preceded with \"#\" will be ignored during configuring." + "\n" +
                "#================================================================"
            };
            
            //Writing user input from upddatable config file
            foreach (var textControl in Comp.configureInterfaceFile.TextControls)
            {
                // Only updatable controls are exported, so the batch file holds only writable
                // settings.
                if (textControl.flow == ControlFlow.cUpdateable)
                {
                    // The edit screen's boxes are read from the sensor only while it is shown;
                    // from another screen the sensor's own raw value is saved.
                    if (MainForm.currentWindow != MainForm.WindowType.configureWindow)
                    {
                        rowList.Add("w" + textControl.register.register + "=" + MainForm.ReadRegister(new REG(textControl.register.register)));
                        continue;
                    }

                    string value = "";
                    //Tell the REG that does modifications to the text, to modify. If it's a F to N and visa versa or a rad to deg.
                    if (textControl.outFunction != null)
                    {
                        // outFunction converts the screen value into the register's unit before
                        // saving, for example frequency to N with FtoN.
                        value = textControl.outFunction(MainForm.GetTextBoxText(textControl.target));
                    }
                    else
                    {
                        value = MainForm.GetTextBoxText(textControl.target);
                    }

                    // Stored values are scaled by the register factor. For example, with factor 10
                    // a screen value of 2.5 is saved as 0.25. Factors of 0 and 1 are skipped so
                    // there is no division by zero and no needless reformat. Text that fails to
                    // parse is saved unchanged.
                    if (textControl.register.factor != 1 && textControl.register.factor != 0)
                    {
                        float floatValue;
                        if (float.TryParse(value, out floatValue))
                        {
                            floatValue = floatValue / textControl.register.factor;
                            value = floatValue.ToString();
                        }
                    }
                    
                    rowList.Add("w" + textControl.register.register + "=" + value);
                }
            }

            return rowList.ToArray();
        } 
        #endregion
    }

    /// <summary>
    /// Global methods that doesn't belong to any Windows Forms.
    /// </summary>
    public static class GlobalMethods
    {
        /// <summary>
        /// Looks up N level from frequency using lookup table
        /// </summary>
        /// <param name="f">Frequency in Hz</param>
        /// <returns>N value</returns>
        public static float FtoN(float f)
        {
            //find the appropriate N. Use the inverted lookup-table that conver N to tau

            //measure tau first
            //tau = 1/(2*freqCutoff*Pi);
            return TauToN(1 / (2 * f * (float)Math.PI));
        }

        /// <summary>
        /// Returns N according to formula 
        /// </summary>
        /// <param name="tau">tau in seconds</param>
        /// <returns>N level</returns>
        private static float TauToN(float tau)
        {
            // d is the sample time expressed in time constants. Tau and sampleTime must use the
            // same time unit.
            float d = connectedSensor.sampleTime / tau;

            // This solves cos(d) = (2N² + 2N − 1)/(2N² + 2N) for N, which is the inverse of
            // NtoTau. The result is fractional, so the caller has to round it. As f goes to 0, d
            // goes to 0 and cos(d) − 1 goes to 0, so N grows without bound. With f = 0, tau is
            // infinite, d = 0 and N is infinite.
            return -0.5f + 0.5f * (float)Math.Sqrt(1 - 2 / (Math.Cos(d) - 1));



        }

        /// <summary>
        /// Will convert N to a corresponding tau
        /// </summary>
        /// <param name="N">N</param>
        /// <returns>tau</returns>
        private static float NtoTau(float N)
        {
            // When N = 1, the Acos argument is 3/4, giving tau = sampleTime / 0.7227, which is
            // about 1.38 × sampleTime. When N = 0, the denominator is zero and the result is not
            // finite.
            return (float)(connectedSensor.sampleTime / Math.Acos((2 * N * N + 2 * N - 1) / (2 * N * N + 2 * N)));
        }

        public static float NtoF(int N)
        {
            // This is the inverse of FtoN, f = 1/(2πτ). For example, with tau = 0.01 s, f is about
            // 15.9 Hz.
            return 1 / (2 * (float)Math.PI * NtoTau(N));
        }
    }
}
