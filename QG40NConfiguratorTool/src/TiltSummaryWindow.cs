namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Summary of a dual inclination sensor with switching outputs: the angle of each output in
    /// degrees and the state of its switch. The list has no MType3, so the screen has two outputs.
    /// </summary>
    public class TiltSummaryWindow : SummaryWindow
    {
        public TiltSummaryWindow() : base(true, list => new[] { list.angleM1, list.angleM2, list.angleM3 })
        {
        }
    }
}
