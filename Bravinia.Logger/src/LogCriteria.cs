using System;
using System.IO;
using System.Xml;

/// <summary>
/// Provides a logging utility component
/// </summary>
namespace Bravinia.Logger
{
    /// <summary>
    /// Describes the criteria used to select log entries
    /// </summary>
    public class LogCriteria
    {
        #region Class data members

        private DateTime m_FromDateTime;
        private DateTime m_ToDateTime;
        private LogSeverity[] m_Severities;
        private string m_ModuleName;
        private string m_MethodName;
        private string m_FileName;
        private string m_Message;

        #endregion

        #region Accessors

        public DateTime FromDateTime
        {
            get { return m_FromDateTime; }
            set { m_FromDateTime = value; }
        }

        public DateTime ToDateTime
        {
            get { return m_ToDateTime; }
            set { m_ToDateTime = value; }
        }

        public LogSeverity[] Severities
        {
            get { return m_Severities; }
            set { m_Severities = value; }
        }

        public string ModuleName
        {
            get { return m_ModuleName; }
            set { m_ModuleName = value; }
        }

        public string MethodName
        {
            get { return m_MethodName; }
            set { m_MethodName = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        #endregion

        /// <summary>
        /// Description: Constructor. Initializes all member variables.
        /// </summary>
        public LogCriteria()
        { m_FromDateTime = new DateTime(DateTime.MinValue.Ticks);
          m_ToDateTime = new DateTime(DateTime.MinValue.Ticks);
        }

        /// <summary>
        /// Description: Constructor. Initializes all member variables.
        /// </summary>
        public LogCriteria(string StringLog)
        {
            // Equivalent to the parameterless constructor followed by UpdateFromString, except
            // that it skips the MinValue initialisation, which UpdateFromString overwrites anyway.
            this.UpdateFromString(StringLog);
        }

        /// <summary>
        /// Update Criteria from String
        /// </summary> 
        /// <param name="StringCriteria">Criteria as XML string.</param>
        /// <returns>none</returns>
        public void UpdateFromString(string StringCriteria)
        {
            Stream sm = new MemoryStream();
            string strTmp;
            XmlReaderSettings xmlsettings = new XmlReaderSettings();
            // The text is written as UTF-8, and the byte count comes from the encoded bytes.
            byte[] criteriaBytes = System.Text.Encoding.UTF8.GetBytes(StringCriteria);
            sm.Write(criteriaBytes, 0, criteriaBytes.Length);
            sm.Position = 0;
            xmlsettings.IgnoreComments = true;
            xmlsettings.IgnoreWhitespace = true;
            xmlsettings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ProcessSchemaLocation;
            XmlReader reader = XmlReader.Create(sm, xmlsettings);
            // Each ReadToFollowing only scans forward, so the elements must appear in this order:
            // FromDateTime, ToDateTime, Message, MethodName, FileName, Severities, ModuleName. If one
            // is out of order or absent, the reader passes the later ones and their defaults apply.
            reader.ReadToFollowing("FromDateTime");
            strTmp = reader.ReadString();
            if (!string.IsNullOrEmpty(strTmp))
            {
                // The text is a tick count, not a formatted date. For example "0" gives
                // DateTime.MinValue. A non-numeric value throws FormatException, and a value
                // outside the DateTime tick range throws ArgumentOutOfRangeException.
                this.FromDateTime = new DateTime(Int64.Parse(strTmp));
            }
            else
            {
                this.FromDateTime = DateTime.MinValue;
            }

            reader.ReadToFollowing("ToDateTime");
            strTmp = reader.ReadString();
            if (!string.IsNullOrEmpty(strTmp))
            {
                this.ToDateTime = new DateTime(Int64.Parse(strTmp));
            }
            else
            {
                // A missing upper bound means "up to the moment of parsing", unlike the
                // parameterless constructor, which leaves ToDateTime at MinValue.
                this.ToDateTime = DateTime.Now;
            }

            reader.ReadToFollowing("Message");
            strTmp = reader.ReadString();
            // An empty or missing element maps to null, so null is what marks a text filter as
            // unset.
            if (strTmp != "")
            {
                this.Message = strTmp;
            }
            else
            {
                this.Message = null;
            }

            reader.ReadToFollowing("MethodName");
            strTmp = reader.ReadString();
            if (strTmp != "")
            {
                this.MethodName = strTmp;
            }
            else
            {
                this.MethodName = null;
            }

            reader.ReadToFollowing("FileName");
            strTmp = reader.ReadString();
            if (strTmp != "")
            {
                this.FileName = strTmp;
            }
            else
            {
                this.FileName = null;
            }

            reader.ReadToFollowing("Severities");
            strTmp = reader.ReadString();
            if (strTmp != "")
            {
                LogSeverity[] severities = prepareSeverities(strTmp);
                this.Severities = severities;
            }
            else
            {
                this.Severities = null;
            }

            reader.ReadToFollowing("ModuleName");
            strTmp = reader.ReadString();
            if (strTmp != "")
            {
                this.ModuleName = strTmp;
            }
            else
            {
                this.ModuleName = null;
            }
        }

        /// <summary>
        /// Returns new array of LogSeverity types
        /// every element in array contains one type of log severity
        /// </summary>
        /// <param name="severities">String that contains names of some log-severities</param>        
        /// <returns>Array of log severities</returns>
        private LogSeverity[] prepareSeverities(string severities)
        {
            string strtotatmp = severities;
            string[] strSeveritiesArray = strtotatmp.Split(',');
            // Each item is trimmed before matching. An unrecognised name is skipped, and the
            // array is shrunk to the matched items. For example "Error,Foo" gives one element.
            LogSeverity[] severitiesArray = new LogSeverity[strSeveritiesArray.Length];
            int count = 0;
            // Split never returns null or an empty array, so in practice only the first branch
            // runs.
            if (strSeveritiesArray != null && strSeveritiesArray.Length > 0)
            {
                for (int i = 0; i < strSeveritiesArray.Length; i++)
                {
                    // Names match exactly and are case-sensitive.
                    switch (strSeveritiesArray[i].Trim())
                    {
                        case "Debug3":
                            severitiesArray[count++] = LogSeverity.Debug3;
                            break;
                        case "Debug2":
                            severitiesArray[count++] = LogSeverity.Debug2;
                            break;
                        case "Debug":
                            severitiesArray[count++] = LogSeverity.Debug;
                            break;
                        case "Error":
                            severitiesArray[count++] = LogSeverity.Error;
                            break;
                        case "Fatal":
                            severitiesArray[count++] = LogSeverity.Fatal;
                            break;
                        case "Info":
                            severitiesArray[count++] = LogSeverity.Info;
                            break;
                        case "Warn":
                            severitiesArray[count++] = LogSeverity.Warn;
                            break;
                    }
                }
                Array.Resize(ref severitiesArray, count);
                return severitiesArray;
            }
            else
            {
                return null;
            }
        }
    }
}
