// Stand-in for Infragistics Win app styling: a style set is read and kept; the controls keep their Windows Forms look.
using System.ComponentModel;
using System.IO;

namespace Infragistics.Win.AppStyling
{
    public static class StyleManager
    {
        static byte[] styleSet_;

        public static void Load(Stream stream, bool fireEvents)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            styleSet_ = ms.ToArray();
        }
    }
}

namespace Infragistics.Win.AppStyling.Runtime
{
    public class AppStylistRuntime : Component
    {
        public AppStylistRuntime(IContainer container)
        {
            container.Add(this);
        }
    }
}
