/*
 * AttackEvent holds one detected request event: its server, time, rule category, policy, client
 * address, request details and matched text. ParseXml builds an event from the child elements of
 * an XmlNode, parsing numbers with fallback values and decoding the dest_url, http_headers and
 * text elements from base64 into ASCII strings. GetFullAttackEventXml and GetAttackEventXml turn
 * an event back into an XML-style string. The full form adds matched_pattern, http_headers and
 * text_data to the short form, and HTML-encodes the free-text fields it writes. Clone copies every
 * field into a new instance.
 */
using System;
using System.Text;
using System.Xml;
using DotDcmBusinessObjects.Enums;

namespace DotDcmBusinessObjects
{
	#region Attack Events Class
    /// <summary>
    /// Summary description for AttackEvent.
    /// </summary>
    public class AttackEvent : ICloneable
    {
        
        #region Declarations, etc
        private int serverId_;                              // the server which the attack event relates to
        private long date_;                                 // the actual time epoch time for the date in longTimeT format
        private int gmtDiff_;                               // the local machine gmt
        private int matchStart_;                            // the location within the string where the pattern starts
        private int matchEnd_;                              // the location where the pattern ends
        private string category_;                           // the category of the rule/threat, e.g. sql injection
        private string subCategory_;                        // the subcategory of the rule/threat, i.e. and/or
        private DotDcmBusinessObjects.Enums.PolicyType policy_;                  // allow/deny policy
        private string clientIPAddress;                      // the source IP address of the connections
        private int clientPort_;                            // the port by which the client connected to the server being protected by the site-profile
        private DotDcmBusinessObjects.Enums.RequestMethodType requestMethod_;               // the http/https request/submission method (GET, POST, NA)
        private string dspName_;                            // the site-profile (formerly DSP) that detected the attack/exception/denial
        private string hostName_;                           // in HTTP world this would be the host header
        private string destUrl_;                            // the URL to which the attack/exception/denial was sent
        private string matchedPattern_;                     // the actual value which caused the exception/attack/denial
        private string referenceId_;                        // the wap internal id of the rule/threat/pattern
        private string errorString_;                        // the engine return error specific to this event if one occurred
        private string httpHeaders_;                        // the text-body of the HTTP headers 
        private string textData_;                           // the text-body of the actual attack/exception/denial request
        /// <summary>
        /// Uses -1 as the "no severity" marker, which ParseXml sets when the severity tag is
        /// missing or unparsable. The constructor does not assign it, so a new event starts at 0.
        /// </summary>
        private int severity_;
		#endregion

		#region Public Methods
		
        public int Severity
        {
            get { return severity_; }
            set { severity_ = value; }
        }

        public string TextData
        {
            get { return textData_; }
            set { textData_ = value; }
        }

        public string HttpHeaders
        {
            get { return httpHeaders_; }
            set { httpHeaders_ = value; }
        }

        public string ErrorString
        {
            get { return errorString_; }
            set { errorString_ = value; }
        }

        public string ReferenceId
        {
            get { return referenceId_; }
            set { referenceId_ = value; }
        }

        public string MatchedPattern
        {
            get { return matchedPattern_; }
            set { matchedPattern_ = value; }
        }

        public string DestUrl
        {
            get { return destUrl_; }
            set { destUrl_ = value; }
        }

        public string HostName
        {
            get { return hostName_; }
            set { hostName_ = value; }
        }

        public string DspName
        {
            get { return dspName_; }
            set { dspName_ = value; }
        }

        public DotDcmBusinessObjects.Enums.RequestMethodType RequestMethod
        {
            get { return requestMethod_; }
            set { requestMethod_ = value; }
        }

        public int ClientPort
        {
            get { return clientPort_; }
            set { clientPort_ = value; }
        }

        public string ClientIPAddress
        {
            get { return clientIPAddress; }
            set { clientIPAddress = value; }
        }

        public DotDcmBusinessObjects.Enums.PolicyType Policy
        {
            get { return policy_; }
            set { policy_ = value; }
        }

        public string SubCategory
        {
            get { return subCategory_; }
            set { subCategory_ = value; }
        }

        public string Category
        {
            get { return category_; }
            set { category_ = value; }
        }

