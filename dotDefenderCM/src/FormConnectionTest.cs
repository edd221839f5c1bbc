/*
 * Tests the connection to the remote server described by a Server object. OnLoad shows a busy
 * cursor and starts a worker thread. That thread builds a Communicator from the host, port and SSL
 * flag, sets the credentials and calls TestConnection. The result is turned into status events.
 * Their handler moves them onto the UI thread, appends the text to a read-only box and restores
 * the cursor on a Completed state. A web exception becomes its message plus hints chosen from its
 * status. A non-OK status without an exception becomes a general error. Nothing blocks closing, so
 * the handler has to cope with a form that is already gone.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Net;

using DotDcmComm;

using DotDcmBusinessObjects;

namespace dotDefenderCM
{
	public class FormConnectionTest : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raised only from the worker thread, and subscribed in OnLoad before that thread starts.
		/// This file never removes the subscription, so events can still arrive after the dialog
		/// closes.
		/// </summary>
		private event EventHandler<ConnectionTestArgs> connectionTestEvent_;
		EventHandler<ConnectionTestArgs> connectionTestHandler_;
		private readonly Server server_;
		/// <summary>
		/// The cursor that was in effect before the test began. SetConnectionTestStatus restores it
		/// when a Completed state arrives.
		/// </summary>
		private System.Windows.Forms.Cursor currentCursor_;
		private delegate void SetConnectionTestDelegate(ConnectionTestArgs e);

		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.Misc.UltraLabel label1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor statusTextBox;
		private Infragistics.Win.Misc.UltraButton closeButton;
		private Infragistics.Win.Misc.UltraGroupBox grpBackground;

		public FormConnectionTest(Server server)
		{
			InitializeComponent();
			server_ = server;
			connectionTestHandler_ = new EventHandler<ConnectionTestArgs>(OnConnectionTestChange);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Subscribe to event
			connectionTestEvent_ += connectionTestHandler_;
			currentCursor_ = this.Cursor;
			this.Cursor = Cursors.AppStarting;
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(DoWork));
			thread.Start();
		}

		private void OnConnectionTestChange(object sender, ConnectionTestArgs e)
		{
			// Nothing to show once the dialog has been closed.
			if (this.IsDisposed || !this.IsHandleCreated) return;
			// Check if the Invoke is required.
			if (statusTextBox.InvokeRequired)
			{
				// Yep it sure is.
				// Create a new instance of the SetConnectionTestDelegate delegate type
				// pointing at your current method (>>SetConnectionTestStatus<<), add the correct parameter
				// in this case it is the >>ConnectionTestArgs e<<
				SetConnectionTestDelegate d = new SetConnectionTestDelegate(SetConnectionTestStatus);
				// wrap the values in and ObjectType array
				object[] theparams = { e };
				// and finaly call the Control.Invoke function
				try
				{
					// Invoke is synchronous, so the worker waits here. The two catches cover the
					// form being disposed or losing its handle between the check above and this
					// call.
					this.Invoke(d, theparams);
				}
				catch (ObjectDisposedException)
				{
					// The dialog was closed while the test was running.
				}
				catch (InvalidOperationException)
				{
					// The window handle was destroyed while the test was running.
				}
				return; // return because we have called the delegate and our work is done
			}
			// Phew. Everything has been sent of to the owner thread, do the work.
			SetConnectionTestStatus(e);
		}

		private void SetConnectionTestStatus(ConnectionTestArgs e)
		{
			if (0 < statusTextBox.Text.Length) statusTextBox.Text += Environment.NewLine;
			statusTextBox.Text += e.StatusText;
			// Every state other than Completed keeps the busy cursor.
			if (ConnectionTestArgs.ConnectionTestState.Completed == e.State)
			{
				this.Cursor = currentCursor_;
			}
			else
			{
				this.Cursor = Cursors.AppStarting;
			}
			this.Update();
		}

		/// <summary>
		/// Hint lines that ProcessWebException appends after the exception message. MsgGeneralError
		/// is the whole text shown for a non-OK status.
		/// </summary>
		private const string MsgCheckHost = "Please make sure the hostname is valid.";
		private const string MsgCheckIfDDInstalled = "Please make sure the dotDefender is installed on the remote server.";
		private const string MsgCheckIfDDRegistered = "Please make sure the dotDefender is registered and dotDefender is enabled on the remote server.";
		private const string MsgCheckUsername= "Please make sure the username and password you have entered are correct.";
		private const string MsgCheckIfIisStopped = "Please make sure the IIS is not stopped on the remote server.";
		private const string MsgGeneralError = "The connection to remote server has failed.\r\n   Please check remote server (hostname, IIS is started, dotDefender is registered)";
		
		private void DoWork()
		{
			// Notify start
			Communicator communicator = new Communicator(server_.HostName, server_.Port,
                server_.UseSSL ? Transport.TransportProtocol.Https : Transport.TransportProtocol.Http);
			communicator.SetCredentional(server_.DotDefenderUserName, server_.DotDefenderPassword, server_.DotDefenderDomain);
            // The result carries either a WebException or an HTTP status code. The exception is
            // checked first.
            Transport.ConnectionResult connectionResult = communicator.TestConnection();
			Helper.Instance.Log.Debug3(string.Format("Connection result: {0}", connectionResult));
			// The RetrievingStatus event has empty text. On an empty report it appends nothing and
			// no separator, so the success message becomes the first line.
			if (null == connectionResult.WebException)
			{
				// Notify
				connectionTestEvent_(this, new ConnectionTestArgs(ConnectionTestArgs.ConnectionTestState.RetrievingStatus, string.Empty));
				// Only 200 OK counts as success. Any other code, such as 500, goes to
				// ProcessInsuccessResponse.
				if (HttpStatusCode.OK == connectionResult.HttpStatusCode)
				{
					// Notify
					connectionTestEvent_(this, new ConnectionTestArgs(ConnectionTestArgs.ConnectionTestState.Completed,
						"Connection to the remote server suceeded"));
				}
				else
				{
					ProcessInsuccessResponse(connectionResult.HttpStatusCode);
				}
			}
            else if (null != connectionResult.WebException)
			{
                ProcessWebException(connectionResult);
			}
			// Notify
            connectionTestEvent_(this, new ConnectionTestArgs(ConnectionTestArgs.ConnectionTestState.Completed, ""));
		}
        
        private void ProcessWebException(Transport.ConnectionResult connectionResult)
        {
            // The report starts with the exception message. Each hint case begins with an empty
            // AppendLine, so the hints start on their own line.
            StringBuilder resultText = new StringBuilder(connectionResult.WebException.Message);
            switch (connectionResult.WebException.Status)
            {
                // The HTTP code is matched as text such as "(401)" inside the message. Tests run
                // in the order 501, 408, 404 or 405, then 401, and the first match wins. For
                // example, a message containing "(500)" gets no hint.
                case WebExceptionStatus.ProtocolError:
                    // Protocol error, might be a response from the remote dotDefender
                    if (0 <= connectionResult.WebException.Message.IndexOf("(501)"))
                    {
                        resultText.AppendLine();
                        resultText.AppendLine(MsgCheckHost);
                        resultText.AppendLine(MsgCheckIfDDInstalled);
                    }
                    else if (0 <= connectionResult.WebException.Message.IndexOf("(408)"))
                    {
                        resultText.AppendLine();
                        resultText.AppendLine(MsgCheckHost);
                    }
                    else if (0 <= connectionResult.WebException.Message.IndexOf("(404)")
                        || 0 <= connectionResult.WebException.Message.IndexOf("(405)"))
                    {
                        resultText.AppendLine();
                        resultText.AppendLine(MsgCheckIfDDRegistered);
                    }
                    else if (0 <= connectionResult.WebException.Message.IndexOf("(401)"))
                    {
                        resultText.AppendLine();
                        resultText.AppendLine(MsgCheckUsername);
                    }
                    break;
                case WebExceptionStatus.NameResolutionFailure:
                    resultText.AppendLine();
                    resultText.AppendLine(MsgCheckHost);
                    break;
                case WebExceptionStatus.ConnectFailure:
                    resultText.AppendLine();
                    resultText.AppendLine(MsgCheckHost);
                    resultText.AppendLine(MsgCheckIfIisStopped);
                    break;
                // Any other status, such as Timeout, reports only the exception message.
                default:
                    break;
            }
            // The trace adds connectionResult.ToString() and goes only to the debug log. The user
            // sees resultText.
            string trace = string.Format("Failed: connectionResult.WebException:  {0}{1}{2}",
                connectionResult.WebException.Message, Environment.NewLine, connectionResult.ToString());
            Helper.Instance.Log.Debug3(resultText.ToString());
            Helper.Instance.Log.Debug3(trace);
            // Notify
            connectionTestEvent_(this, new ConnectionTestArgs(ConnectionTestArgs.ConnectionTestState.RetrievingStatusFailed,
                    resultText.ToString()));
        }
        
        /// <summary>
        /// Reached only when there was no exception and the status was not OK. The status code is
        /// logged, but the user sees only MsgGeneralError.
        /// </summary>
        private void ProcessInsuccessResponse(HttpStatusCode statusCode)
        {
            StringBuilder resultText = new StringBuilder(MsgGeneralError);
            string trace = string.Format("Failed: status code:  {0}", statusCode);
            Helper.Instance.Log.Debug3(resultText.ToString());
            Helper.Instance.Log.Debug3(trace);
            // Notify
            connectionTestEvent_(this, new ConnectionTestArgs(ConnectionTestArgs.ConnectionTestState.RetrievingStatusFailed,
                    resultText.ToString()));
        }
            

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
	
		/// <summary>
		/// The label, text box and button are added to the form before grpBackground, so the docked
		/// group box sits behind them in z-order. The Close button's Cancel DialogResult closes a
		/// modal dialog even while the test is still running.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.statusTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.closeButton = new Infragistics.Win.Misc.UltraButton();
			this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.statusTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Appearance = appearance1;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "Testing connection ...";
			// 
			// statusTextBox
			// 
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            this.statusTextBox.Appearance = appearance2;
			this.statusTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.statusTextBox.Location = new System.Drawing.Point(12, 25);
			this.statusTextBox.Multiline = true;
			this.statusTextBox.Name = "statusTextBox";
			this.statusTextBox.ReadOnly = true;
			this.statusTextBox.Scrollbars = System.Windows.Forms.ScrollBars.Both;
			this.statusTextBox.Size = new System.Drawing.Size(567, 304);
			this.statusTextBox.TabIndex = 1;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(504, 345);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 2;
			this.closeButton.Text = "Close";
			// 
			// grpBackground
			// 
			this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpBackground.Location = new System.Drawing.Point(0, 0);
			this.grpBackground.Name = "grpBackground";
			this.grpBackground.Size = new System.Drawing.Size(591, 380);
			this.grpBackground.TabIndex = 3;
			// 
			// FormConnectionTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(591, 380);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.statusTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grpBackground);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormConnectionTest";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Test Connection";
			((System.ComponentModel.ISupportInitialize)(this.statusTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
