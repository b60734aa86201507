using LoggerLib;

namespace LoggerExample {

  /// <summary>
  /// Logs one entry, a property and the time, to Logs\example.txt under the working directory.
  /// "./Logs" rather than "Logs": under Mono, MONO_IOMAP maps the backslash only in a path that
  /// already holds a slash.
  /// </summary>
  public class Program {
    public static void Main() {
      Logger logger = new Logger("example", "./Logs", false);
      logger.StartEntry();
      logger.LogProperty("Sensor", "QG40N", true, 0);
      logger.LogDate();
      logger.EndEntry();
      logger.UpdateFile();
    }
  }
}