        public int MatchEnd
        {
            get { return matchEnd_; }
            set { matchEnd_ = value; }
        }

        public int MatchStart
        {
            get { return matchStart_; }
            set { matchStart_ = value; }
        }

        /// <summary>
        /// The server that fired the attack event
        /// </summary>
        public int ServerId
        {
            get { return serverId_; }
            set { serverId_ = value; }
        }

        public long Date
        {
            get { return date_; }
            set { date_ = value; }
        }

        public int GmtDiff
        {
            get { return gmtDiff_; }
            set { gmtDiff_ = value; }
        }

        /// <summary>
        /// c'tor
        /// </summary>
        public AttackEvent()
        {
            // Every string starts as String.Empty and every enum as NA. A tag that ParseXml skips
            // or fails to decode therefore leaves a usable default that the XML writers and Clone
            // can copy or print.
            serverId_ = 0;
            date_ = 0;
            gmtDiff_ = 0;
            matchStart_ = 0;
            matchEnd_ = 0;
            category_ = String.Empty;
            subCategory_ = String.Empty;
            policy_ = DotDcmBusinessObjects.Enums.PolicyType.NA;
            clientIPAddress = String.Empty;
            clientPort_ = 0;
            requestMethod_ = DotDcmBusinessObjects.Enums.RequestMethodType.NA;
            dspName_ = String.Empty;
            hostName_ = String.Empty;
            destUrl_ = String.Empty;
            matchedPattern_ = String.Empty;
            referenceId_ = String.Empty;
            errorString_ = String.Empty;
            httpHeaders_ = String.Empty;
            textData_ = String.Empty;
        }

        /// <summary>
        /// Called when a tag isn't found in the XML
        /// </summary>
        /// <param name="tag">The missing tag</param>
        private static void NotExistingTag(String tag)
        {
        }

        /// <summary>
        /// Return the full representation of an AttackEvent object in XML
        /// </summary>
        /// <param name="attackEvent">The input attackEvent</param>
        /// <returns>The XML form of the attack event</returns>
        public static String GetFullAttackEventXml(AttackEvent attackEvent)
        {
            StringBuilder attackEventString = new StringBuilder();
            // Date is a long time_t value. The utility converts it to a local DateTime, and the
            // date and time elements below are both built from that one value.
            DateTime eventDateTime = DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(attackEvent.Date);

            attackEventString.AppendLine("<attack>");
            // Day, month and year are printed without zero padding and with the day first. For
            // example, day 5 of month 3 renders as "5/3/" followed by the year.
            attackEventString.AppendLine(String.Format("<date>{0}/{1}/{2}</date>", eventDateTime.Day, eventDateTime.Month, eventDateTime.Year));
            // TimeOfDay is a TimeSpan, and its default ToString gives zero-padded hh:mm:ss. A
            // fraction such as ".1234567" is added when sub-second ticks are present. This differs
            // from the hand-built time in GetAttackEventXml.
            attackEventString.AppendLine(String.Format("<time>{0}</time>", eventDateTime.TimeOfDay));
            // Category, subcategory, policy, client IP, request method, site profile and reference
            // id are written as stored. Only DestUrl, MatchedPattern, HttpHeaders and TextData
            // pass through HtmlEncode.
            attackEventString.AppendLine(String.Format("<category>{0}</category>", attackEvent.Category));
            attackEventString.AppendLine(String.Format("<subcategory>{0}</subcategory>", attackEvent.SubCategory));
            // Enum ToString yields the member name, such as Deny or NA. ParsePolicyType expects
            // names in this form when reading them back.
            attackEventString.AppendLine(String.Format("<policy>{0}</policy>", attackEvent.Policy.ToString()));
            attackEventString.AppendLine(String.Format("<client_ip>{0}</client_ip>", attackEvent.ClientIPAddress));

            // Port 0 is the unset value, left by the constructor or by ParseXml when client_port
            // is missing or non-numeric. It renders as an empty element instead of "0".
            if (attackEvent.ClientPort == 0)
            {
                attackEventString.AppendLine("<client_port></client_port>");
            }
            else
            {
                attackEventString.AppendLine(String.Format("<client_port>{0}</client_port>", attackEvent.ClientPort.ToString()));
            }

            // HtmlEncode escapes characters such as <, > and &. A decoded URL containing them then
            // cannot open or close elements in the output; for example, "a<b" becomes "a&lt;b".
            attackEventString.AppendLine(String.Format("<dest_url>{0}</dest_url>", System.Web.HttpUtility.HtmlEncode(attackEvent.DestUrl)));
            attackEventString.AppendLine(String.Format("<request_method>{0}</request_method>", attackEvent.RequestMethod.ToString()));
            attackEventString.AppendLine(String.Format("<site_profile>{0}</site_profile>", attackEvent.DspName));
            // The matched pattern is the raw text that triggered the rule, so it is encoded like
            // the URL.
            attackEventString.AppendLine(String.Format("<matched_pattern>{0}</matched_pattern>", System.Web.HttpUtility.HtmlEncode(attackEvent.MatchedPattern)));
            attackEventString.AppendLine(String.Format("<reference_id>{0}</reference_id>", attackEvent.ReferenceId));

            // Maps the -1 marker from ParseXml to the text NA. Any other value, including the
            // constructor's 0, is printed as a number.
            if (attackEvent.Severity == -1)
            {
                attackEventString.AppendLine("<severity>NA</severity>");
            }
            else
            {
                attackEventString.AppendLine(String.Format("<severity>{0}</severity>", attackEvent.Severity.ToString()));
            }

            // Headers and body text arrive base64-encoded in ParseXml and are stored decoded. They
            // are HTML-encoded here so their markup characters survive inside the element.
            attackEventString.AppendLine(String.Format("<http_headers>{0}</http_headers>", System.Web.HttpUtility.HtmlEncode(attackEvent.HttpHeaders)));
            // The element is named text_data here, while ParseXml reads the body from an element
            // named text.
            attackEventString.AppendLine(String.Format("<text_data>{0}</text_data>", System.Web.HttpUtility.HtmlEncode(attackEvent.TextData)));
            attackEventString.AppendLine("</attack>");

            return attackEventString.ToString();
        }

