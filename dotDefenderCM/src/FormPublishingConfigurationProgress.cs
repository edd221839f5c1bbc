/*
 * Shows progress while a security profile from a source server is published to a list of target
 * servers, and lets the user cancel the run or close the form once every job has ended. Callers
 * add targets with AddServer before the form loads. OnLoad sizes the status-bar progress panel to
 * that count, draws the rows and starts a PublishDspManager, whose state-change events arrive in
 * OnPublishStateChanged. Each event advances the bar when a job finishes, updates the status text
 * and redraws every row. A lock object guards the Close/Cancel button state, which both the event
 * path and the click handler use, and Dispose detaches the event handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using Bravinia.Logger;
using DotDcmBusinessObjects;

namespace dotDefenderCM
{
    public partial class FormPublishingConfigurationProgress : Form
    {
        /// <summary>
        /// Attempt limit passed to the manager, and shown as the second number in each row's
        /// "Publishing" status text.
        /// </summary>
        static private readonly int Replies = 10;
        static private readonly int Interval = 15000;

        /// <summary>
        /// State of the single Close/Cancel button; its ToString() becomes the button text, so
        /// these member names are what the user sees.
        /// </summary>
        private enum ButtonState
        {
            Close,
            Cancel
        }
        /// <summary>
        /// Read by the click and FormClosing handlers, and written only inside SetButtonName under
        /// forSynchButtonState_.
        /// </summary>
        private ButtonState buttonState_;
        /// <summary>
        /// Set once the user confirms a cancel and never reset; after that the button is disabled
        /// whenever it reads Cancel.
        /// </summary>
        private bool cancelWasPressed_;
        private readonly Server serverSrc_;
        /// <summary>
        /// Filled by AddServer before OnLoad, because OnLoad takes the progress maximum from its
        /// count.
        /// </summary>
        private List<ServerPublish> servers_;
        private PublishDspManager publishManager_;
        /// <summary>
        /// Kept so that Dispose can remove the same delegate instance that was added.
        /// </summary>
        private EventHandler<ServerPublishArgs> publishHandler_;
        private object forSynchButtonState_;
        /// <summary>
        /// Last text delivered with a DefaultStatusText event; it is used when a later event
        /// carries empty status text.
        /// </summary>
        private string defaultStatusBarText_;

        public FormPublishingConfigurationProgress(Server serverSrc)
        {
            InitializeComponent();
            cancelWasPressed_ = false;
            forSynchButtonState_ = new object();
            servers_ = new List<ServerPublish>();
            serverSrc_ = serverSrc;
            defaultStatusBarText_ = string.Empty;
        }

        private void StartPublishing()
        {
            // The handler is attached and the button set to Cancel before Start, so it is in place
            // for the first state change.
            publishManager_ = new PublishDspManager(serverSrc_, servers_, Replies, Interval);
            publishHandler_ = OnPublishStateChanged;
            publishManager_.AddServerPublishHandler(publishHandler_);
            SetButtonName(ButtonState.Cancel);
            publishManager_.Start();
        }

        private void RenderServers()
        {
            // Rebuilds every row from servers_ on each call rather than updating rows in place.
            listViewProgress.Items.Clear();
            foreach (ServerPublish server in servers_)
            {
                Infragistics.Win.UltraWinListView.UltraListViewItem item;

                // While Publishing the status shows attempt and limit, e.g. attempt 3 formats with
                // 3 and 10; any other state shows its enum name.
                string[] subItemValues = new String[] {
                    server.Server.Name,
                    server.Server.HostName,
                    ServerPublish.PublishState.Publishing == server.State ?
                    string.Format(Strings.PublishingAttempt, server.Attempt, Replies) :
                    string.Format("{0}", server.State)
                };

                item = new Infragistics.Win.UltraWinListView.UltraListViewItem(server.Server.Id, subItemValues);
                item.Tag = server;
                listViewProgress.Items.Add(item);
            }

            // The button is derived again on every redraw: Close once no server is Init or
            // Publishing, otherwise Cancel. ButtonCloseEnabled also sets the completed status
            // text.
            SetButtonName(ButtonCloseEnabled() ? ButtonState.Close : ButtonState.Cancel);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.statusStrip.Panels["ProgressBar"].ProgressBarInfo.Minimum = 0;
            // One step per finished server fills the bar, so the maximum equals the number of
            // targets.
            this.statusStrip.Panels["ProgressBar"].ProgressBarInfo.Maximum = servers_.Count;
            SetButtonName(ButtonState.Cancel);
            this.textBoxDspName.Text = serverSrc_.DspName;
            RenderServers();
            // RenderServers runs first so the rows exist before any event arrives; StartPublishing
            // then sets the button back to Cancel even if that render chose Close.
            StartPublishing();
        }

        private void buttonCopyToClipboard_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();
            StringBuilder sb = new StringBuilder();
            // A header row and a blank line come first. Each item then adds name, hostname and
            // status separated by tabs, with the fourth placeholder supplying the line break.
            sb.AppendFormat("Server Name" + "\t" + "Server Hostname" + "\t" + "Status" + Environment.NewLine + Environment.NewLine);
            string template = "{0}" + "\t" + "{1}" + "\t" + "{2}" + "\t" + "{3}";
            string[] values = new string[3];
            foreach (Infragistics.Win.UltraWinListView.UltraListViewItem item in listViewProgress.Items)
            {
                for (int i = 0; i < item.SubItems.Count; ++i)
                {
                    Infragistics.Win.UltraWinListView.UltraListViewSubItem subItem = item.SubItems[i];
                    values[i] = subItem.Text;
                }
                sb.AppendFormat(template, values[0], values[1], values[2], Environment.NewLine);
            }
            Clipboard.SetText(sb.ToString());
            sb = null;
        }

        public void AddServer(Server server)
        {
            // Each target is wrapped in a ServerPublish that carries its state and attempt count;
            // duplicates are not checked.
            servers_.Add(new ServerPublish(server));
        }

        /// <summary>
        /// Returns true when no server is Init or Publishing, which includes an empty list; the
        /// loop stops at the first unfinished server.
        /// </summary>
        private bool AreAllJobsWereCompleted()
        {
            bool result = true;
            foreach (ServerPublish server in servers_)
            {
                if (ServerPublish.PublishState.Publishing == server.State ||
                    ServerPublish.PublishState.Init == server.State)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        private bool ButtonCloseEnabled()
        {
            bool result = AreAllJobsWereCompleted();
            if (result)
            {
                SetStatusText(Strings.CompletedPublishing);
            }
            return result;
        }

        private void OnPublishStateChanged(object sender, ServerPublishArgs e)
        {
            if (ServerPublish.PublishState.DefaultStatusText == e.State)
            {
                defaultStatusBarText_ = e.StatusText;
            }
            // Empty event text falls back to the last default, e.g. "" after a default of "X"
            // gives "X".
            string statusText = (0 < e.StatusText.Length) ? e.StatusText : defaultStatusBarText_;

            // Off the UI thread the three updates run one after another through synchronous Invoke
            // calls; on the UI thread they run directly.
            if (this.listViewProgress.InvokeRequired)
            {
                SetProgressBarDelegate d = new SetProgressBarDelegate(SetProgressBar);
                this.Invoke(d, new object[] { e });

                SetStatusTextDelegate s = new SetStatusTextDelegate(SetStatusText);
                this.Invoke(s, new object[] { statusText });

                RenderServersDelegate dr = new RenderServersDelegate(RenderServers);
                this.Invoke(dr, new object[] { });
            }
            else
            {
                SetProgressBar(e);
                RenderServers();
                SetStatusText(e.StatusText);
            }
        }
        private void SetStatusText(string text)
        {
            this.statusStrip.Text = text;
        }

        private void SetButtonName(ButtonState buttonState)
        {
            // Monitor locks are re-entrant, so calls from the click handler and
            // ProcessButtonCancelWasPressed, which already hold this lock, do not deadlock.
            lock (forSynchButtonState_)
            {
                buttonState_ = buttonState;
                this.buttonCloseCancel.Text = buttonState.ToString();
                // This stops a second cancel request after one has been confirmed; once all jobs
                // end the button reads Close and is enabled again.
                if (cancelWasPressed_ && ButtonState.Cancel == buttonState_)
                {
                    this.buttonCloseCancel.Enabled = false;
                }
                else
                {
                    this.buttonCloseCancel.Enabled = true;
                }
            }
        }

        private void ProcessButtonCancelWasPressed()
        {
            bool processed = false;
            lock (forSynchButtonState_)
            {
                // The user is asked only while the button reads Cancel and some job is unfinished;
                // answering No changes nothing.
                if ((ButtonState.Cancel == buttonState_) &&
                    (false == AreAllJobsWereCompleted()))
                {
                    DialogResult res = MessageBox.Show(Strings.AreUSureCancelPublishing,
                                                      Strings.Title,
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Question);
                    if (DialogResult.Yes == res)
                    {
                        cancelWasPressed_ = true;
                        publishManager_.CancelAllJobs();
                        processed = true;
                    }
                }
            }
            if (processed)
            {
                // Reapplies the button state now that cancelWasPressed_ is set, which disables the
                // Cancel button.
                SetButtonName(ButtonState.Cancel);
            }
        }

        private void buttonCloseCancel_Click(object sender, EventArgs e)
        {
            lock (forSynchButtonState_)
            {
                switch (buttonState_)
                {
                    case ButtonState.Close:
                        // Setting DialogResult closes a modal form, and FormClosing lets the close
                        // through because the button reads Close.
                        this.DialogResult = DialogResult.OK;
                        break;

                    case ButtonState.Cancel:
                        ProcessButtonCancelWasPressed();
                        // DialogResult is set to Cancel only once the user confirms the cancel.
                        // The FormClosing handler still keeps a modal dialog open while the button
                        // reads Cancel.
                        if (cancelWasPressed_)
                        {
                            this.DialogResult = DialogResult.Cancel;
                        }
                        break;
 
                    default:
                        // Any other value is only logged at Info level, and the form stays open.
                        var str = string.Format("NA button state: {0}", buttonState_);
                        Helper.Instance.Log.Report(LogSeverity.Info, str);
                        break;
                }
            }
        }

        private void FormPublishingConfigurationProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes are blocked while the button is not Close; closes for
            // other reasons go ahead.
            if (CloseReason.UserClosing == e.CloseReason && ButtonState.Close != buttonState_)
            {
                e.Cancel = true;
            }
        }

        private void SetProgressBar(ServerPublishArgs e)
        {
            if (ServerPublish.PublishState.Cancelled == e.State ||
                ServerPublish.PublishState.Failed == e.State ||
                ServerPublish.PublishState.Succeeded == e.State)
            {
                // Each Cancelled, Failed or Succeeded event adds one step, so with four servers
                // the bar is full after the fourth such event.
                this.statusStrip.Panels["ProgressBar"].ProgressBarInfo.Value += 1;
                Helper.Instance.Log.Debug3(string.Format("toolStripProgressBar.PerformStep(); toolStripProgressBar.Value={0}",
                    toolStripProgressBar.Value));
            }
            else if (ServerPublish.PublishState.FailedGettingDsp == e.State)
            {
                // FailedGettingDsp does not advance the bar; instead it shows a modal error owned
                // by this form.
                MessageBox.Show(this,
                                Strings.FailedGetDspFromSrc,
                                Strings.Title,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Signatures that OnPublishStateChanged uses to marshal its updates through Invoke.
        /// </summary>
        private delegate void RenderServersDelegate();
        private delegate void SetProgressBarDelegate(ServerPublishArgs e);
        private delegate void SetStatusTextDelegate(string text);
        protected override void Dispose(bool disposing)
        {
            // publishManager_ is null if the form was never loaded; otherwise the handler is
            // removed before the components are disposed.
            if (this.publishManager_ != null)
            {
                this.publishManager_.DelServerPublishHandler(this.publishHandler_);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
