using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;

namespace DotDcmBusinessObjects
{
    /// <summary>
    /// Represents a Template DataSet.
    /// The Template DataSet determines contains all of the Template Parameters.
    /// </summary>
    public class Template
    {
        #region members 
        private int id_;                       // a unique identifier for looking up the distinct Template values
        private string name_;                       // a unique name for represent the parameters DataSet
        private Color header1_;                     // the first header color 
        private Color header2_;                     // the Second header color 
        private int events_;                        // events number to display
        private string logo_;                       // path logo image
        private int mSeverity;                      // severity
        #endregion members
        #region Accesors

        /// <summary>
        /// Accessor for the unique identifier.
        /// </summary>
        public int Id
        {
            get { return id_; }
            set { id_ = value;}
        }

        /// <summary>
        /// Accessor for the unique parameters DataSet name.
        /// </summary>
        public string Name
        {
            get { return name_; }
            set { name_ = value;}
        }

        /// <summary>
        /// Accessor for the Header1 value.
        /// </summary>
        public Color Header1
        {
            get { return header1_; }
            set { header1_ = value;}
        }

        /// <summary>
        /// Accessor for the Header2 value.
        /// </summary>
        public Color Header2
        {
            get { return header2_; }
            set { header2_ = value;}
        }

        /// <summary>
        /// Accessor for the Events value.
        /// </summary>
        public int Events
        {
            get { return events_; }
            set { events_ = value;}
        }

        /// <summary>
        /// Accessor for the Logo value.
        /// </summary>
        public string Logo
        {
            get { return logo_; }
            set { logo_ = value;}
        }
        /// <summary>
        /// Accessor for the Severity value.
        /// </summary>
        public int Severity
        {
            get { return mSeverity; }
            set { mSeverity = value; }
        }
        #endregion Accesors
        #region Construction -----------------------------------------

        /// <summary>
        /// Creates a new instance of <see cref="Template">Template</see>. 
        /// </summary>
        public Template()
        {
            id_ = 0;
            name_ = "";
            // new Color() is Color.Empty, with every ARGB channel zero, until Header1 or Header2
            // is set.
            header1_ = new Color();
            header2_ = new Color();
            events_ = 50;
            logo_ = "";
            Severity = -1;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Clone the current template object
        /// </summary>
        /// <returns>a new clone template object</returns>
        public Template Clone()
        {
            Template newParametersDataSet = new Template();
            newParametersDataSet.Id = id_;
            newParametersDataSet.Name = name_;
            newParametersDataSet.Header1 = header1_;
            newParametersDataSet.Header2 = header2_;
            newParametersDataSet.Events = events_;
            newParametersDataSet.Logo = logo_;
            newParametersDataSet.Severity = Severity;
            return newParametersDataSet;
        }

        /// <summary>
        /// this static method return the colors requested format from the color asked
        /// </summary>
        /// <param name="color">reference color</param>
        /// <returns>the xml represented color </returns>
        public static string GetXmlFromColor(Color color)
        {
            StringBuilder colorXml = new StringBuilder();

            colorXml.Append("<color>");

            colorXml.Append(String.Format("<r>{0}</r>", color.R));
            colorXml.Append(String.Format("<g>{0}</g>", color.G));
            colorXml.Append(String.Format("<b>{0}</b>", color.B));

            colorXml.Append("</color>");

            return colorXml.ToString();
        }

        /// <summary>
        /// this static method return the colors values from a color XML input string
        /// </summary>
        /// <param name="colorXml">XML string represent a color</param>
        /// <returns>the xml color</returns>
        public static Color GetColorFromXml(string colorXml)
        {
            Color color = new Color();
            int r, g, b;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                xmlDoc.XmlResolver = null;

                xmlDoc.LoadXml(colorXml);

                XPathNavigator navi = xmlDoc.CreateNavigator();

                // get element1
                XPathExpression exp = navi.Compile("/color/r");
                XPathNodeIterator it = navi.Select(exp);
                it.MoveNext();
                // navi now points at the r node. The later absolute paths still start from the
                // document root, so moving it does not change what g and b read.
                navi = it.Current.Clone();
                r = navi.ValueAsInt;

                // get element2
                exp = navi.Compile("/color/g");
                it = navi.Select(exp);
                it.MoveNext();
                navi = it.Current.Clone();
                g = navi.ValueAsInt;

                // get element3
                exp = navi.Compile("/color/b");
                it = navi.Select(exp);
                it.MoveNext();
                navi = it.Current.Clone();
                b = navi.ValueAsInt;
                color = Color.FromArgb(r, g, b);

            }
            catch (Exception)
            {
            }

            return color;
        }
        #endregion Public Methods
    }
}
