using System;
using System.Xml;
using System.Xml.XPath;
using DotDcmLib;
using Bravinia.Logger;
using DotDcmBusinessObjects.Enums;

namespace DotDcmComm
{
	/// <summary>
	/// Client for one protection server. Every command builds a fresh Transport from the stored
	/// host, port, protocol, timeouts and credentials, so a single instance can serve several
	/// commands one after another.
	/// </summary>
	public sealed class Communicator
	{
		#region  Constants

		public const string CmdGetDsp = "GetDsp";
        public const string CmdPutDsp = "PutDsp";
        public const string CmdGetAudits = "GetAudits";
        public const string CmdGetStatus = "GetStatus";
        public const string CmdUpdateRules = "UpdateRules";
        public const string CmdGetEvents = "GetAttackEvents";
        public const string CmdSetOperationMode = "SetOperationMode";
        public const string CmdSetLicense = "SetLicense";


		public const string ParamAction = "action";
		public const string ParamStart = "start";
		public const string ParamEnd = "end";
		public const string ParamMax = "max";
		public const string ParamMode = "mode";
        public const string ParamLicense = "license";
        
		public const string ParamDownloadUrl = "downloadurl";
        public const string ParamMaxResponseSize = "maxResponseSize";
        public const string ParamReferenceID  = "referenceID";
        
        
		public const string RootElementAudit = "audit";
		public const string RootElementDsp = "dsp";
		public const string RootElementStatus = "status";
		public const string RootElementUpdateRules = "UpdateRules";
		public const string RootElementAttackEvents = "attackEvents";
		public const string ElementDownloadUrl = "DownloadURL";
		#endregion

		#region Members
		private string userName_;
        private string userPassword_;
        private string domain_;

		private readonly LogManager logger_;

		/// <summary>
		/// Relative path of the command endpoint, appended to every host given to the constructor.
		/// </summary>
		private static string braviniaLocalAddress_ = "dcm/do.dcm";

        #endregion

        #region Delegates

        /// <summary>
        /// Raised for each Transport status change while a command runs. It is null while no
        /// handler is attached, which OnTransportStatusChanged checks before raising it.
        /// </summary>
        private event EventHandler<CommunicatorEventArgs> communicatorStatusChangedEvent_;

		#endregion

		#region  Enums


		/// <summary>
		/// Mirrors Transport.TransportStatus for callers of this library. NA is used for any
		/// transport status that has no counterpart here.
		/// </summary>
		public enum CommunicatorStatus
		{
			NA
			,SendingRequest
			,ReceivingResponse
			,Done
			,Error
		}
		#endregion

		#region  PrivateData

		/// <summary>
		/// The destination Host name
		/// </summary>
		private readonly string host_;

		/// <summary>
		/// The destination port
		/// </summary>
		private readonly int port_;

		/// <summary>
		/// timeout on the op operations in milliseconds
		/// </summary>
		private readonly int timeout_;

		/// <summary>
		/// timeout on the read and write operations (in milliseconds)
		/// </summary>
		private readonly int readWriteTimeout_;

		/// <summary>
		/// Network protocol HTTP/S
		/// </summary>
		private readonly Transport.TransportProtocol protocol_;
        #endregion
       
		#region  Construction

		/// <summary>
		/// Private constructor, prevents the use of the default constructor
		/// </summary>
		private Communicator()
		{
		}

		/// <summary>
		/// Initializes an instance of the Communicator class
		/// </summary>
		/// <param name="host">The destination Host name</param>
		/// <param name="port">The destination port </param>
		/// <param name="protocol">Network protocol HTTP/S</param>
		/// <param name="timeout">timeout on the op operations in milliseconds</param>
		/// <param name="readWriteTimeout">timeout on the read and write operations (in milliseconds</param>
		public Communicator(string host, int port, Transport.TransportProtocol protocol, int timeout, int readWriteTimeout)
		{
			logger_ = LogManager.GetLogManagerObj("Communicator");
			port_ = port;
			// The host is joined to the endpoint path with exactly one slash. "srv" and "srv/"
			// both become "srv/dcm/do.dcm". A null host throws here.
			if (host.EndsWith("/"))
			{
				host_ = string.Format("{0}{1}", host, braviniaLocalAddress_);
			}
			else
			{
				host_ = string.Format("{0}/{1}", host, braviniaLocalAddress_);
			}
			protocol_ = protocol;
			timeout_ = timeout;
			readWriteTimeout_ = readWriteTimeout;
		}

