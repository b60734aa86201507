/*
 * Reply texts that are checked in dongle answers. NO_ANSWER comes from the host, not the device,
 * when no reply arrives after the retries or the mutex wait.
 */
namespace DongleCommunication
{
    internal static class DongleProtocolResponses
    {
        public const string SwitchStateOn = "true";
        public const string FactoryModeActivated = "FM is ON";
        public const string SensorConnectedMessage = "r > ?";
        public const string NoAnswer = "NO_ANSWER";
        public const string Timeout = "timeout";
        public const string UnknownRegister = "> ?";
    }
}