        /// <summary>
        /// Return a short representation of an AttackEvent object in XML
        /// </summary>
        /// <param name="attackEvent">The input attackEvent</param>
        /// <returns>The XML form of the attack event</returns>
        public static String GetAttackEventXml(AttackEvent attackEvent)
        {
            StringBuilder attackEventString = new StringBuilder();
            // Uses the same time_t-to-local conversion as the full form.
            DateTime eventDateTime = DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(attackEvent.Date);

            attackEventString.AppendLine("<attack>");
            // The date format matches the full form: day/month/year with no padding.
            attackEventString.AppendLine(String.Format("<date>{0}/{1}/{2}</date>", eventDateTime.Day, eventDateTime.Month, eventDateTime.Year));

            // Builds h:mm:ss by hand, padding minutes and seconds below 10 with a literal "0" but
            // leaving the hour unpadded. The four branches cover each combination; for example,
            // hour 9, minute 5 and second 7 take this first branch and give "9:05:07".
            if (eventDateTime.Minute < 10 && eventDateTime.Second < 10)
            {
                attackEventString.AppendLine(String.Format("<time>{0}:0{1}:0{2}</time>", eventDateTime.Hour, eventDateTime.Minute, eventDateTime.Second));
            }
            else if (eventDateTime.Minute < 10)
            {
                // Only minutes need padding here; for example, 14:03:42 becomes "14:03:42".
                attackEventString.AppendLine(String.Format("<time>{0}:0{1}:{2}</time>", eventDateTime.Hour, eventDateTime.Minute, eventDateTime.Second));
            }
            else if (eventDateTime.Second < 10)
            {
                // Only seconds need padding here; for example, hour 14, minute 30 and second 4
                // become "14:30:04".
                attackEventString.AppendLine(String.Format("<time>{0}:{1}:0{2}</time>", eventDateTime.Hour, eventDateTime.Minute, eventDateTime.Second));
            }
            else
            {
                // Both are 10 or more, so no padding is added; for example, "7:45:12".
                attackEventString.AppendLine(String.Format("<time>{0}:{1}:{2}</time>", eventDateTime.Hour, eventDateTime.Minute, eventDateTime.Second));
            }

            attackEventString.AppendLine(String.Format("<category>{0}</category>", attackEvent.Category));
            attackEventString.AppendLine(String.Format("<subcategory>{0}</subcategory>", attackEvent.SubCategory));
            attackEventString.AppendLine(String.Format("<policy>{0}</policy>", attackEvent.Policy.ToString()));
            attackEventString.AppendLine(String.Format("<client_ip>{0}</client_ip>", attackEvent.ClientIPAddress));

            // Uses the same empty-element rule for port 0 as the full form.
            if (attackEvent.ClientPort == 0)
            {
                attackEventString.AppendLine("<client_port></client_port>");
            }
            else
            {
                attackEventString.AppendLine(String.Format("<client_port>{0}</client_port>", attackEvent.ClientPort.ToString()));
            }

            attackEventString.AppendLine(String.Format("<dest_url>{0}</dest_url>", System.Web.HttpUtility.HtmlEncode(attackEvent.DestUrl)));
            attackEventString.AppendLine(String.Format("<request_method>{0}</request_method>", attackEvent.RequestMethod.ToString()));
            attackEventString.AppendLine(String.Format("<site_profile>{0}</site_profile>", attackEvent.DspName));
            attackEventString.AppendLine(String.Format("<reference_id>{0}</reference_id>", attackEvent.ReferenceId));
            // Unlike the full form, this writes Severity as a number even when it is -1, so an
            // event parsed without a severity shows "-1".
            attackEventString.AppendLine(String.Format("<severity>{0}</severity>", attackEvent.Severity.ToString()));
            attackEventString.AppendLine("</attack>");
           
            return attackEventString.ToString();
        }

