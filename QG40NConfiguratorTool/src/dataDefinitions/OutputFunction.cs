namespace QG40NConfiguratorTool.dataDefinitions
{
    /// <summary>
    /// Values of the OutputMode registers (1340-1342) that the screens compare against.
    /// </summary>
    public enum OutputFunction
    {
        NotUsed = 0
    }
}
