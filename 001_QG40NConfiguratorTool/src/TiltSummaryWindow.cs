namespace QG40NConfiguratorTool
{
    public partial class TiltSummaryWindow : InterfaceFile
    {
    }
}