        /// <summary>
        /// Parse the XML input for an event, an actual event.
        /// </summary>
        /// <param name="attackEventXml">The input XML, which must represent an attack event</param>
        /// <returns>An attackEvent object</returns>
        public static AttackEvent ParseXml(XmlNode attackEventXml)
        {
            // Starts from constructor defaults, so each missing tag keeps its empty, zero or NA
            // value. ServerId is never read from the XML and stays 0 unless the caller sets it.
            AttackEvent attackEvent = new AttackEvent();

            // The XmlNode string indexer returns the first child element with that name, or null
            // when there is none.
            if (attackEventXml["date"] != null)
            {
                long date;
                if (!(Int64.TryParse(attackEventXml["date"].InnerText, out date)))
                {
                    // Non-numeric date text falls back to the current time, converted to the same
                    // long form. A missing date tag instead leaves Date at 0.
                    date = DotDcmLib.Utility.DateTime2LongTimeT_long(DateTime.Now);
                }
                attackEvent.Date = date;
            }
            else
            {
                NotExistingTag("date");
            }

            if (attackEventXml["gmt_diff"] != null)
            {
                int gmtDiff;
                if (!(Int32.TryParse(attackEventXml["gmt_diff"].InnerText, out gmtDiff)))
                {
                    // Unparsable gmt_diff text, such as "abc" or an empty string, becomes 0, the
                    // same as the constructor default.
                    gmtDiff = 0;
                }
                attackEvent.GmtDiff = gmtDiff;
            }
            else
            {
                NotExistingTag("gmt_diff");
            }

            if (attackEventXml["match_start"] != null)
            {
                int matchStart;
                // TryParse also fails on values outside the int range, so "99999999999" becomes 0
                // here.
                if (!(Int32.TryParse(attackEventXml["match_start"].InnerText, out matchStart)))
                {
                    matchStart = 0;
                }
                attackEvent.MatchStart = matchStart;
            }
            else
            {
                NotExistingTag("match_start");
            }

            if (attackEventXml["match_end"] != null)
            {
                int matchEnd;
                if (!(Int32.TryParse(attackEventXml["match_end"].InnerText, out matchEnd)))
                {
                    matchEnd = 0;
                }
                attackEvent.MatchEnd = matchEnd;
            }
            else
            {
                NotExistingTag("match_end");
            }

            if (attackEventXml["category"] != null)
            {
                attackEvent.Category = attackEventXml["category"].InnerText;
            }
            else
            {
                NotExistingTag("category");
            }

            if (attackEventXml["subcategory"] != null)
            {
                attackEvent.SubCategory = attackEventXml["subcategory"].InnerText;
            }
            else
            {
                NotExistingTag("subcategory");
            }

            if (attackEventXml["policy"] != null)
            {
                // The policy text is mapped by an exact, case-sensitive match. See ParsePolicyType
                // for which strings count.
                attackEvent.Policy = ParsePolicyType(attackEventXml["policy"].InnerText);
            }
            else
            {
                NotExistingTag("policy");
            }

            if (attackEventXml["client_ip"] != null)
            {
                attackEvent.ClientIPAddress = attackEventXml["client_ip"].InnerText;
            }
            else
            {
                NotExistingTag("client_ip");
            }

            if (attackEventXml["client_port"] != null)
            {
                int clientPort;
                // A port that is empty, non-numeric or outside the int range becomes 0. The
                // writers then print that as an empty client_port element.
                if (!(Int32.TryParse(attackEventXml["client_port"].InnerText, out clientPort)))
                {
                    clientPort = 0;
                }
                attackEvent.ClientPort = clientPort;
            }
            else
            {
                NotExistingTag("client_port");
            }

            if (attackEventXml["host_name"] != null)
            {
                // HostName is filled from host_name but neither XML writer outputs it; only Clone
                // carries it on.
                attackEvent.HostName = attackEventXml["host_name"].InnerText;
            }
            else
            {
                NotExistingTag("host_name");
            }

            // An element that is present but empty takes the else branch, so DestUrl keeps
            // String.Empty.
            if (attackEventXml["dest_url"] != null && attackEventXml["dest_url"].InnerText != null && 0 < attackEventXml["dest_url"].InnerText.Length)
            {
                try
                {
                    // The element text is base64. The decoded bytes are read as ASCII, so any byte
                    // above 127 comes out as '?' rather than failing.
                    Byte[] datArray = Convert.FromBase64String(attackEventXml["dest_url"].InnerText);
                    attackEvent.DestUrl = Encoding.ASCII.GetString(datArray);
                }
                catch
                {
                    NotExistingTag("dest_url");
                }
            }
            else
            {
                NotExistingTag("dest_url");
            }

            if (attackEventXml["request_method"] != null)
            {
                // Only exact "GET" or "POST" map to a method. Anything else, including lower case,
                // becomes NA.
                attackEvent.RequestMethod = ParseRequestMethodType(attackEventXml["request_method"].InnerText);
            }
            else
            {
                NotExistingTag("request_method");
            }

            if (attackEventXml["site_profile"] != null)
            {
                attackEvent.DspName = attackEventXml["site_profile"].InnerText;
            }
            else
            {
                NotExistingTag("site_profile");
            }

            if (attackEventXml["matched_pattern"] != null)
            {
                // matched_pattern is read as plain text, not base64, unlike dest_url, http_headers
                // and text.
                attackEvent.MatchedPattern = attackEventXml["matched_pattern"].InnerText;
            }
            else
            {
                NotExistingTag("matched_pattern");
            }

            if (attackEventXml["error_string"] != null)
            {
                // ErrorString is filled from error_string but is not written by either XML writer.
                attackEvent.ErrorString = attackEventXml["error_string"].InnerText;
            }
            else
            {
                NotExistingTag("error_string");
            }

            if (attackEventXml["reference_id"] != null)
            {
                attackEvent.ReferenceId = attackEventXml["reference_id"].InnerText;
            }
            else
            {
                NotExistingTag("reference_id");
            }

            if (attackEventXml["severity"] != null)
            {
                // Empty, non-numeric or out-of-range text falls back to the -1 "no severity"
                // marker.
                int severity;
                if (!(Int32.TryParse(attackEventXml["severity"].InnerText, out severity)))
                {
                    severity = -1;
                }
                attackEvent.Severity = severity;
            }
            else
            {
                // A missing severity tag gives -1, the same marker as unparsable text. The writers
                // treat this marker differently.
                attackEvent.Severity = -1;
            }

            // Follows the same base64-then-ASCII rule as dest_url. Empty or invalid content leaves
            // HttpHeaders as String.Empty.
            if (attackEventXml["http_headers"] != null && attackEventXml["http_headers"].InnerText != null && 0 < attackEventXml["http_headers"].InnerText.Length)
            {
                try
                {
                    Byte[] datArray = Convert.FromBase64String(attackEventXml["http_headers"].InnerText);
                    attackEvent.HttpHeaders = Encoding.ASCII.GetString(datArray);
                }
                catch
                {
                    NotExistingTag("http_headers");
                }
            }
            else
            {
                NotExistingTag("http_headers");
            }

            // The request body is read from the element named text, with the same base64 decoding
            // and fallback as the headers.
            if (attackEventXml["text"] != null && attackEventXml["text"].InnerText != null && 0 < attackEventXml["text"].InnerText.Length)
            {
                try
                {
                    Byte[] datArray = Convert.FromBase64String(attackEventXml["text"].InnerText);
                    attackEvent.TextData = Encoding.ASCII.GetString(datArray);
                }
                catch
                {
                    NotExistingTag("text");
                }

            }
            else
            {
                NotExistingTag("text");
            }

            return attackEvent;
        }
		#endregion