		/// <summary>
		/// Initializes an instance of the Communicator class
		/// </summary>
		/// <param name="host">The destination Host name</param>
		/// <param name="port">The destination port </param>
		/// <param name="protocol">Network protocol HTTP/S</param>
		public Communicator(string host, int port, Transport.TransportProtocol protocol)
			:this(host, port, protocol, -1, -1)
		{
		}

        #endregion
	
		#region Exported methods

        /// <summary>
        /// Fetches the policy document. Returns null when the transport yields no XML document or
        /// when the root element is not "dsp". Callers can only tell failure by the null.
        /// </summary>
        public IXPathNavigable GetDsp()
        {
            XmlDocument xpathDsp = null;

            // Create request content
            RequestContent reqContent = new RequestContent(CmdGetDsp);

            // A new delegate per call. Removal later needs this same instance, so it is kept in a
            // local.
            EventHandler<TransportEventArgs> transportStatusChandler = new EventHandler<TransportEventArgs>(OnTransportStatusChanged);


            // Create transport object
            Transport t = new Transport(host_, port_, protocol_, timeout_, readWriteTimeout_);

            // Add hander for Transport status change
            t.AddTransportStatusChangedHandler(transportStatusChandler);

            // Set credentional
            t.SetCredentional(userName_, userPassword_, domain_);

            // Make the request
            xpathDsp = t.SendRequestGetXml(reqContent) as XmlDocument;

            // Check result document
            if (null == xpathDsp)
            {
                logger_.Report(LogSeverity.Fatal, "Failed getting DSP XML");
            }

            // Remove hander for Transport status change
            t.DelTransportStatusChangedHandler(transportStatusChandler);

            // Check Dsp root element - Dsp
            // if NOT equals to "dsp" then return NULL
            if (null != xpathDsp)
            {
                // DocumentElement is null for a document with no root element. The
                // NullReferenceException is treated as an invalid reply and turned into a null
                // result.
                try
                {
                    // The comparison is ordinal and case-sensitive, so "DSP" as a root is
                    // rejected.
                    if (!RootElementDsp.Equals(xpathDsp.DocumentElement.Name))
                    {
                        logger_.Error(string.Format("DSP root erement has name \"{0}\"", xpathDsp.DocumentElement.Name));
                        xpathDsp = null;
                    }
                }
                catch (NullReferenceException e)
                {
                    logger_.Report(LogSeverity.Fatal, "DSP root element undefined", e);
                    xpathDsp = null;
                }
            }
            
            return xpathDsp;
        }

        /// <summary>
        /// Private, unified function for sending audits requests
        /// </summary>
        /// <param name="reqContent">the Request content</param>
        /// <returns>Audits XML or null</returns>
        private IXPathNavigable SendRequestGetAudtits(RequestContent reqContent) 
        {
            XmlDocument xpathAudits = null;

            EventHandler<TransportEventArgs> transportStatusChandler = new EventHandler<TransportEventArgs>(OnTransportStatusChanged);


            // Create transport object
            Transport t = new Transport(host_, port_, protocol_, timeout_, readWriteTimeout_);

            // Add hander for Transport status change
            t.AddTransportStatusChangedHandler(transportStatusChandler);

            // Set credentional
            t.SetCredentional(userName_, userPassword_, domain_);

            // Make the request
            xpathAudits = t.SendRequestGetXml(reqContent) as XmlDocument;

            // Check result document
            if (null == xpathAudits)
            {
                // This message is shared text; the same wording is logged for failed attack-event
                // requests.
                logger_.Report(LogSeverity.Fatal, "Getting attackEvents failed");
            }

            // Remove hander for Transport status change
            t.DelTransportStatusChangedHandler(transportStatusChandler);

            // Check root element - audit
            // if NOT equals to "audit" then return NULL
            if (null != xpathAudits)
            {
                try
                {
                    if (!RootElementAudit.Equals(xpathAudits.DocumentElement.Name))
                    {
                        logger_.Error(string.Format("Audits root erement has name \"{0}\"", xpathAudits.DocumentElement.Name));
                        xpathAudits = null;
                    }
                }
                catch (NullReferenceException e)
                {
                    logger_.Report(LogSeverity.Fatal, "Audits root element undefined", e);
                    xpathAudits = null;
                }
            }

            return xpathAudits;
        }
        /// <summary>
        /// Getting audits all from start
        /// </summary>
        /// <param name="start">the start index</param>
        /// <returns>Audits output</returns>
        public IXPathNavigable GetAudits(long start)
        {
            // Create request content
            RequestContent reqContent = new RequestContent(CmdGetAudits);
            reqContent.AddParameter(Communicator.ParamStart, start.ToString());
            XmlDocument xpathAudits = SendRequestGetAudtits(reqContent) as XmlDocument;

            return xpathAudits;
        }

