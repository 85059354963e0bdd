namespace Obdalin.Forms.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The images of Resources.resx, read by name.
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
                    resourceMan = new ResourceManager("Obdalin.Forms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap App_bmp_Power_Yes
        {
            get { return (Bitmap)ResourceManager.GetObject("App_bmp_Power_Yes"); }
        }

        internal static Bitmap App_bmp_Power_No
        {
            get { return (Bitmap)ResourceManager.GetObject("App_bmp_Power_No"); }
        }

        internal static Bitmap App_bmp_Power_Modul
        {
            get { return (Bitmap)ResourceManager.GetObject("App_bmp_Power_Modul"); }
        }

        internal static Bitmap App_bmp_Group
        {
            get { return (Bitmap)ResourceManager.GetObject("App_bmp_Group"); }
        }

        internal static Bitmap App_bmp_User
        {
            get { return (Bitmap)ResourceManager.GetObject("App_bmp_User"); }
        }
    }
}