		#region Private Methods
        /// <summary>
        /// Return the relevant policy from a policy in string form; anything other than
        /// Deny is presumed NA
        /// </summary>
        /// <param name="value">The string form of the policy</param>
        /// <returns>The policy object value</returns>
        private static DotDcmBusinessObjects.Enums.PolicyType ParsePolicyType(String value)
        {
            // The match is ordinal and case-sensitive, so "deny" or "DENY" map to NA. Only the
            // exact string "Deny" yields Deny, and no other PolicyType member is ever returned.
            switch (value)
            {
                case "Deny":
                    return DotDcmBusinessObjects.Enums.PolicyType.Deny;
                default:
                    return DotDcmBusinessObjects.Enums.PolicyType.NA;
            }
        }

        /// <summary>
        /// Parse the request method type
        /// </summary>
        /// <param name="value">The string specifying the type</param>
        /// <returns>The RequestMethodType enum</returns>
        private static DotDcmBusinessObjects.Enums.RequestMethodType ParseRequestMethodType(String value)
        {
            // Matching is case-sensitive, and only two methods are recognised. For example, "PUT"
            // or "post" both give NA.
            switch (value)
            {
                case "GET":
                    return DotDcmBusinessObjects.Enums.RequestMethodType.GET;
                case "POST":
                    return DotDcmBusinessObjects.Enums.RequestMethodType.POST;
                default:
                    return DotDcmBusinessObjects.Enums.RequestMethodType.NA;
            }
        }
		
