/*
 * Sends a request body as an HTTP or HTTPS POST to a host and port fixed at construction, and
 * returns the reply as text, a status code or an XML document. The three public senders all go
 * through SendRequestGetStream. It builds the address, credentials and timeouts, writes the body
 * and returns the reply stream with its status code, and each caller closes that stream. As a
 * request runs, a status field moves through the TransportStatus values, and each change is raised
 * to registered handlers on the calling thread. For HTTPS, a certificate check is joined to the
 * process-wide ServicePointManager callback for one request and then taken out. MakeTestConnection
 * repeats the same setup on its own and returns a ConnectionResult without touching the status.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Security;
using Bravinia.Logger;
using System.Threading;

namespace DotDcmComm
{
  /// <summary>
  /// One instance serves one endpoint; credentials and handlers can change between requests,
  /// everything else is fixed by the constructor.
  /// </summary>
  public class Transport
  {
    //==================================== member fields ===================================

    public enum TransportProtocol {Http=0, Https};
    /// <summary>
    /// The status only records where the current request stands; nothing here reads it back to
    /// decide what to do.
    /// </summary>
    public enum TransportStatus {NA=0, SendingRequest, ReceivingResponse, Done, Error}

    /// <summary>
    /// Carries a reply stream and its code from SendRequestGetStream to the public senders; when
    /// stream is not null the receiver must close it.
    /// </summary>
    struct ResponseData
    {
      public HttpStatusCode statusCode;
      public System.IO.Stream stream;
    }

    /// <summary>
    ///  Http connection result. Returned from MakeTestConnection(RequestContent requestContent)
    /// </summary>
    public struct ConnectionResult
    {      
      /// <summary>
      /// A default-constructed ConnectionResult holds status code 0 and a null exception.
      /// </summary>
      private readonly HttpStatusCode httpStatusCode_;
      private readonly WebException   webException_;

      /// <summary>
      /// HttpStatusCode associated with the result
      /// </summary>
      public HttpStatusCode HttpStatusCode
      {
        get { return httpStatusCode_; }
      }

      /// <summary>
      /// WebException associated with the result or null
      /// </summary>
      public WebException WebException
      {
        get { return webException_; }
      }

      /// <summary>
      /// Ctor
      /// </summary>
      /// <param name="httpStatusCode"></param>
      /// <param name="webException"></param>
      public ConnectionResult(HttpStatusCode httpStatusCode, WebException webException)
      {
        httpStatusCode_ = httpStatusCode;
        webException_   = webException;
      }

      /// <summary>
      /// Print string
      /// </summary>
      /// <returns></returns>
      public override string ToString()
      {
        StringBuilder sb = new StringBuilder("ConnectionResult.");
        sb.AppendFormat(", httpStatusCode: {0}", HttpStatusCode);
        // The exception message is shown, or the text null when there is none; the Status line
        // below is appended only when an exception is present.
        sb.AppendFormat(", webException: {0}", (WebException != null) ? WebException.Message : "null");
        if (WebException != null)
        {
          sb.AppendFormat(", webException: WebException.Status = {0}", WebException.Status.ToString());
        }
        return sb.ToString();
      }
    }
    
    /// <summary>
    /// Kept private; callers subscribe only through AddTransportStatusChangedHandler and
    /// DelTransportStatusChangedHandler.
    /// </summary>
    private event System.EventHandler<TransportEventArgs> transportStatusChangedEvent_;
    
    private readonly LogManager logger_;
    /// <summary>
    /// The user name, password and domain are not readonly because SetCredentional can replace them
    /// at any time; they are read anew at each request.
    /// </summary>
    private string userName_;
    private string userPassword_;
    private string domain_;
    private readonly string host_;
    private readonly int    port_;
    /// <summary>
    /// A value of -1 means the request keeps the library's default timeout.
    /// </summary>
    private readonly int    timeout_;
    private readonly int readWriteTimeout_;
    private readonly TransportProtocol protocol_;
    /// <summary>
    /// Holds the last value passed to SetStatus and is read through Status.
    /// </summary>
    private TransportStatus status_;

    //---------------------------------- properties -----------------------------------------

    

    /// <summary>
    /// return connection status
    /// </summary>
    public TransportStatus Status
    {
      get { return status_; }
    }

    #region -------- ctor ---------

    /// <summary>
    /// default ctor - not to be used as init sets mandatory params
    /// </summary>
    private Transport()
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="host"></param>
    /// <param name="port"></param>
    /// <param name="protocol"></param>
    /// <param name="timeout"></param>
    /// <param name="readWriteTimeout"></param>
    public Transport(string host, int port, TransportProtocol protocol, int timeout, int readWriteTimeout)
    {
      logger_           = LogManager.GetLogManagerObj("Communicator");      
      host_             = host;
      port_             = port;
      protocol_         = protocol;
      timeout_          = timeout;
      readWriteTimeout_ = readWriteTimeout;
      // A new transport reports NA until the first request changes it.
      status_           = TransportStatus.NA;
    }

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="host"></param>
    /// <param name="port"></param>
    /// <param name="protocol"></param>
    public Transport(string host, int port, TransportProtocol protocol) : this(host, port, protocol, -1, -1)
    {
    }

    #endregion -------- ctor ---------

    /// <summary>
    /// Starts with NotImplemented and a null stream. That result is kept when a WebException or any
    /// other exception is caught, since both are logged and swallowed. HttpWebRequest raises
    /// WebException for error replies, so callers mostly see either OK with a stream or
    /// NotImplemented with none.
    /// </summary>
    private ResponseData SendRequestGetStream(RequestContent requestContent)
    {
      ResponseData responseData;
      responseData.statusCode = HttpStatusCode.NotImplemented;
      responseData.stream     = null;

      // Reset to NA so listeners see each request begin, even after an earlier Done or Error.
      SetStatus(TransportStatus.NA);


      try
      {
        RemoteCertificateValidationCallback callback = null;

        if (TransportProtocol.Https == protocol_)
        {
          callback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
          // The callback property is shared by the whole process, so the check is combined with
          // any handler already set rather than replacing it. When several are combined, the value
          // returned by the last one invoked decides.
          System.Net.ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Combine(System.Net.ServicePointManager.ServerCertificateValidationCallback, callback);
        }               

        string prot = null;
        switch (protocol_)
        {
          case TransportProtocol.Http:
            prot = "http";
            break;
          case TransportProtocol.Https:
            prot = "https";
            break;         
        };

        string host = null;
        Uri addr = new Uri(string.Format("{0}://{1}", prot, host_));

        if (null != addr.LocalPath && 0 < addr.LocalPath.Length)
        {
          // host with local path           
          host = string.Format("{0}://{1}:{2}{3}", addr.Scheme, addr.Host, port_, addr.LocalPath);
        }
        else
        {
          // host without local path          
          host = string.Format("{0}://{1}:{2}", addr.Scheme, addr.Host, port_);

        }

        addr = new Uri(host);  

        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(addr);


        httpWebRequest.UserAgent = "DCMAgent";
        httpWebRequest.Method    = "POST";
        httpWebRequest.PreAuthenticate = true;

        // set credentials
        if ((null == userName_     || 0 == userName_.Length)
             &&
             (null == userPassword_ || 0 == userPassword_.Length)
             &&
             (null == domain_       || 0 == domain_.Length))
        {
          // default credentials -> windows NTLM or Basic authentication (windows credentials are used)
          httpWebRequest.UseDefaultCredentials = true;                     
          
        }
        else
        {
          // NOT default credentials -> windows, Digest, Kerberos.
          NetworkCredential nc = null;
          // Default credentials are used only when name, password and domain are all null or
          // empty. Otherwise the domain form is chosen when domain is not null, even when it is
          // empty. If name or password is null, nc stays null and Credentials is set to null.
          if (null == domain_ && null != userName_ && null != userPassword_)
          {
            nc = new NetworkCredential(userName_, userPassword_);
          }
          else if (null != domain_ && null != userName_ && null != userPassword_)
          {
            nc = new NetworkCredential(userName_, userPassword_, domain_);
          }
          httpWebRequest.Credentials = nc;
        }

        httpWebRequest.ContentType   = requestContent.GetContentType();
        // The length is set before GetRequestStream and must equal the bytes that Write produces.
        httpWebRequest.ContentLength = requestContent.GetContentLength();

        // Only values of 0 or more are applied, in milliseconds; -1 from the three-argument
        // constructor, or anything lower, keeps the default.
        if (-1 < timeout_)
        {
          httpWebRequest.Timeout = timeout_;
        }

        if (-1 < readWriteTimeout_)
        {
          httpWebRequest.ReadWriteTimeout = readWriteTimeout_;
        }

        try
        {
          SetStatus(TransportStatus.SendingRequest);
          System.IO.Stream stream = httpWebRequest.GetRequestStream();
          requestContent.Write(stream);
          // Closing the request stream finishes the body before GetResponse is called.
          stream.Close();

          SetStatus(TransportStatus.ReceivingResponse);
          HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
          // The reply stream is left open, and ownership passes to the caller through
          // responseData.
          responseData.stream       = httpWebResponse.GetResponseStream();
          responseData.statusCode   = httpWebResponse.StatusCode;         
        }
        catch (WebException ex)
        {
          // The log shows host_ as it was configured, not the address built above.
          logger_.Report(LogSeverity.Error, string.Format("WebException: server - {0}, error - {1}", host_.ToString(), ex.Message), ex);
          SetStatus(TransportStatus.Error);
          // An error reply holds its connection until it is closed.
          if (null != ex.Response)
          {
            ex.Response.Close();
          }
        }

        // The handler added above is taken out again, so later requests do not keep this check.
        if (null != callback)
        {
          System.Net.ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Remove(System.Net.ServicePointManager.ServerCertificateValidationCallback, callback);
        }
      }
      catch (System.Exception ex)
      {
        // Catches any other failure, such as a host that does not parse as a Uri. The result stays
        // NotImplemented with a null stream, and the status stays at whatever was last set.
        logger_.Report(LogSeverity.Error, ex.Message, ex);
      }

      return responseData;
    }

    /// <summary>
    /// Is used to test HTTP connection with the server
    /// </summary>
    /// <param name="requestContent">Request content object</param>
    /// <returns>ConnectionResult struct</returns>
    public ConnectionResult MakeTestConnection(RequestContent requestContent)
    {
      // Every path through the try and catch blocks assigns this before the return.
      ConnectionResult connectionResult;

      try
      {
        RemoteCertificateValidationCallback callback = null;

        if (TransportProtocol.Https == protocol_)
        {
          callback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
          System.Net.ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Combine(System.Net.ServicePointManager.ServerCertificateValidationCallback, callback);
        }
                                    
        string prot = null;
        switch (protocol_)
        {
          case TransportProtocol.Http:
            prot = "http";
            break;
          case TransportProtocol.Https:
            prot = "https";
            break;
        };
                            
        string host = null;
        Uri addr = new Uri(string.Format("{0}://{1}", prot, host_));        

        if (null != addr.LocalPath && 0 < addr.LocalPath.Length)
        {
          // host with local path           
          host = string.Format("{0}://{1}:{2}{3}", addr.Scheme, addr.Host, port_, addr.LocalPath);
        }
        else
        {
          // host without local path          
          host = string.Format("{0}://{1}:{2}", addr.Scheme, addr.Host, port_);

        }
        
        addr = new Uri(host);  

        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(addr);


        httpWebRequest.UserAgent = "DCMAgent";
        httpWebRequest.Method    = "POST";
        httpWebRequest.PreAuthenticate = true;

        // set credentials
        if ((null == userName_     || 0 == userName_.Length)
             &&
             (null == domain_       || 0 == domain_.Length))
        {
          // default credentials -> windows NTLM or Basic authentication (windows credentials are used)
          httpWebRequest.UseDefaultCredentials = true;     
        }
        else
        {
          // NOT default credentials -> windows, Digest, Kerberos.
          NetworkCredential nc = null;
          // Here default credentials depend only on the user name and domain being empty. A
          // password given on its own does not switch to explicit credentials, unlike in
          // SendRequestGetStream.
          if (null == domain_ && null != userName_ && null != userPassword_)
          {
            nc = new NetworkCredential(userName_, userPassword_);
          }
          else if (null != domain_ && null != userName_ && null != userPassword_)
          {
            nc = new NetworkCredential(userName_, userPassword_, domain_);
          }
          httpWebRequest.Credentials = nc;
        }

        httpWebRequest.ContentType   = requestContent.GetContentType();
        httpWebRequest.ContentLength = requestContent.GetContentLength();

        if (-1 < timeout_)
        {
          httpWebRequest.Timeout = timeout_;
        }

        if (-1 < readWriteTimeout_)
        {
          httpWebRequest.ReadWriteTimeout = readWriteTimeout_;
        }

        try
        {          
          // No SetStatus calls appear in this method, so a test leaves Status alone and raises no
          // events.
          System.IO.Stream stream = httpWebRequest.GetRequestStream();
          requestContent.Write(stream);
          stream.Close();

          HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
          connectionResult = new ConnectionResult(httpWebResponse.StatusCode, null);
          // Only the status code is kept, so the reply stream is closed at once to release its
          // connection.
          httpWebResponse.GetResponseStream().Close();          
        }
        catch (WebException ex)
        {
          logger_.Report(LogSeverity.Error, string.Format("WebException: server - {0}, error - {1}", host_.ToString(), ex.Message), ex);
          // Unused marks a failure below HTTP level; callers read the exception's Status and
          // Response to tell the cases apart.
          connectionResult = new ConnectionResult(HttpStatusCode.Unused, ex);
          // An error reply holds its connection until it is closed.
          if (null != ex.Response)
          {
            ex.Response.Close();
          }
        }

        if (null != callback)
        {
          System.Net.ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Remove(System.Net.ServicePointManager.ServerCertificateValidationCallback, callback);
        }
      }
      catch (System.Exception)
      {
        // Any other exception, such as a malformed host, is reported as BadRequest with no
        // exception attached and is not logged.
        connectionResult = new ConnectionResult(HttpStatusCode.BadRequest, null);      
      }

      return connectionResult;
    }

    /// <summary>
    ///  Send DCM HTTP request and get response
    /// </summary>
    /// <param name="requestContent"></param>   
    /// <returns>Response as string</returns>
    public string SendRequest(RequestContent requestContent)
    {
      System.IO.StreamReader streamReader = null;
      string response = null;

      ResponseData responseData = SendRequestGetStream(requestContent);

      if (HttpStatusCode.OK == responseData.statusCode)
      {
        // The whole body is read as text, and StreamReader detects the encoding, falling back to
        // UTF-8.
        streamReader = new System.IO.StreamReader(responseData.stream);

        // ReceivingResponse is raised a second time while the body is read, then Done when it is
        // complete.
        SetStatus(TransportStatus.ReceivingResponse);
        response = streamReader.ReadToEnd();
        SetStatus(TransportStatus.Done);

        // Closing the reader also closes responseData.stream; the second Close below does no harm
        // on a closed stream.
        streamReader.Close();
      }

      // clean
      if (null != responseData.stream)
      {
        responseData.stream.Close();
      }

      // Null whenever the code was not OK; the status is then left at Error or at the last value
      // set.
      return response;
    }

    /// <summary>
    /// Send DCM HTTP request and get HTTP response status
    /// </summary>    
    /// <param name="requestContent"></param>    
    /// <returns>HTTP response status</returns>
    public HttpStatusCode SendRequestGetStatusCode(RequestContent requestContent)
    {    
      ResponseData responseData = SendRequestGetStream(requestContent);            

      HttpStatusCode statusCode = responseData.statusCode;

      if (HttpStatusCode.OK == statusCode)
      {
        // Unlike SendRequest, this always ends in Done or Error, so listeners always see a final
        // state.
        SetStatus(TransportStatus.Done);
      }
      else
      {
        SetStatus(TransportStatus.Error);
      }

      // clean
      if (null != responseData.stream)
      {
        responseData.stream.Close();
      }

      return responseData.statusCode;
    }

    /// <summary>
    /// Send DCM HTTP request and get XML
    /// </summary>  
    /// <param name="requestContent"></param>    
    /// <returns>IXPathNavigable</returns>
    public System.Xml.XPath.IXPathNavigable SendRequestGetXml(RequestContent requestContent)
    {
      System.Xml.XmlDocument xmlDocument = null;

      ResponseData responseData = SendRequestGetStream(requestContent);

      if (HttpStatusCode.OK == responseData.statusCode)
      {        
        xmlDocument = new System.Xml.XmlDocument();

        try
        {
          // Load reads the stream to its end, so it cannot be read again after a parse error.
          xmlDocument.Load(responseData.stream);
          SetStatus(TransportStatus.Done);
        }
        catch (System.Xml.XmlException ex)
        {
          logger_.Report(LogSeverity.Error, ex.Message, ex);

          xmlDocument = new System.Xml.XmlDocument();

          // dump the error XML
          responseData = SendRequestGetStream(requestContent);

          if (HttpStatusCode.OK == responseData.statusCode)
          {
            // dump the error XML to "ErrorXmlDump.txt" file in the bin dir
            Encoding enc = System.Text.Encoding.ASCII;
            System.IO.StreamReader streamReader = new System.IO.StreamReader(responseData.stream, enc);
            string xmlStr = streamReader.ReadToEnd();

            string binPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            System.IO.FileInfo fi = new System.IO.FileInfo(binPath);
            // The file lies next to the running assembly and is overwritten on every failure, with
            // a separator line after the text.
            string fileName = string.Format("{0}\\ErrorXmlDump.txt", fi.DirectoryName);

            try
            {
              using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(fileName, false))
              {
                streamWriter.WriteLine(xmlStr);
                streamWriter.WriteLine("<<<<<<<<>>>>>>>>");
                streamWriter.Close();
              }

              logger_.Error("XML with Error in the file " + fileName);
            }
            catch (System.Exception ex2)
            {
              logger_.Report(LogSeverity.Error, ex2.Message, ex2);
            }

            logger_.Debug3("Try XML parsing again...");

            try
            {
              // A second parse from the text. Success sets Done and returns the document; any
              // failure returns null.
              xmlDocument.LoadXml(xmlStr);
              SetStatus(TransportStatus.Done);
            }
            catch (System.Xml.XmlException ex1)
            {
              logger_.Report(LogSeverity.Error, ex1.Message, ex1);
              xmlDocument = null;
            }
            catch (System.Exception ex1)
            {
              logger_.Report(LogSeverity.Error, ex1.Message, ex1);
              xmlDocument = null;
            }                        
          }                    
        }
        catch (System.Exception ex)
        {
          // A failure on the first Load that is not an XmlException returns null and leaves the
          // status unchanged.
          logger_.Report(LogSeverity.Error, ex.Message, ex);
          xmlDocument = null;
        }
      }
      else
      {
        Uri addr = new Uri(string.Format("{0}://{1}", protocol_, host_));        
        logger_.Error(string.Format("{0}:{1}{2} - Response status code={3}", addr.Host, port_, addr.LocalPath, responseData.statusCode));
        
        // we still need to load the XML for the caller for better error understanding
        xmlDocument = new System.Xml.XmlDocument();
        try
        {
          // The body is parsed only to write it to the debug log; the document is discarded below.
          xmlDocument.Load(responseData.stream);
          logger_.Debug3(string.Format("Response: {0}", DotDcmLib.XmlUtility.GetXmlText(xmlDocument)));
        }
        catch (System.Xml.XmlException ex)
        {
          logger_.Report(LogSeverity.Warn, ex.Message, ex);
        }
        catch (System.Exception ex)
        {
          logger_.Report(LogSeverity.Warn, ex.Message, ex);
        }

        // So every reply that is not OK returns null, whatever the body held.
        xmlDocument = null;
      }

      // clean
      if (null != responseData.stream)
      {
        // Runs on every path, since each branch leaves the stream to be closed here.
        responseData.stream.Close();
      }

      return (xmlDocument);
    }

    /// <summary>
    /// Notify the status event to its listener.
    /// </summary>    
    private void SetStatus(TransportStatus status)
    {      
      // The field is set before handlers run, so a handler that reads Status sees the new value.
      status_ = status;

      if (null != transportStatusChangedEvent_)
      {
        // Handlers run on the thread doing the request, and the request waits until they return.
        transportStatusChangedEvent_(this, new TransportEventArgs(status));
      }
    }

    /// <summary>
    /// Add the caller handler to receive status changed events
    /// </summary>
    /// <param name="handler"></param>
    public void AddTransportStatusChangedHandler(EventHandler<TransportEventArgs> handler)
    {
      // Adding the same handler twice makes it run twice; each call to
      // DelTransportStatusChangedHandler removes one copy.
      transportStatusChangedEvent_ += handler;
    }

    /// <summary>
    /// Cancel the caller handler to receive status changed events
    /// </summary>
    /// <param name="handler"></param>
    public void DelTransportStatusChangedHandler(EventHandler<TransportEventArgs> handler)
    {
      transportStatusChangedEvent_ -= handler;
    }

    /// <summary>
    /// Accept server certificates without SSL policy errors
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="certificate"></param>
    /// <param name="chain"></param>
    /// <param name="sslPolicyErrors"></param>
    /// <returns>true - if the certificate has no policy errors</returns>
    private static bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
      // Accepts a server certificate only when the platform found no chain, name or availability
      // errors.
      return System.Net.Security.SslPolicyErrors.None == sslPolicyErrors;
    }

    #region -------- utils ---------

    /// <summary>
    /// Set http connection user name and password
    /// </summary>
    /// <param name="userName">User name or null</param>
    /// <param name="userPassword">User password or null</param>
    /// <param name="domain">Domain or null</param>
    public void SetCredentional(string userName, string userPassword, string domain)
    {
      // Nulls or empty strings for all three select default credentials at the next request.
      userName_     = userName;
      userPassword_ = userPassword;
      domain_       = domain;
    }

    /// <summary>
    /// Print string
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // The handler count comes from the event's invocation list, and is 0 when no handler is
      // registered.
      return string.Format("Transport: host_: \"{0}\", port_={1}, protocol_: \"{2}\", readWriteTimeOut_={3}, timeout_={4}, Status: {5}, transport event handler list length={6}",
        host_.ToString(), port_.ToString(), protocol_.ToString(), readWriteTimeout_.ToString(), timeout_.ToString(), Status.ToString(),
        (null == transportStatusChangedEvent_) ? "0" : transportStatusChangedEvent_.GetInvocationList().Length.ToString());
    }

    #endregion -------- utils ---------
  }
}
