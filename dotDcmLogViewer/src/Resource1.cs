using System.IO;

namespace dotDcmLogViewer
{
    /// <summary>
    /// The log viewer's resources, embedded in the assembly: chart_p is the preset of the pages'
    /// bar charts (chart_p.xml).
    /// </summary>
    internal static class Resource1
    {
        internal static byte[] chart_p
        {
            get
            {
                using (Stream stream = typeof(Resource1).Assembly.GetManifestResourceStream("dotDcmLogViewer.chart_p.xml"))
                using (MemoryStream memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }
    }
}
