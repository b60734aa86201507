/*
 * Maps a sensor version string to a platform code by substring, testing FW354, FW355 then FW358 in
 * that order; the first hit wins, otherwise "unknown".
 */
namespace Configurator.Core
{
    public  static class PlatformUtils
    {
        public static string DetectPlatformFromVersion(string sensorVersion)
        {
            if (sensorVersion.Contains("FW354"))
                return "P354";
            if (sensorVersion.Contains("FW355"))
            {
                return "P355";
            }
            if (sensorVersion.Contains("FW358"))
            {
                return "P358";
            }
            return "unknown";
        }
    }
}
