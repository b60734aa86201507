using Configurator.Core;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// One kind of sensor: its register list, its summary and configure screens and the ADC type
    /// the dongle is set to.
    /// </summary>
    public class Composition
    {
        public static class SensorADCType
        {
            public const int NORMAL = 0;
            public const int SAFETY_ADC = 1;
        }

        public iRegisterList registerList;
        public InterfaceFile summaryInterfaceFile;
        public InterfaceFile configureInterfaceFile;
        public int sensorADCType;
    }
}
