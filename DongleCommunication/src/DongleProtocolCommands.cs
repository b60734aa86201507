/*
 * Text commands sent to the dongle over UART. The {0} placeholders are filled with the channel,
 * register or switch number by string.Format, and a write takes the register and then the value.
 */
namespace DongleCommunication
{
    internal static class DongleProtocolCommands
    {
        public const string ReadAdc = "ca{0}";
        public const string ReadRegister = "r{0}";
        public const string WriteRegister = "w{0} = {1}";
        public const string CheckSensor = "ir";
        public const string SwitchState = "cSW{0}";
        public const string VersionDongle = "sd";
        public const string Zeroing = "z";
        public const string FactoryMode = "i\x1b~";
        public const string SensorAdcType = "cp{0}";
    }
}
