namespace dotDefenderCM
{
    /// <summary>Strongly typed access to the resources of Resource1.resx.</summary>
    internal class Resource1
    {
        private static System.Resources.ResourceManager resourceMan_;
        private static System.Globalization.CultureInfo resourceCulture_;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan_ == null)
                {
                    resourceMan_ = new System.Resources.ResourceManager("dotDefenderCM.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan_;
            }
        }

        internal static System.Drawing.Bitmap Icon_windows
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Icon_windows", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_SQL
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_SQL", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_agent
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_agent", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_compromised
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_compromised", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_cross
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_cross", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_encoding
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_encoding", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_generic1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_generic1", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_header
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_header", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_overflow
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_overflow", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_paranoid
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_paranoid", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_path
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_path", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_prob
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_prob", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_proxy
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_proxy", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_remote
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_remote", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_spam
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_spam", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_worm
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_worm", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_xml_cross
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_xml_cross", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_xml_schema
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_xml_schema", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap icon_xml_sql
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("icon_xml_sql", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap mail_add
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mail_add", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap mail_remove
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mail_remove", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap page_edit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("page_edit", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap user_accept
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("user_accept", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap user_add
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("user_add", resourceCulture_); }
        }

        internal static System.Drawing.Bitmap user_remove
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("user_remove", resourceCulture_); }
        }
    }
}
