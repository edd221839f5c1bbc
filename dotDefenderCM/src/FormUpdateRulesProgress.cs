using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using DotDcmBusinessObjects;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinProgressBar;

namespace dotDefenderCM
{
	public partial class FormUpdateRulesProgress : Form
	{
		enum ButtonState
		{
			Close,
			Cancel
		}

		ButtonState buttonState_;
		private bool cancelWasPressed_;

		List<ServerUpdate> servers_;
		UpdateManager updateManager_;
		EventHandler<ServerUpdateArgs>  updateHandler_;

		private static readonly int Replies = 10;
		private static readonly int Interval = 15000;
		private string defaultStatusBarText = "";

		public FormUpdateRulesProgress(List<Server> servers)
		{
			InitializeComponent();
			cancelWasPressed_ = false;

            servers_ = new List<ServerUpdate>(servers.Count);

            foreach (Server server in servers)
            {
                AddServer(server);
            }
		}

		private void StartUpdate()
		{
			// Each server is tried up to Replies times, 10, with Interval between attempts. This
			// assumes UpdateManager takes the interval in milliseconds, which makes 15000 fifteen
			// seconds.
			updateManager_ = new UpdateManager(servers_, Replies, Interval);
			updateHandler_ = new EventHandler<ServerUpdateArgs>(OnUpdateStateChanged);
			updateManager_.AddServerUpdateHandler(updateHandler_);

			SetButtonName(ButtonState.Cancel);
			updateManager_.Start();
		}

		/// <summary>
		/// Render the server list
		/// </summary>
		private void RenderServers()
		{
            listViewProgress.Items.Clear();
			UltraListViewItem listViewItem;

            string[] values = new string[3];
            foreach (ServerUpdate server in servers_)
            {
                values[0] = server.Server.Name;
                values[1] = server.Server.HostName;
				// A server in the Updating state shows its attempt count against Replies. For
				// example, attempt 3 is shown as 3 of 10. Every other state shows its enum name.
				values[2] = ServerUpdate.UpdateState.Updating == server.State ?
					string.Format(Strings.UpdateAttempt, server.Attempt, Replies) :
					string.Format("{0}", server.State.ToString());

				listViewItem = new UltraListViewItem(server.Server.Id, values);
                listViewItem.Tag = server;
                listViewProgress.Items.Add(listViewItem);
            }

            // ButtonCloseEnabled also sets the completed status text once no server is Idle or
            // Updating; the dialog stays open with its summary until Close is pressed.
            SetButtonName(ButtonCloseEnabled() ? ButtonState.Close : ButtonState.Cancel);
		}


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ultraProgressBar1.Minimum = 0;
            ultraProgressBar1.Maximum = servers_.Count;
            ultraProgressBar1.Step = 1;
			// The button shows Cancel before the first render, so the form cannot be closed while
			// the list is built and the jobs start.
			SetButtonName(ButtonState.Cancel);
			RenderServers();
			StartUpdate();
        }

        #region OnClickHandlers
        private void buttonCopyToClipboard_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();

            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.AppendFormat("Server Name\tServer Hostname\tStatus" + Environment.NewLine);
            stringBuilder.AppendFormat(Environment.NewLine);

            string row = "{0}\t{1}\t{2}\t{3}";
            string[] values = new string[3];

