namespace QG40NConfiguratorTool
{
    public partial class DACSummaryWindow : InterfaceFile
    {
    }
}
