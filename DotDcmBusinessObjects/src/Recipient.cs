using System;
using System.Drawing;
using System.Diagnostics;
using System.IO;

namespace DotDcmBusinessObjects
{
    /// <summary>
    /// Represents a user and his privileges.
    /// </summary>
    public class Recipient
    {
        #region Members

        private string address;
        private string mOutputDirectory;
        public ReportTemplate reportType;
        private Color mMajorbackgroundColor;
        private Color mMinorbackgroundColor;
        private Color mDefaultbackgroundColor;
        private string mLogo;
        private int mEvents;
        private int mTemplateId;
        private int mSeverity;
        #endregion
        #region Accessors

        /// <summary>
        /// Accessor for the user email address.
        /// </summary>
        /// <returns>a string representing the email address</returns>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }


        /// <summary>
        /// Accessor for the user report type.
        /// </summary>
        /// <returns>enum that represent the requested template</returns>
        public ReportTemplate ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        /// <summary>
        /// Accessor for first major background color.
        /// </summary>
        public Color MajorbackgroundColor
        {
            get { return mMajorbackgroundColor; }
            set { mMajorbackgroundColor = value; }
        }

        /// <summary>
        /// Accessor for the second minor background color.
        /// </summary>
        public Color MinorbackgroundColor
        {
            get { return mMinorbackgroundColor; }
            set { mMinorbackgroundColor = value; }
        }

        /// <summary>
        /// Accessor for the default background color.
        /// </summary>
        public Color DefaultbackgroundColor
        {
            get { return mDefaultbackgroundColor; }
            set { mDefaultbackgroundColor = value; }
        }

        /// <summary>
        /// Accessor for the logo.
        /// </summary>
        public string Logo
        {
            get { return mLogo; }
            set { mLogo = value; }
        }

        /// <summary>
        /// Accessor for the default Events.
        /// </summary>
        public int Events
        {
            get { return mEvents; }
            set { mEvents = value; }
        }

        /// <summary>
        /// Accessor for the default parameters template.
        /// </summary>
        public int TemplateId
        {
            get { return mTemplateId; }
            set { mTemplateId = value; }
        }
        /// <summary>
        /// Accessor for the severity.
        /// </summary>
        public int Severity
        {
            get { return mSeverity; }
            set { mSeverity = value; }
        }
        #endregion
        #region Construction -----------------------------------------

        /// <summary>
        /// Creates a new instance of <see cref="Recipient">User</see>. 
        /// </summary>
        public Recipient()
        {
            // Taken from the program's folder (the application base), so the default logo path
            // depends on where the program is installed.
            mOutputDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            address = "";
            ReportType = ReportTemplate.Full;
            // Resolves to a lib folder that sits next to the executable's folder, one level up.
            // CreatePdfReportXml checks that this file exists.
            mLogo = String.Format("{0}\\..\\lib\\resources\\images\\DD_logo600.tif", mOutputDirectory);
            mEvents = 50;
            mMajorbackgroundColor = Color.FromArgb(44, 95, 248);
            mMinorbackgroundColor = Color.FromArgb(144, 188, 253);
            DefaultbackgroundColor = Color.FromArgb(0, 0, 0);
            TemplateId = 1;
            // -1 is the starting value before any severity is chosen; Template uses the same
            // value.
            Severity = -1;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Clone the current recipient object
        /// </summary>
        /// <returns>a new clone recipient object</returns>
        public Recipient Clone()
        {
            Recipient newRecipient = new Recipient();
            newRecipient.Address = this.Address;
            newRecipient.Events = this.Events;
            newRecipient.Logo = this.Logo;
            newRecipient.ReportType = this.ReportType;
            newRecipient.MajorbackgroundColor = Color.FromArgb(MajorbackgroundColor.R, MajorbackgroundColor.G, MajorbackgroundColor.B);
            newRecipient.MinorbackgroundColor = Color.FromArgb(MinorbackgroundColor.R, MinorbackgroundColor.G, MinorbackgroundColor.B);
            newRecipient.DefaultbackgroundColor = Color.FromArgb(DefaultbackgroundColor.R, DefaultbackgroundColor.G, DefaultbackgroundColor.B);
            newRecipient.TemplateId = TemplateId;
            newRecipient.Severity = Severity;   
            return newRecipient;
        }
        #endregion Public Methods

    }

}