            foreach (UltraListViewItem item in listViewProgress.Items)
            {
                // The values array holds three entries, so each item may have at most three
                // sub-items. Each row ends with a newline passed in as the fourth format argument.
                for (int i = 0; i < item.SubItems.Count; i++)
                {
                    UltraListViewSubItem subItem = item.SubItems[i];
					values[i] = subItem.Text;
                }
                stringBuilder.AppendFormat(row, values[0], values[1], values[2], Environment.NewLine);
            }
            Clipboard.SetText(stringBuilder.ToString());
            stringBuilder = null;
        }
        #endregion

        public void AddServer(Server server)
        {
			servers_.Add(new ServerUpdate(server));
        }

		/// <summary>
		/// A job counts as unfinished while it is Idle or Updating. An empty server list counts as
		/// completed.
		/// </summary>
		bool AreAllJobsWereCompleted()
		{
			bool completed = true;
			foreach (ServerUpdate server in servers_)
			{
				if (ServerUpdate.UpdateState.Updating == server.State ||
					ServerUpdate.UpdateState.Idle == server.State)
				{
					completed = false;
					break;
				}
			}
			return completed;
		}

		bool ButtonCloseEnabled()
		{
			bool completed = AreAllJobsWereCompleted();
			if (completed)
			{
				// Set the default text - we want to show the sum up of the update in the end.
				SetStatusText(Strings.CompletedUpdating);
			}
			return completed;
		}

		private delegate void SetProgressBarDelegate(ServerUpdateArgs e);
		private delegate void SetStatusTextDelegate(string text);
		private delegate void RenderServersDelegate();

		private void OnUpdateStateChanged(object sender, ServerUpdateArgs e)
		{
			if (ServerUpdate.UpdateState.DefaultStatusText == e.State)
				defaultStatusBarText = e.StatusText;

			// An empty StatusText falls back to the last text sent with the DefaultStatusText
			// state. Only the cross-thread branch uses this fallback; the direct branch passes
			// e.StatusText unchanged.
			string text = 0 == e.StatusText.Length ? defaultStatusBarText : e.StatusText;

			// Updates from the update manager may arrive off the UI thread. In that case each UI
			// step is marshalled with a blocking Invoke, in the order progress bar, then status
			// text, then list; exceptions here are swallowed so a job reporting after the dialog
			// has closed never ends the console.
			if (listViewProgress.InvokeRequired)
			{
				try
				{
					SetProgressBarDelegate d = new SetProgressBarDelegate(SetProgressBar);
					Invoke(d, new object[] { e });
					SetStatusTextDelegate t = new SetStatusTextDelegate(SetStatusText);
					Invoke(t, new object[] { text });
					RenderServersDelegate r = new RenderServersDelegate(RenderServers);
					Invoke(r);
				}
				catch { }
			} else
			{
				SetProgressBar(e);

				RenderServers();

				SetStatusText(e.StatusText);
			}
		}

		void SetStatusText(string text)
		{
			statusStrip.Text = text;
		}

		/// <summary>
		/// Set the button name (cancel or close).
		/// cancel: Pressed and not all jobs are completed.
		/// close: Pressed or all jobs are completed.
		/// </summary>
		/// <param name="buttonState">Button state</param>
		private void SetButtonName(ButtonState buttonState)
		{
			buttonState_ = buttonState;
			buttonCloseCancel.Text = buttonState.ToString();

			// After a confirmed cancel the button stays Cancel but disabled, so the operator
			// cannot cancel twice. It is enabled again once RenderServers finds every job finished
			// and switches it to Close.
			if(cancelWasPressed_ && ButtonState.Cancel == buttonState_)
				buttonCloseCancel.Enabled = false;
			else
				this.buttonCloseCancel.Enabled = true;
		}

		private void ProcessButtonCancelWasPressed()
		{
			if (ButtonState.Cancel == buttonState_)
			{
				// Jobs can finish between the last redraw and this click. In that case no
				// confirmation is shown, and the next redraw turns the button into Close.
				if (AreAllJobsWereCompleted())
				{
					return;
				}



				if (DialogResult.Yes == MessageBox.Show(Strings.AreUSureCancelUpdate,
					Strings.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					cancelWasPressed_ = true;
					// Stop the update.
					updateManager_.CancelAllJobs();

					SetButtonName(ButtonState.Cancel);
				}
			}
		}
        #region OnButtonClicked Handlers
        private void buttonCloseCancel_Click(object sender, EventArgs e)
        {
            switch (buttonState_)
            {
                case ButtonState.Close:
                    this.DialogResult = DialogResult.OK;
                    break;

                case ButtonState.Cancel:
                    ProcessButtonCancelWasPressed();
                    break;	

                default:
                 string errorMsg = String.Format("NA button state: {0}", buttonState_);
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, errorMsg);
                    break;
            }
        }
        #endregion

		#region OnFormClosing Handlers
		private void FormUpdateRulesProgress_FormClosing(object sender, FormClosingEventArgs e)
		{
			// While the button still reads Cancel, a user close through the window is refused.
			// Only the Close state lets the dialog close, and the control box is already hidden.
			if (CloseReason.UserClosing == e.CloseReason &&
				ButtonState.Close != buttonState_)
				e.Cancel = true;
		}
		#endregion

		/// <summary>
		/// Step the progress bar after a job was completed.
		/// </summary>
		/// <param name="e">The update state; the bar steps when a job succeeded, failed or was cancelled</param>
		private void SetProgressBar(ServerUpdateArgs e)
		{
			// Only terminal states advance the bar, one step per server against a Maximum of
			// servers_.Count. For example, 4 servers give 4 steps, and Updating or Idle reports
			// never move it.
			if (ServerUpdate.UpdateState.Cancelled == e.State ||
				ServerUpdate.UpdateState.Failed == e.State ||
				ServerUpdate.UpdateState.Succeeded == e.State)
			{
				ultraProgressBar1.PerformStep();
				Helper.Instance.Log.Debug3(string.Format("ultraProgressBar1.PerformStep(); ultraProgressBar1.Value={0}", ultraProgressBar1.Value));

			}
		}
	}
}
