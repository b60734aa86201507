using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace LoggerLib {

  /// <summary>
  /// General class for a logger that writes to a file.
  /// </summary>
  public class Logger {
    /// <summary>
    /// Path for the file.
    /// </summary>
    private string file;
    /// <summary>
    /// Data pending to be written to the file.
    /// </summary>
    private List<string> logData;
    /// <summary>
    /// Length of data (in bytes) pending to be written to the file.
    /// </summary>
    private long logDataLength = 0;
    /// <summary>
    /// Concurrency controller.
    /// </summary>
    private Mutex fileMutex;
    /// <summary>
    /// Thread dedicated to periodically updating the file.
    /// </summary>
    private Thread inBackGround;
    /// <summary>
    /// Does the thread stay alive forever.
    /// </summary>
    private bool enableBackGroundThread = false;
    /// <summary>
    /// Path for the logs.
    /// </summary>
    private string path = "Logs";
    /// <summary>
    /// Are we on a new line?
    /// </summary>
    private bool isNewLine = true;
    /// <summary>
    /// The current depth of the logger.
    /// </summary>
    private uint currentDepth = 0;
    /// <summary>
    /// Maximum size (in megabytes) allowed for a log file.
    /// </summary>
    public int MaxFileSize { get; set; } = 10;
    /// <summary>
    /// Maximum amount of time (in milliseconds) to wait to access the log file.
    /// </summary>
    public long MaximumFileWaitTime { get; set; } = 1000;
    /// <summary>
    /// Is the log enbaled or not?
    /// </summary>
    public bool Enable { get; set; } = true;
    /// <summary>
    /// How often the file is updated in the background (milliseconds).
    /// </summary>
    public long FileUpdateTime { get; set; } = 100;

    /// <summary>
    /// Initializes the log.
    /// </summary>
    /// <param name="fileName">Name of the log file.</param>
    /// <param name="directory">Path to the file (RELATIVE)</param>
    /// <param name="timeStamp">Include a timestamp in the name of the file?</param>
    public Logger(string fileName, string directory, bool timeStamp) {
      path = directory;
      InitializeLogger(fileName, timeStamp);
    }

    /// <summary>
    /// Initializes the log.
    /// </summary>
    /// <param name="fileName">Name of the log file.</param>
    /// <param name="timeStamp">Include a timestamp in the name of the file?</param>
    public Logger(string fileName, bool timeStamp) {
      // Uses the default "Logs" directory.
      InitializeLogger(fileName, timeStamp);
    }

    /// <summary>
    /// Starts a new line.
    /// </summary>
    public void NewLine() {
      // Goes through Log, so while Enable is false the line break is dropped but isNewLine is
      // still set.
      Log("\r\n");
      isNewLine = true;
    }

    /// <summary>
    /// Enters an entry.
    /// </summary>
    public void StartEntry() {
      currentDepth = currentDepth + 1;
    }

    /// <summary>
    /// Leaves an entry.
    /// </summary>
    public void EndEntry() {
      // currentDepth is unsigned, so calling this with no matching StartEntry wraps it to
      // uint.MaxValue.
      currentDepth = currentDepth - 1;
      NewLine();
      NewLine();
    }

    /// <summary>
    /// Logs a property.
    /// </summary>
    /// <param name="propName">Name of the property.</param>
    /// <param name="property">Value for the property.</param>
    /// <param name="newLine">Do you want to start a new line after it?</param>
    /// <param name="depth">Indentation depth for the property.</param>
    public void LogProperty(string propName, object property, bool newLine, uint depth) {
      
      uint startDepth;
      // At the start of a line the entry depth is added; mid-line only the given depth is used as
      // spacing.
      if (isNewLine) startDepth = currentDepth + depth;
      else startDepth = depth;

      // Each depth level adds four spaces, so a depth of 2 gives eight spaces.
      for (int i = 0; i < startDepth; i = i + 1) Log("    ");
      Log(propName + ":   ");
      Log(property);
      if (newLine) NewLine();
      else isNewLine = false;
    }
    
    /// <summary>
    /// Adds a timestamp
    /// </summary>
    public void LogDate() {
      // "h" is the 12-hour clock with no AM/PM marker, so 1 PM and 1 AM both print as 1:00:00.
      string date = DateTime.Now.ToString("h:mm:ss");
      // The time becomes the property name with an empty value, indented one level past the
      // current depth.
      LogProperty(date, "", true, 1);
    }

    /// <summary>
    /// Start the backkground thread to periodically update.
    /// </summary>
    public void RunInBackGround() {
      // Prevent the thread from dying.
      enableBackGroundThread = true;

      inBackGround = new Thread(backgroundLoop);
      // A background thread does not keep the process alive, so pending entries may be lost on
      // exit.
      inBackGround.IsBackground = true;
      inBackGround.Start();
    }

    /// <summary>
    /// Updates the file with the data recently gathered.
    /// </summary>
    public void UpdateFile() {

      string fileName = path + @"\" + file;
      // Measured before the lock is taken, so another writer may grow the file between this read
      // and the append.
      long targetFileSize = new System.IO.FileInfo(fileName).Length;

      // Guard modification
      if (Enable) {
        // If we are still below the max bound (or deactivated file checks), continue with the update.
        if (MaxFileSize < 0 || targetFileSize + logDataLength < MaxFileSize * 1024 * 1024) {
          // Try to receive the lock
          if (fileMutex.WaitOne((int)MaximumFileWaitTime)) {
            try {
              // Write the file.
              using (StreamWriter writer = File.AppendText(fileName)) {
                // Pending entries are written in the order they were logged.
                foreach (string log in logData) writer.Write(log);
              }

              // Reset, under the same lock as the write, so entries logged meanwhile wait for the
              // next update.
              logData.Clear();
              logDataLength = 0;
            } finally {
              // Release the lock.
              fileMutex.ReleaseMutex();
            }
          }
        } else if (fileMutex.WaitOne((int)MaximumFileWaitTime)) {
          // Clear the logs that would push the file over MaxFileSize. (They aren't commited to the file.)
          logData.Clear();
          logDataLength = 0;
          fileMutex.ReleaseMutex();
        }
      }
    }

    /// <summary>
    /// Main loop of the background thread.
    /// </summary>
    private void backgroundLoop() {
      // Sleeps after each update, so the period is FileUpdateTime plus the write time.
      while (enableBackGroundThread) {
        UpdateFile();
        Thread.Sleep((int)FileUpdateTime);
      }
      // De-reserve the thread once it's free to be garbage collected.
      inBackGround = null;
    }

    /// <summary>
    /// Initializes the log's behaviour.
    /// </summary>
    /// <param name="fileName">Name of the log file.</param>
    /// <param name="timeStamp">Include a timestamp in the name of the file?</param>
    private void InitializeLogger(string fileName, bool timeStamp) {

      // The time is written with semicolons, and the date follows the current culture's short date
      // format, with '-' for any '/' so that the date makes no folders.
      if (timeStamp) file = DateTime.Now.ToShortDateString().Replace('/', '-') + " " + DateTime.Now.ToString("HH;mm;") + " - " + fileName;
      else file = fileName;

      // The extension is only added when the name has no dot at all, so a name like "a.b" keeps no
      // ".txt".
      if (!file.Contains(".")) file = file + ".txt";

      // Create the directory, if such a thing doesn't exit.
      System.IO.Directory.CreateDirectory(path);

      // Create the file, if such a thing doesn't exit.
      if (!File.Exists(path + @"\" + file)) File.Create(path + @"\" + file).Close();

      logData = new List<string>();

      // The mutex is named from the directory and file name, so every Logger that writes to the
      // same path shares one lock, even across processes.
      fileMutex = new Mutex(false, path + file);
    }

    /// <summary>
    /// Prints a message to the appropiate medium, using a common naming scheme.
    /// </summary>
    /// <param name="data">Data to be printed.</param>
    private void Log(object data) {
      // A null property is logged as empty.
      string printable = data?.ToString() ?? "";
      // When the lock is not acquired within MaximumFileWaitTime, the text is dropped rather than
      // queued.
      if (fileMutex.WaitOne((int)MaximumFileWaitTime)) {
        if (Enable) {
          logData.Add(printable);
          // Counts characters, not encoded bytes, so the size check in UpdateFile assumes one byte
          // per character.
          logDataLength = logDataLength + printable.Length;
        }
        fileMutex.ReleaseMutex();
      }
    }
  }
}
