namespace update2.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 런처 이미지 리소스 (Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("update2.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap no_login
        {
            get { return (Bitmap)ResourceManager.GetObject("no_login"); }
        }

        internal static Bitmap start
        {
            get { return (Bitmap)ResourceManager.GetObject("start"); }
        }

        internal static Bitmap before_loading
        {
            get { return (Bitmap)ResourceManager.GetObject("before_loading"); }
        }

        internal static Bitmap Launcher_back
        {
            get { return (Bitmap)ResourceManager.GetObject("Launcher_back"); }
        }

        internal static Bitmap no_loading
        {
            get { return (Bitmap)ResourceManager.GetObject("no_loading"); }
        }
    }
}