        /// <summary>
        /// Getting audits all from start to end
        /// </summary>
        /// <param name="start">the start index</param>
        /// <param name="end">the end index</param>
        /// <returns>Audits output</returns>
        public IXPathNavigable GetAudits(long start, long end)
        {
            // Create request content
            RequestContent reqContent = new RequestContent(CmdGetAudits);
            reqContent.AddParameter(Communicator.ParamStart, start.ToString());
            reqContent.AddParameter(Communicator.ParamEnd, end.ToString());

            XmlDocument xpathAudits = SendRequestGetAudtits(reqContent) as XmlDocument;

            return xpathAudits;
        }
        /// <summary>
        /// Getting audits maximum 'max' items from start
        /// </summary>
        /// <param name="start">the start Index</param>
        /// <param name="max">the maximum number of items</param>
        /// <returns>Audits output</returns>
        public IXPathNavigable GetAudits(long start, int max)
        {
            // Create request content
            RequestContent reqContent = new RequestContent(CmdGetAudits);
            reqContent.AddParameter(Communicator.ParamStart, start.ToString());
            reqContent.AddParameter(Communicator.ParamMax, max.ToString());

            XmlDocument xpathAudits = SendRequestGetAudtits(reqContent) as XmlDocument;
            return xpathAudits;
        }

        /// <summary>
        /// Gets the auditsStatus from the local DB with 
        /// the evid value of the last line (audit), 
        /// and the number of events (audits) that exit in 
        /// the DRS's database.
        /// </summary>
        /// <returns>Audits output or Null</returns>
        public IXPathNavigable GetAuditsStatus()
        {
            // Create request content
            RequestContent reqContent = new RequestContent(CmdGetAudits);
            // The value "status" is reused from the root-element constant; it is sent as a
            // parameter value here.
            reqContent.AddParameter(Communicator.ParamMode, Communicator.RootElementStatus);
            
            XmlDocument xpathStatus = SendRequestGetAudtits(reqContent) as XmlDocument;

            return xpathStatus;
        }

        /// <summary>
        /// Same flow as GetDsp, but the required root element is "status".
        /// </summary>
        public IXPathNavigable GetStatus()
        {
            XmlDocument xpathStatus = null;

            // Create request content
            RequestContent reqContent = new RequestContent(CmdGetStatus);

            EventHandler<TransportEventArgs> transportStatusChandler = new EventHandler<TransportEventArgs>(OnTransportStatusChanged);


            // Create transport object
            Transport t = new Transport(host_, port_, protocol_, timeout_, readWriteTimeout_);

            // Add hander for Transport status change
            t.AddTransportStatusChangedHandler(transportStatusChandler);

            // Set credentional
            t.SetCredentional(userName_, userPassword_, domain_);

            // Make the request
            xpathStatus = t.SendRequestGetXml(reqContent) as XmlDocument;

            // Check result document
            if (null == xpathStatus)
            {
                logger_.Report(LogSeverity.Fatal, "Getting status, GetStatus: error in Xml");
            }

            // Remove hander for Transport status change
            t.DelTransportStatusChangedHandler(transportStatusChandler);

            // Check root element - status
            // if NOT equals to "status" then return NULL
            if (null != xpathStatus)
            {
                try
                {
                    if (!RootElementStatus.Equals(xpathStatus.DocumentElement.Name))
                    {
                        logger_.Error(string.Format("Status root erement has name \"{0}\"", xpathStatus.DocumentElement.Name));
                        xpathStatus = null;
                    }
                }
                catch (NullReferenceException e)
                {
                    logger_.Report(LogSeverity.Fatal, "Status root element undefined", e);
                    xpathStatus = null;
                }
            }

            return xpathStatus;
        }

