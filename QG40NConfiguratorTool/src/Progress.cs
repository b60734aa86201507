/*
 * Drives the main form's status label and progress bar from fixed ProgressStatus stages.
 * SetProgressBar makes a stage current only when its text differs from the current one, then
 * pushes the text and bar value. SetProgress runs the bar update on the form's UI thread through
 * Invoke.
 */
using System;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// One progress state: the bar value (0 to 100) and the status text.
    /// </summary>
    public class ProgressStatus
    {
        public int value;
        public string Status;
    }

    public static class Progress
    {
        /// <summary>
        /// Starts as its own object, so the first SetProgressBar call with any stage other than
        /// "Starting..." updates the display.
        /// </summary>
        public static ProgressStatus currentStatus = new ProgressStatus { value = 0, Status = "Starting..."};
        public static ProgressStatus loading = new ProgressStatus { value = 70, Status = "Loading window..."};
        public static ProgressStatus done = new ProgressStatus { value = 100, Status = "Done..."};
        public static ProgressStatus saving = new ProgressStatus { value = 30, Status = "Saving to sensor..."};
        public static ProgressStatus savingStopped = new ProgressStatus { value = 70, Status = "Saving Stopped"};
        public static ProgressStatus searching = new ProgressStatus { value = 30, Status = "Searching for sensor..."};
        /// <summary>
        /// Several stages share a bar value, for example loading, savingStopped and zeroingFailed
        /// at 70. Only the text tells them apart.
        /// </summary>
        public static ProgressStatus altered = new ProgressStatus { value = 80, Status = "Click safe to sensor to confirm changes" };
        public static ProgressStatus zeroing = new ProgressStatus { value = 20, Status = "Zeroing sensor..." };
        public static ProgressStatus zeroingFailed = new ProgressStatus { value = 70, Status = "Zeroing failed" };
        public static void SetProgressBar(ProgressStatus p)
        {
            // Stages are compared by Status text, not by value or reference, so setting the
            // current stage again does nothing.
            if(p.Status != currentStatus.Status)
            {
                currentStatus = p;
                SetStatus(currentStatus.Status);
                SetProgress(currentStatus.value);
            }
        }
        public static void SetStatus(string text)
        {
            MainForm.UpdateTextBox(MainForm.f.MainFeedbackTextLabel, text);
        }
        public static void SetProgress(int p)
        {
            try
            {
                // Invoke runs the lambda on the thread that owns the form and waits for it to
                // finish.
                MainForm.f.Invoke((System.Windows.Forms.MethodInvoker)(() =>
                {
                    MainForm.f.pbar1.Value = p;
                }));
            }
            catch(ObjectDisposedException)
            {
                return;
            }

        }
    }
}
