/*
 * Fetches the security profile from one source server and pushes it to a list of destination
 * servers on a single worker thread started by Start. DoWork first runs GetDsp. If that yields
 * nothing, every destination is marked and one notification is sent. Otherwise Publish runs for
 * each destination in list order, one after another. The cancelAllJobs_ flag is shared with the
 * caller's thread: CancelAllJobs sets it, and the retry loops and the 500 ms wait slices poll it.
 * Handlers run on the worker thread, so they should be added before Start to see every change.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.XPath;
using DotDcmBusinessObjects;
using DotDcmComm;

namespace dotDefenderCM
{
    /// <summary>
    /// Gets the security profile (DSP) of the source server and puts it to each destination
    /// server on a worker thread, retrying each step up to replies_ times, interval_ milliseconds
    /// apart, and reporting every state change to its subscribers.
    /// </summary>
    public class PublishDspManager
    {
        private readonly Server source_;
        private readonly List<ServerPublish> servers_;
        /// <summary>
        /// Attempts allowed per step; with zero or less no attempt runs, so GetDsp returns null and
        /// every destination ends FailedGettingDsp.
        /// </summary>
        private readonly int replies_;
        /// <summary>
        /// Milliseconds between attempts, used only in whole 500 ms slices: 1200 gives two slices
        /// (1000 ms), and anything under 500 gives no wait.
        /// </summary>
        private readonly int interval_;
        /// <summary>
        /// Created once in the constructor, so Start can succeed only once; a second Thread.Start
        /// throws ThreadStateException.
        /// </summary>
        private readonly Thread thread_;
        private bool cancelAllJobs_;
        private event System.EventHandler<ServerPublishArgs> serverPublishEvent_;

        public PublishDspManager(Server source, List<ServerPublish> servers, int replies, int interval)
        {
            source_ = source;
            servers_ = servers;
            replies_ = replies;
            interval_ = interval;
            thread_ = new Thread(DoWork);
            cancelAllJobs_ = false;
        }

        public void Start()
        {
            thread_.Start();
        }

        private static Communicator CreateCommunicator(Server server)
        {
            // Uses HTTPS when the server has UseSSL set and plain HTTP otherwise; credentials are
            // set before the communicator is returned.
            Communicator communicator = new Communicator(server.HostName, server.Port,
                server.UseSSL ? Transport.TransportProtocol.Https : Transport.TransportProtocol.Http);
            communicator.SetCredentional(server.DotDefenderUserName, server.DotDefenderPassword, server.DotDefenderDomain);
            return communicator;
        }

        /// <summary>
        /// Waits the interval in 500 ms slices, returning early once the jobs are cancelled; no
        /// wait follows the last attempt.
        /// </summary>
        private void Sleep(int attempt)
        {
            for (int slices = interval_ / 500; attempt < replies_ && slices > 0 && !cancelAllJobs_; --slices)
            {
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Nothing is raised when no handler is attached; the args carry no server, only the state,
        /// action and text.
        /// </summary>
        private void Notify(ServerPublish.PublishState state, ServerPublishArgs.ActionType action, string text)
        {
            if (null != serverPublishEvent_)
            {
                serverPublishEvent_(this, new ServerPublishArgs(state, action, text));
            }
        }

        private IXPathNavigable GetDsp()
        {
            Communicator communicator = CreateCommunicator(source_);
            // Ends after replies_ attempts or as soon as a cancel is seen; with replies_ 3,
            // attempts 1, 2 and 3 run, with waits only after 1 and 2.
            for (int attempt = 1; attempt <= replies_ && !cancelAllJobs_; ++attempt)
            {
                Notify(ServerPublish.PublishState.GettingDsp, ServerPublishArgs.ActionType.GetDSP,
                    string.Format(Strings.FailedGettingDsp, source_.Name, attempt, replies_));
                IXPathNavigable dsp = null;
                try
                {
                    dsp = communicator.GetDsp();
                }
                catch (Exception ex)
                {
                    // The exception is only logged; dsp stays null, so the attempt counts as
                    // failed and the loop retries.
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "GetDsp failed", ex);
                }
                if (null != dsp)
                {
                    return dsp;
                }
                Sleep(attempt);
            }
            return null;
        }

        private void Publish(ServerPublish server, IXPathNavigable dsp)
        {
            Communicator communicator = CreateCommunicator(server.Server);
            for (int attempt = 1; attempt <= replies_ && !cancelAllJobs_; ++attempt)
            {
                server.State = ServerPublish.PublishState.Publishing;
                server.Attempt = attempt;
                Notify(server.State, ServerPublishArgs.ActionType.PutDSP, "");
                bool isSuccess = false;
                try
                {
                    isSuccess = communicator.PutDsp(dsp);
                }
                catch (Exception ex)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "PutDsp failed", ex);
                }
                if (isSuccess)
                {
                    server.State = ServerPublish.PublishState.Succeeded;
                    Notify(server.State, ServerPublishArgs.ActionType.PutDSP, "");
                    return;
                }
                Sleep(attempt);
            }
            // Reached when every attempt failed or a cancel stopped the loop; Attempt resets to 0
            // in both cases.
            server.State = cancelAllJobs_ ? ServerPublish.PublishState.Cancelled : ServerPublish.PublishState.Failed;
            server.Attempt = 0;
            Notify(server.State, ServerPublishArgs.ActionType.PutDSP, "");
        }

        private void DoWork()
        {
            Helper.Instance.Log.MethodEntrance();
            IXPathNavigable dsp = GetDsp();
            if (null == dsp)
            {
                // Without the source's profile no destination can be published to.
                foreach (ServerPublish server in servers_)
                {
                    // The flag is read again here, so a cancel during GetDsp marks every
                    // destination Cancelled rather than FailedGettingDsp.
                    server.State = cancelAllJobs_ ? ServerPublish.PublishState.Cancelled : ServerPublish.PublishState.FailedGettingDsp;
                }
                Notify(cancelAllJobs_ ? ServerPublish.PublishState.Cancelled : ServerPublish.PublishState.FailedGettingDsp,
                    ServerPublishArgs.ActionType.GetDSP, string.Format(Strings.FailedGetDspFromServer, source_.Name));
            }
            else
            {
                Notify(ServerPublish.PublishState.DefaultStatusText, ServerPublishArgs.ActionType.PutDSP, Strings.PerformPublishing);
                foreach (ServerPublish server in servers_)
                {
                    // Checked before each destination, so after a cancel the current Publish ends
                    // Cancelled and each later item is marked Cancelled with its own notification.
                    if (cancelAllJobs_)
                    {
                        server.State = ServerPublish.PublishState.Cancelled;
                        Notify(server.State, ServerPublishArgs.ActionType.PutDSP, "");
                    }
                    else
                    {
                        Publish(server, dsp);
                    }
                }
            }
            Helper.Instance.Log.MethodExit();
        }

        public void AddServerPublishHandler(System.EventHandler<ServerPublishArgs> handler)
        {
            serverPublishEvent_ += handler;
        }

        public void DelServerPublishHandler(System.EventHandler<ServerPublishArgs> handler)
        {
            serverPublishEvent_ -= handler;
        }

        /// <summary>
        /// Stops the run: the server being published to ends Cancelled after its current attempt,
        /// and the servers not reached yet are marked Cancelled.
        /// </summary>
        public void CancelAllJobs()
        {
            cancelAllJobs_ = true;
        }
    }
}