        /// <summary>
        /// Calls for current communicator to 
        /// test connection with the DRS serever.
        /// </summary>
        /// <returns>Result of transport</returns>
        public Transport.ConnectionResult TestConnection()
        {
            // Create request content
            RequestContent reqContent = new RequestContent(CmdGetStatus);

            // Create transport object
            Transport t = new Transport(host_, port_, protocol_, timeout_, readWriteTimeout_);

            // Set credentional
            t.SetCredentional(userName_, userPassword_, domain_);

            // Make the request
            return t.MakeTestConnection(reqContent);
        }

        /// <summary>
        /// Puts the new Dsp to the DRS
        /// </summary>
        /// <param name="dsp">New Dsp value</param>
        /// <returns>result</returns>
        public bool PutDsp(IXPathNavigable dsp)
        {
            bool result = false;

            // Create request content
            RequestContent reqContent = new RequestContent(CmdPutDsp);
            // The file body is written as ASCII text by RequestContent.Write.
            reqContent.AddFile("DSP", "DSP.xml", RequestContent.ContentTypeTextXml, XmlUtility.GetXmlText(dsp));

            EventHandler<TransportEventArgs> transportStatusChandler = new EventHandler<TransportEventArgs>(OnTransportStatusChanged);


            // Create transport object
            Transport t = new Transport(host_, port_, protocol_, timeout_, readWriteTimeout_);

            // Add hander for Transport status change
            t.AddTransportStatusChangedHandler(transportStatusChandler);

            // Set credentional
            t.SetCredentional(userName_, userPassword_, domain_);

            // Make the request
            string requestResult = t.SendRequest(reqContent);
            if (null != requestResult)
            {
                result = true;
            }

            // Remove hander for Transport status change
            t.DelTransportStatusChangedHandler(transportStatusChandler);

            return result;
        }
		
        /// <summary>
		/// Attach Communicator status changed handler
		/// </summary>
		/// <param name="handler">Event Handler</param>
		public void AddCommunicatorStatusChangedHandler(EventHandler<CommunicatorEventArgs> handler)
		{
			communicatorStatusChangedEvent_ += handler;
		}

		/// <summary>
		/// Detach Communicator status changed handler
		/// </summary>
		/// <param name="handler">Event Handler</param>
		public void DelCommunicatorStatusChangedHandler(EventHandler<CommunicatorEventArgs> handler)
		{
			communicatorStatusChangedEvent_ -= handler;
		}

		/// <summary>
		/// Transport status changed handler
		/// </summary>
		/// <param name="sender">Transport object</param>
		/// <param name="e">TransportEventArgs</param>
		private void OnTransportStatusChanged(object sender, TransportEventArgs e)
		{
			// Without handlers no event args are built at all.
			if (null != communicatorStatusChangedEvent_)
			{
				CommunicatorEventArgs communicatorEventArgs = null;

				switch (e.Status)
				{
					case Transport.TransportStatus.Done:
						communicatorEventArgs = new CommunicatorEventArgs(CommunicatorStatus.Done);
						break;
					case Transport.TransportStatus.Error:
						communicatorEventArgs = new CommunicatorEventArgs(CommunicatorStatus.Error);
						break;
					case Transport.TransportStatus.ReceivingResponse:
						communicatorEventArgs = new CommunicatorEventArgs(CommunicatorStatus.ReceivingResponse);
						break;
					case Transport.TransportStatus.SendingRequest:
						communicatorEventArgs = new CommunicatorEventArgs(CommunicatorStatus.SendingRequest);
						break;
					default:
						communicatorEventArgs = new CommunicatorEventArgs(CommunicatorStatus.NA);
						break;
				}

				communicatorStatusChangedEvent_(this, communicatorEventArgs);
			}
		}

