namespace dotDefenderCM.Properties
{
    /// <summary>Strongly typed access to the resources of Resources.resx.</summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan_;
        private static System.Globalization.CultureInfo resourceCulture_;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan_ == null)
                {
                    resourceMan_ = new System.Resources.ResourceManager("dotDefenderCM.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan_;
            }
        }

        internal static System.Drawing.Bitmap database_process
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("database_process", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap delete
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("delete", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap disk
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("disk", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap folder1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("folder1", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_key
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_key", resourceCulture_); }
        }

        internal static byte[] StyleSet
        {
            get { return (byte[])ResourceManager.GetObject("StyleSet", resourceCulture_); }
        }
    }
}