		#endregion
 
		#region Implementation Of ICloneable

		public Object Clone()
		{
			// The constructor's defaults are all overwritten below, including severity, so the
			// clone matches the source field for field.
			AttackEvent cloned = new AttackEvent();

			// Strings are shared between the source and the clone, but they are immutable. Setting
			// a property on either object replaces its reference without changing the other.
			cloned.ServerId = this.serverId_;// the server which the attack event relates to
			cloned.Date = this.date_;// the actual time (long type) for the date
			cloned.GmtDiff = this.gmtDiff_;
			cloned.MatchStart = this.matchStart_;
			cloned.MatchEnd = this.matchEnd_;
			cloned.Category = this.category_;
			cloned.SubCategory = this.subCategory_;
			cloned.Policy = this.policy_;
			cloned.ClientIPAddress = this.clientIPAddress;
			cloned.ClientPort = this.clientPort_;
			cloned.RequestMethod = this.requestMethod_;
			cloned.DspName = this.dspName_;
			cloned.HostName = this.hostName_;
			cloned.DestUrl = this.destUrl_;
			cloned.MatchedPattern = this.matchedPattern_;
			cloned.ReferenceId = this.referenceId_;
			cloned.ErrorString = this.errorString_;
			cloned.HttpHeaders = this.httpHeaders_;
			cloned.TextData = this.textData_;
			cloned.Severity = this.severity_;

			return cloned;	
		}
		#endregion

	}
	#endregion
}
