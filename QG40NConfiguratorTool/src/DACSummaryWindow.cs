namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Summary of an inclination sensor with analog outputs: the angle behind each output, in
    /// degrees.
    /// </summary>
    public class DACSummaryWindow : SummaryWindow
    {
        public DACSummaryWindow() : base(false, list => new[] { list.DACValueA, list.DACValueB, list.DACValueC })
        {
        }
    }
}
