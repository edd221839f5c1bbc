/*
 * Runs two settings checks in a dialog and shows their progress. OnLoad starts a worker thread
 * that first sends a test email using the SMTP and system-email pages, then tries a SQL Server
 * connection built from the SQL Server page. Each step raises a private event. Its handler moves
 * the work onto the UI thread, appends the status text to the report box and updates the matching
 * label. The completed_ flag is set by the worker just before its final event. Until then it keeps
 * Close disabled and cancels every attempt to close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Bravinia.Logger;

using DotDcmLib;

using DotDcmDal;

namespace dotDefenderCM
{
	public class FormCheckSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raised only from DoWork on the worker thread, and its single subscriber is attached in
		/// OnLoad. Raising a field-like event with no subscriber throws, so the subscription has to
		/// come before the thread starts.
		/// </summary>
		private event EventHandler<CheckSettingsArgs> checkSettingsEvent_;
		/// <summary>
		/// Kept in a field so the same delegate instance can be removed in OnClosing.
		/// </summary>
		private EventHandler<CheckSettingsArgs> checkSettingsHandler_;
		private delegate void SetCheckSettingsDelegate(CheckSettingsArgs e);
		/// <summary>
		/// False until DoWork has finished both checks. Both SetEnables and OnClosing read it.
		/// </summary>
		private bool completed_;
		private readonly FormOptionsWizardPageSqlServer pageSqlServer_;
		private readonly FormOptionsWizardPageSmtp pageSmtp_;
		private readonly FormOptionsWizardPageSystemEmail pageSystemEmail_;

		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.Misc.UltraButton buttonClose;
		private Infragistics.Win.Misc.UltraLabel label1;
		private Infragistics.Win.Misc.UltraLabel label2;
		private Infragistics.Win.Misc.UltraLabel labelSMTPStatus;
		private Infragistics.Win.Misc.UltraLabel labelSQLServerStatus;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxReport;
		private Infragistics.Win.Misc.UltraGroupBox grpBackground;

		/// <summary>
		/// Initializes a new instance of the <see cref="FormCheckSettings"/> class.
		/// </summary>
		/// <param name="pageSqlServer">The page SQL server.</param>
		/// <param name="pageSmtp">The page STMP.</param>
		/// <param name="pageSystemEmail">The page system email.</param>
		public FormCheckSettings(FormOptionsWizardPageSqlServer pageSqlServer, FormOptionsWizardPageSmtp pageSmtp, FormOptionsWizardPageSystemEmail pageSystemEmail)
		{
			InitializeComponent();
			completed_ = false;
			checkSettingsHandler_ = new EventHandler<CheckSettingsArgs>(OnCheckSettingsChange);
			pageSqlServer_ = pageSqlServer;
			pageSmtp_ = pageSmtp;
			pageSystemEmail_ = pageSystemEmail;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			labelSQLServerStatus.Text = "";
			labelSMTPStatus.Text = "";

			SetEnables();

			// Must run before thread.Start, because DoWork raises the event at once.
			checkSettingsEvent_ += checkSettingsHandler_;

			// Worker thread
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(DoWork));
			thread.Start();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Every close is cancelled while the checks run, including one triggered by the Close
			// button's DialogResult. Once completed_ is true, the close goes ahead and the handler
			// is detached.
			e.Cancel = !completed_;
			if (completed_)
			{
				checkSettingsEvent_ -= checkSettingsHandler_;
			}

			base.OnClosing (e);
		}


		/// <summary>
		/// Sets the buttons enables.
		/// </summary>
		public void SetEnables()
		{
			buttonClose.Enabled = completed_;
		}

		private void DoWork()
		{

			// Send email

			checkSettingsEvent_(this, new CheckSettingsArgs(CheckSettingsArgs.CheckSettingsState.SendingTestEmail,
				Strings.SendingTestEmail));

			bool isOk;
			string error;

			// Authentication picks the test: with it, the user name, password and SSL flag are
			// passed too; without it, only host, port and the two addresses are passed.
			if (pageSmtp_.Authentication)
			{
				ActionResult res = DotDcmLib.Utility.TestSMTPWithCredentials(
					pageSmtp_.HostName,
					pageSmtp_.Port,
					pageSystemEmail_.To,
					pageSystemEmail_.From,
					pageSmtp_.UserName,
					pageSmtp_.UserPassword,
					pageSmtp_.UseSsl);
				isOk = res.IsOk;
				error = res.Error;
			}
			else
			{
				ActionResult res = DotDcmLib.Utility.TestSMTP(
					pageSmtp_.HostName,
					pageSmtp_.Port,
					pageSystemEmail_.To,
					pageSystemEmail_.From);
				isOk = res.IsOk;
				error = res.Error;
			}

			if (isOk)
			{
				checkSettingsEvent_(this, new CheckSettingsArgs(CheckSettingsArgs.CheckSettingsState.SendingTestEmailSucceeded,
					Strings.MessageWasSentSuccessfully));
			}
			else
			{
				checkSettingsEvent_(this, new CheckSettingsArgs(CheckSettingsArgs.CheckSettingsState.SendingTestEmailFailed,
					string.Format(Strings.FailedSendMessage, error)));
			}

			// Connect to SQL Server

			checkSettingsEvent_(this, new CheckSettingsArgs(CheckSettingsArgs.CheckSettingsState.ConnectingToSqlServer,
				Strings.Connecting2SqlServer));

			// A DatabaseAuthentication value of 0 selects Windows authentication, and any other
			// value selects a SQL Server login.
			string connString = Helper.Instance.BuildConnectionString(
				pageSqlServer_.DatabaseServerName,
				pageSqlServer_.DatabaseLogin,
				pageSqlServer_.DatabasePassword,
				pageSqlServer_.DatabaseAuthentication == 0 ?
				DatabaseAuthenticationType.Windows : DatabaseAuthenticationType.SqlServer);

			isOk = false;
			error = "";

			// A null connection string skips the attempt, leaving isOk false and error empty. The
			// report then shows only the ConnectionFailed text followed by a space.
			if (connString != null)
			{
				try
				{
					// The connection targets the master database instead of the name in
					// CMDal.DATABASE_NAME.
					CMDal.TestConnection(connString.Replace(CMDal.DATABASE_NAME, "master"));
					isOk = true;
				}
				catch (DalCannotFindServerException excep)
				{
					Helper.Instance.Log.Report(LogSeverity.Error, "Checking SQL Server", excep);
					error = Strings.CantFindSqlServer;
				}
				catch (DalLoginFailException excep)
				{
					Helper.Instance.Log.Report(LogSeverity.Error, "Checking SQL Server", excep);
					error = Strings.SqlCredentialsInvalid ;
				}
				catch (Exception excep)
				{
					// Other failures are not logged. Their message follows the FailedToConnectToDb
					// text in the report.
					error = string.Format("{0}: {1}", Strings.FailedToConnectToDb, excep.Message);
				}

			}

			if (isOk)
			{
				checkSettingsEvent_(this, new CheckSettingsArgs(CheckSettingsArgs.CheckSettingsState.ConnectingToSqlServerSucceeded,
					Strings.ConnectionSucceeded));
			}
			else
			{
				checkSettingsEvent_(this, new CheckSettingsArgs(CheckSettingsArgs.CheckSettingsState.ConnectingToSqlServerFailed,
					Strings.ConnectionFailed + " " + error));
			}

			// Set before the Completed event, so the SetEnables call made while handling that
			// event sees true and enables Close.
			completed_ = true;
			checkSettingsEvent_(this, new CheckSettingsArgs(CheckSettingsArgs.CheckSettingsState.Completed,
				"Test has been completed"));
		}

		/// <summary>
		/// Runs on the worker thread. Invoke blocks the worker until SetCheckSettings finishes on
		/// the UI thread, so entries appear in the order they were raised.
		/// </summary>
		private void OnCheckSettingsChange(object sender, CheckSettingsArgs e)
		{
			// We need to check if the Invoke is required.
			if (textBoxReport.InvokeRequired)
			{
				// Yep it sure is.
				// Create a new instance of the SetCheckSettingsDelegate delegate type
				// pointing at your current method (>>SetCheckSettings<<), add the correct parameter
				// in this case it is the >>CheckSettingsArgs e<<
				SetCheckSettingsDelegate d = new SetCheckSettingsDelegate(SetCheckSettings);
				// wrap the values in and ObjectType array
				object[] theparams = { e };
				// and finaly call the Control.Invoke function
				this.Invoke(d, theparams);
				return; // return because we have called the delegate and our work is done
			}
			// Phew. Everything has been sent of to the owner thread, do the work.
			SetCheckSettings(e);
		}

		private void SetCheckSettings(CheckSettingsArgs e)
		{
			// Adds a separator only between entries. For example, "A" followed by "B" gives "A", a
			// line break, then "B", with no leading blank line.
			if (0 < textBoxReport.Text.Length) textBoxReport.Text += Environment.NewLine;
			textBoxReport.Text += e.StatusText;

			switch(e.State)
			{
				case CheckSettingsArgs.CheckSettingsState.ConnectingToSqlServer:
					labelSQLServerStatus.Text = Strings.Connecting2SqlServer;
					break;
				case CheckSettingsArgs.CheckSettingsState.ConnectingToSqlServerFailed:
					labelSQLServerStatus.Text = Strings.ConnectionFailed;
					break;
				case CheckSettingsArgs.CheckSettingsState.ConnectingToSqlServerSucceeded:
					labelSQLServerStatus.Text = Strings.ConnectionSucceeded;
					break;
				case CheckSettingsArgs.CheckSettingsState.SendingTestEmail:
					labelSMTPStatus.Text = Strings.SendingTestEmail;
					break;
				case CheckSettingsArgs.CheckSettingsState.SendingTestEmailFailed:
					labelSMTPStatus.Text = Strings.FailedToSendTestEmail;
					break;
				case CheckSettingsArgs.CheckSettingsState.SendingTestEmailSucceeded:
					labelSMTPStatus.Text = Strings.SucceededToSendTestEmail;
					break;
				case CheckSettingsArgs.CheckSettingsState.Completed:
					break;
			}


			// Repaints at once rather than waiting for the next paint message.
			this.Update();

			SetEnables();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// ControlBox is false, so the Close button is the dialog's visible way out.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonClose = new Infragistics.Win.Misc.UltraButton();
			this.label1 = new Infragistics.Win.Misc.UltraLabel();
			this.label2 = new Infragistics.Win.Misc.UltraLabel();
			this.labelSMTPStatus = new Infragistics.Win.Misc.UltraLabel();
			this.labelSQLServerStatus = new Infragistics.Win.Misc.UltraLabel();
			this.textBoxReport = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(459, 348);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.Text = "Close";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "SMTP";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "SQL Server";
			// 
			// labelSMTPStatus
			// 
			this.labelSMTPStatus.AutoSize = true;
			this.labelSMTPStatus.Location = new System.Drawing.Point(97, 9);
			this.labelSMTPStatus.Name = "labelSMTPStatus";
			this.labelSMTPStatus.Size = new System.Drawing.Size(61, 13);
			this.labelSMTPStatus.TabIndex = 3;
			this.labelSMTPStatus.Text = "Checking...";
			// 
			// labelSQLServerStatus
			// 
			this.labelSQLServerStatus.AutoSize = true;
			this.labelSQLServerStatus.Location = new System.Drawing.Point(97, 39);
			this.labelSQLServerStatus.Name = "labelSQLServerStatus";
			this.labelSQLServerStatus.Size = new System.Drawing.Size(61, 13);
			this.labelSQLServerStatus.TabIndex = 4;
			this.labelSQLServerStatus.Text = "Checking...";
			// 
			// textBoxReport
			// 
			this.textBoxReport.BackColor = System.Drawing.SystemColors.ControlLight;
			this.textBoxReport.Location = new System.Drawing.Point(12, 77);
			this.textBoxReport.Multiline = true;
			this.textBoxReport.Name = "textBoxReport";
			this.textBoxReport.ReadOnly = true;
			this.textBoxReport.Size = new System.Drawing.Size(522, 221);
			this.textBoxReport.TabIndex = 5;
			this.textBoxReport.TabStop = false;
			// 
			// grpBackground
			// 
			this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpBackground.Location = new System.Drawing.Point(0, 0);
			this.grpBackground.Name = "grpBackground";
			this.grpBackground.Size = new System.Drawing.Size(546, 383);
			this.grpBackground.TabIndex = 6;
			this.grpBackground.Controls.Add(this.textBoxReport);
			this.grpBackground.Controls.Add(this.labelSQLServerStatus);
			this.grpBackground.Controls.Add(this.labelSMTPStatus);
			this.grpBackground.Controls.Add(this.label2);
			this.grpBackground.Controls.Add(this.label1);
			this.grpBackground.Controls.Add(this.buttonClose);
			// 
			// FormCheckSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(546, 383);
			this.ControlBox = false;
			this.Controls.Add(this.grpBackground);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormCheckSettings";
			this.Text = "Check Settings";
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
