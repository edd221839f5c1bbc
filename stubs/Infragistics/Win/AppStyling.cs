// Stand-in for Infragistics Win app styling: a style set is accepted and not applied; the controls keep their Windows Forms look.
using System.ComponentModel;
using System.IO;

namespace Infragistics.Win.AppStyling
{
    public static class StyleManager
    {
        public static void Load(Stream stream, bool fireEvents)
        {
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
