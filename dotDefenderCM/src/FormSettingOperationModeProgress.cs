/*
 * Shows per-server progress while one operation mode is applied to a list of servers. The caller
 * builds the form with the mode and calls AddServer for each server before showing it. OnLoad then
 * sizes the progress bar to the server count, draws the list and starts a SetOperationModeManager
 * over that same list. Each state-change event from the manager is moved onto the UI thread when
 * needed, and it advances the progress bar, updates the status text and redraws the rows. The
 * Close/Cancel button follows whether every server has reached a final state, and the form refuses
 * user closes while it reads Cancel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmComm;
using DotDcmDal;
using DotDcmLib;

using Bravinia.Logger;

namespace dotDefenderCM
{
    public partial class
    FormSettingOperationModeProgress : Form
    {
        /// <summary>
        /// Passed unchanged to the manager, and shown as the denominator of the attempt text in the
        /// Status column.
        /// </summary>
        private static readonly int Replies = 10;
        /// <summary>
        /// Passed unchanged to the manager along with Replies.
        /// </summary>
        private static readonly int Interval = 10000;

        /// <summary>
        /// The button caption is the member name via ToString, so renaming a member changes the
        /// visible text.
        /// </summary>
        private enum ButtonState
        {
            Close = 0,
            Cancel,
        };

        /// <summary>
        /// Guards buttonState_ and the button's enabled flag; the click handler holds it while
        /// calling ProcessButtonCancelWasPressed, which locks it again, and this works because C#
        /// locks are re-entrant.
        /// </summary>
        private object forSynchButtonState_ = new object();

        private ButtonState buttonState_;

        /// <summary>
        /// Once set, the button is disabled whenever it shows Cancel, so cancelling can be
        /// confirmed only once while Close stays usable.
        /// </summary>
        private bool cancelWasPressed_;

        private readonly OperationMode operationMode_;

        /// <summary>
        /// Must be filled through AddServer before the form loads, because OnLoad takes the
        /// progress maximum from its count and hands the same list to the manager.
        /// </summary>
        private List<ServerPublish> servers_;

        private SetOperationModeManager setOperationModeManager_;

        /// <summary>
        /// Kept so Dispose can unregister the exact delegate that was added.
        /// </summary>
        private EventHandler<ServerPublishArgs> publishHandler_;

        /// <summary>
        /// The last text from a DefaultStatusText event, shown whenever an event arrives with empty
        /// status text.
        /// </summary>
        private string defaultStatusBarText = "";

        public
        FormSettingOperationModeProgress(OperationMode operationMode)
        {
            InitializeComponent();

            this.cancelWasPressed_ = false;
            this.servers_          = new List<ServerPublish>();
            this.operationMode_    = operationMode;
        }

        private void
        StartPublishing()
        {
            // The manager receives the form's own list, and RenderServers reads State and Attempt
            // from those entries.
            setOperationModeManager_ = new SetOperationModeManager(
                              operationMode_, servers_, Replies, Interval);

            publishHandler_ = 
                    new EventHandler<ServerPublishArgs>(OnPublishStateChanged);

            // Registered before Start, so events raised once jobs begin reach the form.
            setOperationModeManager_.AddServerPublishHandler(publishHandler_);

            SetButtonName(ButtonState.Cancel);

            setOperationModeManager_.Start();
        }

        private delegate void RenderServersDelegate();
        private void
        RenderServers()
        {
            // Rows are rebuilt from scratch on each call, and each item's Tag keeps its
            // ServerPublish.
            listViewProgress.Items.Clear();

            foreach (ServerPublish s in this.servers_) {
                String[] subItems = new String[3];
                subItems[0] = s.Server.Name;
                subItems[1] = s.Server.HostName;
                // Publishing and GettingDsp show the attempt against Replies, for example attempt
                // 3 formats with 3 and 10; other states without a string show the enum name.
                switch (s.State) {
                case ServerPublish.PublishState.Publishing:
                    subItems[2] = String.Format(Strings.SettingOperaiontModeAttempt,
                                                                s.Attempt, Replies);
                    break;
                case ServerPublish.PublishState.GettingDsp:
                    subItems[2] = String.Format(Strings.GettingOperationModeAttempt,
                                                                s.Attempt, Replies);
                    break;
                case ServerPublish.PublishState.FailedGettingDsp:
                    subItems[2] = Strings.FailedGetDsp;
                    break;
                default:
                    subItems[2] = String.Format("{0}", s.State.ToString());
                    break;
                }

                // The value 0 fills the main column, which the designer keeps one pixel wide with
                // transparent text, so only the three sub-items are visible.
                Infragistics.Win.UltraWinListView.UltraListViewItem item =
                    new Infragistics.Win.UltraWinListView.UltraListViewItem(0,
                                                                (object[])subItems);
                item.Tag = s;
                this.listViewProgress.Items.Add(item);
            }

            // ButtonCloseEnabled also writes the completion message to the status bar when
            // everything is final.
            SetButtonName(ButtonCloseEnabled() ? ButtonState.Close : ButtonState.Cancel);
        }

        protected override void
        OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // SetProgressBar adds one per final-state event, so with 4 servers the bar fills after
            // four such events.
            this.statusStrip.Panels["Progress"].ProgressBarInfo.Minimum = 0;
            this.statusStrip.Panels["Progress"].ProgressBarInfo.Maximum = this.servers_.Count;

            SetButtonName(ButtonState.Cancel);

            this.textBoxDspName.Text = this.operationMode_.ToString();

            RenderServers();
 
            StartPublishing();
        }

        private void
        buttonCopyToClipboard_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();
            StringBuilder sb = new StringBuilder();
            // A header line and a blank line come first; then each row is tab-separated, and the
            // format's fourth argument supplies the line break.
            sb.AppendFormat("Server Name\tServer Hostname\tStatus" + Environment.NewLine);
            sb.AppendFormat(Environment.NewLine);

            String s = "{0}\t{1}\t{2}\t{3}";

            // Reused for every row and filled with that row's sub-item texts in column order.
            string[] data = new string[3];
            foreach (Infragistics.Win.UltraWinListView.UltraListViewItem item in this.listViewProgress.Items)
            {
                int i = 0;
                foreach (Infragistics.Win.UltraWinListView.UltraListViewSubItem subItem in item.SubItems)
                {
                    data[i] = subItem.Text;
                    ++i;
                }

                sb.AppendFormat(s, data[0],
                                   data[1],
                                   data[2], System.Environment.NewLine);
            }

            Clipboard.SetText(sb.ToString());
            sb = null;
        }

        public void
        AddServer(Server server)
        {
            servers_.Add(new ServerPublish(server));
        }

        private delegate void SetProgressBarDelegate(ServerPublishArgs e);
        delegate void SetStatusTextDelegate(string text);

        /// <summary>
        /// Treats any state other than Idle, Publishing or GettingDsp as final; an empty list
        /// counts as complete.
        /// </summary>
        private bool
        AreAllJobsWereCompleted()
        {
            bool complete = true;

            foreach (ServerPublish sp in servers_) {
                if (sp.State == ServerPublish.PublishState.Publishing ||
                    sp.State == ServerPublish.PublishState.Idle ||
                    sp.State == ServerPublish.PublishState.GettingDsp) {
                    complete = false;
                    break;
                }
            }

            return complete;
        }

        private bool
        ButtonCloseEnabled()
        {
            bool close = AreAllJobsWereCompleted();
            if (close) {
                SetStatusText(Strings.CompletedSettingOperationMode);
            }

            return close;
        }

        /// <summary>
        /// Off the UI thread the updates go through Invoke; on it they run directly. Any exception
        /// is swallowed, so a failed UI update does not propagate back to the manager.
        /// </summary>
        private void
        OnPublishStateChanged(object sender,
                                   ServerPublishArgs e)
        {
            try {
			if (ServerPublish.PublishState.DefaultStatusText == e.State) {
				defaultStatusBarText = e.StatusText;
			}
			// In the direct path this text is set after RenderServers, replacing any completion
			// message it wrote; in the Invoke path the completion message is written last.
			string statusText = (e.StatusText.Length == 0) ? defaultStatusBarText : e.StatusText;
                if (listViewProgress.InvokeRequired) {
                    this.Invoke(new SetProgressBarDelegate(SetProgressBar), new object[] { e });
                    this.Invoke(new SetStatusTextDelegate(SetStatusText), new object[] {statusText});
                    this.Invoke(new RenderServersDelegate(RenderServers));
                } else {
                    SetProgressBar(e);
                    RenderServers();
                    SetStatusText(statusText);
                }
            } catch { }
        }

        private void
        SetStatusText(string text)
        {
            this.statusStrip.Text = text;
        }

        /// <summary>
        /// Disables the button only when Cancel was already confirmed and the state is still
        /// Cancel.
        /// </summary>
        private void
        SetButtonName(ButtonState buttonState)
        {
            lock (forSynchButtonState_) {
                buttonState_ = buttonState;
                this.buttonCloseCancel.Text = buttonState.ToString();
                if (this.cancelWasPressed_ && ButtonState.Cancel == buttonState_) {
                    this.buttonCloseCancel.Enabled = false;
                } else {
                    this.buttonCloseCancel.Enabled = true;
                }
            }
        }

        private void
        ProcessButtonCancelWasPressed()
        {
            bool repaint = false;
            lock (forSynchButtonState_) {
                // Runs only while the button reads Cancel; a Cancel state with every job final is
                // logged rather than acted on.
                if (ButtonState.Cancel == buttonState_) {
                    if (AreAllJobsWereCompleted()) {
                        Helper.Instance.Log.Error(
                                    "Logical error: \"Cancel\" is active and all jobs were completed");
                    } else {
                        // Completion is checked again after the dialog, since jobs may finish
                        // while it is open.
                        if (MessageBox.Show(Strings.AreUSureCancelPublishing,
                            Strings.Title,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) ==
                            DialogResult.Yes && false == AreAllJobsWereCompleted()) {
                            this.cancelWasPressed_ = true;
                            setOperationModeManager_.CancelAllJobs();
                            repaint = true;
                        }
                    }
                }
            }

            // Reapplying Cancel now that cancelWasPressed_ is set disables the button.
            if (repaint) {
                SetButtonName(ButtonState.Cancel);
            }
        }

        private void
        buttonCloseCancel_Click(object sender,
                                     EventArgs e)
        {
            // On a modal form, setting DialogResult requests a close. With Cancel the FormClosing
            // handler blocks that close, so the dialog stays open until the jobs end and the user
            // presses Close.
            lock (forSynchButtonState_) {
                switch (buttonState_) {
                case ButtonState.Close:
                    DialogResult = DialogResult.OK;
                    break;

                case ButtonState.Cancel:
                    ProcessButtonCancelWasPressed();
                    DialogResult = DialogResult.Cancel;
                    break;

                default:
                    string s = String.Format("NA button state: {0}",
                                                      this.buttonState_);
                    Helper.Instance.Log.Report(LogSeverity.Debug3,
                                               s);
                    break;
                }
            }
        }

        private void
        FormSettingOperationModeProgress_FormClosing(object sender,
                                                          FormClosingEventArgs e)
        {
            // User-initiated closes, including those from setting DialogResult, are blocked until
            // every job is done; closes for other reasons pass through.
            if ((CloseReason.UserClosing == e.CloseReason ||
                 CloseReason.None == e.CloseReason) &&
                ButtonState.Close != buttonState_) {
                e.Cancel = true;
            }
        }

        private void
        SetProgressBar(ServerPublishArgs e)
        {
            // Only final states advance the bar; Idle, Publishing and GettingDsp events leave it
            // unchanged.
            if (ServerPublish.PublishState.Cancelled == e.State ||
                ServerPublish.PublishState.Failed == e.State ||
                ServerPublish.PublishState.Succeeded == e.State || 
                ServerPublish.PublishState.FailedGettingDsp == e.State) {

                this.statusStrip.Panels["Progress"].ProgressBarInfo.Value += 1;

				Helper.Instance.Log.Debug3(
					string.Format("toolStripProgressBar.PerformStep(); toolStripProgressBar.Value={0}",
								  this.statusStrip.Panels["Progress"].ProgressBarInfo.Value));
            }
        }

        protected override void
        Dispose(bool disposing)
        {
            // Set only once StartPublishing has run; removing the handler stops the manager from
            // calling into a disposed form.
            if (this.setOperationModeManager_ != null) {
                this.setOperationModeManager_.DelServerPublishHandler(publishHandler_);
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