		/// <summary>
		/// Sets credentional data to be used in case of want to simulate request of specified user
		/// </summary>
		/// <param name="userName" type="string">
        ///     <para>Name of user</para>
        /// </param>
        /// <param name="userPassword" type="string">
        ///     <para>password of user</para>
        /// </param>
        /// <param name="domain" type="string">
        ///     <para>domain</para>
        /// </param>
        public void SetCredentional(string userName, string userPassword, string domain)
		{
			userPassword_ = userPassword;
			userName_ = userName == null ? "" : userName;
			domain_ = domain;
		}

		/// <summary>
		/// Sends update rules request to the DCM
		/// via the Transport object
		/// </summary>
		/// <param name="downloadUrl">the download URL contains name of file</param>
		/// <returns>the HTTP status code of the response</returns>
		public System.Net.HttpStatusCode UpdateRules(string downloadUrl)
		{
			System.Net.HttpStatusCode result = 0;

			RequestContent reqContent = new RequestContent(Communicator.CmdUpdateRules);

			// The server fetches the rules from this URL itself; only the address travels in the
			// request.
			reqContent.AddParameter(Communicator.ParamDownloadUrl, downloadUrl);
			

			EventHandler<TransportEventArgs> transportStatusChandler = new EventHandler<TransportEventArgs>(OnTransportStatusChanged);


			// Create transport object
			Transport t = new Transport(host_, port_, protocol_, timeout_, readWriteTimeout_);

			// Add hander for Transport status change
			t.AddTransportStatusChangedHandler(transportStatusChandler);

			// Set credentional
			t.SetCredentional(userName_, userPassword_, domain_);

			// Make the request
			result = t.SendRequestGetStatusCode(reqContent);

			// Remove hander for Transport status change
			t.DelTransportStatusChangedHandler(transportStatusChandler);

			return result;
		}

		/// <summary>
		/// Requesting for AttackEvents
		/// </summary>
		/// <param name="start">Start Index</param>
		/// <param name="size">Maximum response size</param>
		/// <param name="refrenceID">Reference ID</param>
		/// <returns>AttackEvents XML</returns>
		public IXPathNavigable GetAttackEvents(long start, long size, string refrenceID)
		{
			// Create request content
			RequestContent reqContent = new RequestContent(CmdGetEvents);
			if (0 > start)
			{
				start = 0;
			}
			reqContent.AddParameter(Communicator.ParamStart, start.ToString());
			reqContent.AddParameter(Communicator.ParamMaxResponseSize, size.ToString());
			reqContent.AddParameter(Communicator.ParamReferenceID, refrenceID.ToString());
			
			XmlDocument xpathAuditEvents = SendRequestGetAttackEvents(reqContent) as XmlDocument;
			return xpathAuditEvents;
		}

