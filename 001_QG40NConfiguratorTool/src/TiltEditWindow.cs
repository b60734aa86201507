namespace QG40NConfiguratorTool
{
    public partial class TiltEditWindow : InterfaceFile
    {
    }
}
