namespace QG40NConfiguratorTool
{
    public partial class DACEditWindow : InterfaceFile
    {
    }
}
