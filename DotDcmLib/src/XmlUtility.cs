using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;

namespace DotDcmLib
{
    public sealed class XmlUtility
    {
        private XmlUtility()
        {
            // Hide constructor since this is a static class.
        }

        public static string GetXmlText(IXPathNavigable doc)
        {
            return GetXmlText(doc, Encoding.UTF8);
        }

        /// <summary> 
        /// This function returns a string containing an indented XML document based on the 
        /// document passed in, written in the given encoding.
        /// A complete XML doc is returned with the XML declaration at the top
        /// of the doc.
        /// </summary>
        public static string GetXmlText(IXPathNavigable doc, Encoding encoding)
        {
            string retval = null;
            MemoryStream ms = new MemoryStream();
            // The writer adds a declaration naming this encoding, so the returned text claims it
            // even though it is now a .NET string.
            XmlTextWriter tw = new XmlTextWriter(ms, encoding);
            tw.Formatting = Formatting.Indented;
            (doc as XmlDocument).Save(tw);
            // Rewinds the stream so the reader starts at the first byte; without it ReadToEnd
            // would return an empty string.
            ms.Seek(0, SeekOrigin.Begin);
            // The reader detects the byte-order mark the writer emitted, so the text decodes in
            // the chosen encoding.
            StreamReader sr = new StreamReader(ms);
            retval = sr.ReadToEnd();
            tw.Close();
            ms.Close();
            return retval;
        }

        /// <summary> 
        /// This function returns an XML document as a byte array containing a unicode document.
        /// </summary>
        public static byte[] GetXmlBytes(IXPathNavigable doc)
        {
            byte[] val = null;
            MemoryStream ms = new MemoryStream();
            // Output is UTF-16 little-endian with a byte-order mark.
            XmlTextWriter tw = new XmlTextWriter(ms, Encoding.Unicode);
            tw.Formatting = Formatting.Indented;
            (doc as XmlDocument).Save(tw);
            ms.Seek(0, SeekOrigin.Begin);
            // ToArray copies the whole buffer regardless of position, so the seek above does not
            // affect the result.
            val = ms.ToArray();
            ms.Close();
            return val;
        }
    }
}
