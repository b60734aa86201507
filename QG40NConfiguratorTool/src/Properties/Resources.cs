using System.Drawing;
using System.Resources;

namespace QG40NConfiguratorTool.Properties
{
    /// <summary>
    /// The program's images, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("QG40NConfiguratorTool.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Background of the main window and the edit screens; a blank placeholder image.
        /// </summary>
        internal static Bitmap achtergrond_raster => (Bitmap)resourceMan.GetObject("achtergrond_raster");
    }
}
