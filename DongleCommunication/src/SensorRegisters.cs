/*
 * Register numbers for reading the sensor version and the error bit pattern.
 */
namespace DongleCommunication
{
    internal static class SensorRegisters
    {
        public const int SensorVersion = 8888;
        public const int ErrorStatus = 1017;
    }
}
