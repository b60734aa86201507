namespace QG40NConfiguratorTool
{
    public partial class AccelerationSummaryWindow : InterfaceFile
    {
    }
}
