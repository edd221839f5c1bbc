/*
 * Runs rule updates for single servers. ServerUpdate holds a server with the state and attempt its
 * job last reported, and ServerUpdateArgs carries each change to listeners. ServerUpdateJob calls
 * UpdateRules on its own thread until the server answers HTTP 200, the attempts run out or a
 * cancel is seen. The shared ServerUpdate.State is both the job's progress and its cancel signal:
 * Cancel writes Cancelled into it from the caller's thread, and the worker polls it before each
 * attempt and each wait slice.
 */
using System;
using System.Net;
using System.Threading;
using DotDcmBusinessObjects;
using DotDcmComm;

namespace dotDefenderCM
{
    /// <summary>A server whose rules are being updated, with the state and attempt its job last reported.</summary>
    public class ServerUpdate
    {
        public enum UpdateState { Idle, GettingDsp, Updating, Succeeded, Failed, Cancelled, DefaultStatusText }

        private readonly Server server_;

        public ServerUpdate(Server server)
        {
            server_ = server;
            // A new item starts Idle until its job reports a change.
            State = UpdateState.Idle;
        }

        public Server Server
        {
            get { return server_; }
        }

        public UpdateState State { get; set; }

        public int Attempt { get; set; }
    }

    /// <summary>A state change of a ServerUpdate job; StatusText is empty when none.</summary>
    public class ServerUpdateArgs : EventArgs
    {
        public enum ActionType { GetDSP, UpdateRules }

        private readonly ServerUpdate.UpdateState state_;
        private readonly ActionType action_;
        private readonly string statusText_;

        public ServerUpdateArgs(ServerUpdate.UpdateState state, ActionType action, string statusText)
        {
            state_ = state;
            action_ = action;
            // A null text is stored as empty, so StatusText never returns null.
            statusText_ = statusText ?? "";
        }

        public ServerUpdate.UpdateState State
        {
            get { return state_; }
        }

        public string StatusText
        {
            get { return statusText_; }
        }

        public override string ToString()
        {
            return string.Format("ServerUpdateArgs: state={0}, action={1}, text={2}", state_, action_, statusText_);
        }
    }

    /// <summary>
    /// Asks one server, on its own thread, to update its rules from the server's download URL,
    /// retrying up to replies_ times interval_ milliseconds apart, and reports each state change.
    /// </summary>
    public sealed class ServerUpdateJob : Job
    {
        private readonly ServerUpdate server_;
        private readonly int replies_;
        private readonly int interval_;
        private readonly Thread thread_;
        /// <summary>
        /// Raised from ChangeState: on the worker thread for progress, and on the caller's thread
        /// for Cancel.
        /// </summary>
        private event EventHandler<ServerUpdateArgs> serverUpdateEvent_;

        public ServerUpdateJob(ServerUpdate server, int replies, int interval)
        {
            server_ = server;
            replies_ = replies;
            interval_ = interval;
            thread_ = new Thread(DoWork);
        }

        public override void Start()
        {
            thread_.Start();
        }

        public override void Cancel()
        {
            // Sets Cancelled with attempt 0 and notifies at once; the worker stops at its next
            // check of State, and the closing Failed step is skipped.
            ChangeState(ServerUpdate.UpdateState.Cancelled, 0);
        }

        public void AddServerUpdateHandler(EventHandler<ServerUpdateArgs> handler)
        {
            serverUpdateEvent_ += handler;
        }

        /// <summary>
        /// Each change is written to the shared ServerUpdate before listeners run, and is reported
        /// as UpdateRules with an empty text.
        /// </summary>
        private void ChangeState(ServerUpdate.UpdateState state, int attempt)
        {
            server_.State = state;
            server_.Attempt = attempt;
            if (null != serverUpdateEvent_)
            {
                serverUpdateEvent_(this, new ServerUpdateArgs(state, ServerUpdateArgs.ActionType.UpdateRules, ""));
            }
        }

        private void DoWork()
        {
            Server s = server_.Server;
            Communicator communicator = new Communicator(s.HostName, s.Port, s.UseSSL ? Transport.TransportProtocol.Https : Transport.TransportProtocol.Http);
            communicator.SetCredentional(s.DotDefenderUserName, s.DotDefenderPassword, s.DotDefenderDomain);
            for (int attempt = 1; attempt <= replies_ && ServerUpdate.UpdateState.Cancelled != server_.State; ++attempt)
            {
                ChangeState(ServerUpdate.UpdateState.Updating, attempt);
                // Starts at 0, so an exception, which leaves it unset, counts like any non-OK
                // reply as a failed attempt.
                HttpStatusCode status = 0;
                try
                {
                    status = communicator.UpdateRules(s.UpdateDownloadUrl);
                }
                catch (Exception ex)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "UpdateRules failed", ex);
                }
                if (HttpStatusCode.OK == status)
                {
                    ChangeState(ServerUpdate.UpdateState.Succeeded, attempt);
                    return;
                }
                // The wait is cut in 500 ms slices so a cancel is seen soon; none follows the last attempt.
                for (int slices = interval_ / 500; attempt < replies_ && slices > 0 && ServerUpdate.UpdateState.Cancelled != server_.State; --slices)
                {
                    // The slice count comes from whole-number division: an interval_ of 1700 gives
                    // three sleeps of 500 ms, and with replies_ 3 they follow attempts 1 and 2
                    // only.
                    Thread.Sleep(500);
                }
            }
            // A cancelled job keeps its Cancelled state; otherwise all attempts failed, or
            // replies_ was zero or less and none ran.
            if (ServerUpdate.UpdateState.Cancelled != server_.State)
            {
                ChangeState(ServerUpdate.UpdateState.Failed, 0);
            }
        }
    }
}
