namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Summary of an acceleration sensor with switching outputs: the acceleration of each output
    /// in mg and the state of its switch.
    /// </summary>
    public class TiltAccelerationSummaryWindow : SummaryWindow
    {
        public TiltAccelerationSummaryWindow() : base(true, list => new[] { list.angleM1, list.angleM2, list.angleM3 })
        {
        }
    }
}
