namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Summary of an acceleration sensor with analog outputs: the acceleration behind each output.
    /// The list reads 1130-1132 both as DACValueA-C (factor 1) and as angleM1-3 (factor 0.01); the
    /// sensor gives mg, as the switching acceleration list says of the same words at factor 1.
    /// </summary>
    public class AccelerationSummaryWindow : SummaryWindow
    {
        public AccelerationSummaryWindow() : base(false, list => new[] { list.DACValueA, list.DACValueB, list.DACValueC }, "mg")
        {
        }
    }
}
