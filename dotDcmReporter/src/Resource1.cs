using System.IO;

namespace dotDcmReporter
{
    /// <summary>
    /// The reporter's resources, embedded in the assembly: Style is the stylesheet of the HTML
    /// report (Style.css).
    /// </summary>
    internal static class Resource1
    {
        internal static string Style
        {
            get
            {
                using (StreamReader reader = new StreamReader(typeof(Resource1).Assembly.GetManifestResourceStream("dotDcmReporter.Style.css")))
                    return reader.ReadToEnd();
            }
        }
    }
}
