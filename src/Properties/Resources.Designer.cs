using System.Drawing;
using System.Resources;

namespace TexTricot.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("TexTricot.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap Jacquard_on { get { return (Bitmap)ResourceManager.GetObject("Jacquard_on"); } }
        internal static Bitmap FileManager_on { get { return (Bitmap)ResourceManager.GetObject("FileManager_on"); } }
        internal static Bitmap treatment_on { get { return (Bitmap)ResourceManager.GetObject("treatment_on"); } }
        internal static Bitmap print_on { get { return (Bitmap)ResourceManager.GetObject("print_on"); } }
    }
}