		/// <summary>
		/// Private, but unified function for sending AttackEvents request
		/// </summary>
		/// <param name="reqContent">Request Content</param>
		/// <returns>AttackEvents XML</returns>
		private IXPathNavigable SendRequestGetAttackEvents(RequestContent reqContent)
		{
			XmlDocument xpathAuditEvents = null;

			EventHandler<TransportEventArgs> transportStatusChandler = new EventHandler<TransportEventArgs>(OnTransportStatusChanged);


			// Create transport object
			Transport t = new Transport(host_, port_, protocol_, timeout_, readWriteTimeout_);

			// Add hander for Transport status change
			t.AddTransportStatusChangedHandler(transportStatusChandler);

			// Set credentional
			t.SetCredentional(userName_, userPassword_, domain_);

			// Make the request
			xpathAuditEvents = t.SendRequestGetXml(reqContent) as XmlDocument;

			// Check result document
			if (null == xpathAuditEvents)
			{
				logger_.Report(LogSeverity.Fatal, "Getting attackEvents failed");
			}

			// Remove hander for Transport status change
			t.DelTransportStatusChangedHandler(transportStatusChandler);

			// Check root element - attackEvents
			// if NOT equals to "attackEvents" then return NULL
			if (null != xpathAuditEvents)
			{
				try
				{
					if (!RootElementAttackEvents.Equals(xpathAuditEvents.DocumentElement.Name))
					{
						logger_.Error(string.Format("AttackEvents root erement has name \"{0}\"", xpathAuditEvents.DocumentElement.Name));
						xpathAuditEvents = null;
					}
				}
				catch (NullReferenceException e)
				{
					logger_.Report(LogSeverity.Fatal, "Attack Events root element undefined", e);
					xpathAuditEvents = null;
				}
			}

			return xpathAuditEvents;
		}

		/// <summary>
		/// Readable report about the communicator
		/// </summary>
		/// <returns>A summarized report about the Communicator</returns>
		public override string ToString()
		{
			// Reports the handler count from the invocation list. A null event counts as 0.
			const string strFormat = "host_: \"{0}\", port={1}, protocol_={2}, timeout_={3}, readWriteTimeout_={4}, communicator event handler list length={5}";

			int count = (null == communicatorStatusChangedEvent_) ? 0 : communicatorStatusChangedEvent_.GetInvocationList().Length;

			return string.Format(strFormat,host_.ToString(), port_.ToString(), protocol_.ToString(), timeout_.ToString(),
				readWriteTimeout_.ToString(), count.ToString());
		}

        /// <summary>
        /// Setting operation mode
        /// forcing the Drs to change the operation mode
        /// </summary>
        /// <param name="mode">OperationMode master or secondary</param>
        /// <returns>true: success, false: in any case of failure</returns>
        public bool SetOperationMode(OperationMode mode)
        {
            bool retVal = false;

            // Create request content
            RequestContent reqContent = new RequestContent(CmdSetOperationMode);
            reqContent.AddParameter(ParamMode, mode.ToString());

            EventHandler<TransportEventArgs> transportStatusChandler = new EventHandler<TransportEventArgs>(OnTransportStatusChanged);

            // Create transport object
            Transport t = new Transport(host_, port_, protocol_, timeout_, readWriteTimeout_);

            // Add hander for Transport status change
            t.AddTransportStatusChangedHandler(transportStatusChandler);

            // Set credentional
            t.SetCredentional(userName_, userPassword_, domain_);

            // Make the request
            string requestResult = t.SendRequest(reqContent);
            if (null != requestResult)
            {
                retVal = true;
            }

            // Remove hander for Transport status change
            t.DelTransportStatusChangedHandler(transportStatusChandler);

            return retVal;
        }

        /// <summary>
        /// Setting license to item
        /// </summary>
        /// <param name="license">the license string</param>
        /// <returns>null if failed, not null if success</returns>
        public string SetLicense(string license)
        {
            string retVal = null;

            // Create request content
            RequestContent reqContent = new RequestContent(CmdSetLicense);
            reqContent.AddParameter(ParamLicense, license);

            EventHandler<TransportEventArgs> transportStatusChandler = new EventHandler<TransportEventArgs>(OnTransportStatusChanged);

            // Create transport object, include: Connection string, port number, the protocol type
            // timeout, readWriteTimeout
            Transport t = new Transport(host_, port_, protocol_, timeout_, readWriteTimeout_);

            // Add hander for Transport status change
            t.AddTransportStatusChangedHandler(transportStatusChandler);

            // Set credentional
            t.SetCredentional(userName_, userPassword_, domain_);

            // Make the request
            retVal = t.SendRequest(reqContent);
            if (null != retVal)
            {
                // This path returns before the status handler is detached, so the handler stays
                // attached to the Transport instance, which is then dropped.
                return retVal;
            }

            // Remove hander for Transport status change
            t.DelTransportStatusChangedHandler(transportStatusChandler);

            return null;
        }

        #endregion
    }
}
