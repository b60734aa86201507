namespace QG40NConfiguratorTool
{
    public partial class TiltAccelerationSummaryWindow : InterfaceFile
    {
    }
}
