/*
 * Runs one change of operation mode against one server on its own thread, retrying and reporting
 * every state change through an event. Start launches DoWork, which skips a server already in
 * FailedGettingDsp and otherwise lets SetOperationMode build a communicator from the server's
 * host, port, SSL flag and credentials and try up to replies_ times, pausing between tries. State
 * and Attempt live on the shared ServerPublish object, which Cancel may change from another
 * thread; the retry loop reads it before each try and the pause reads it every 500 ms. Handlers
 * must be added before Start, since events are raised from the job thread as soon as it runs.
 */
using System.Threading;
using DotDcmBusinessObjects.Enums;

namespace dotDefenderCM
{
    public sealed class SetOperationModeJob : Job
    {
        private readonly OperationMode operationMode_;
        private readonly ServerPublish serverDestination_;
        private readonly Thread thread_;
        /// <summary>
        /// Maximum number of tries; zero or less makes the loop run no try at all, and the job
        /// reports Failed.
        /// </summary>
        private readonly int replies_;
        /// <summary>
        /// Pause between tries in milliseconds, spent in whole 500 ms slices and rounded down: 1200
        /// gives two slices, so 1000 ms; anything under 500 gives no pause.
        /// </summary>
        private readonly int interval_;
        private readonly int intervalDivision_;
        private event System.EventHandler<ServerPublishArgs> serverPublishEvent_;

        private SetOperationModeJob()
        {
        }

        public SetOperationModeJob(OperationMode operationMode, ServerPublish serverDestination, int replies, int interval)
        {
            operationMode_ = operationMode;
            serverDestination_ = serverDestination;
            thread_ = new Thread(DoWork);
            replies_ = replies;
            interval_ = interval;
            //
            // Interval must be greater than 0
            //
            intervalDivision_ = 500;
        }

        public override void Start()
        {
            thread_.Start();
        }

        /// <summary>
        /// No pause follows the last try, when attempt equals replies_. A cancel ends the pause
        /// before the next slice, so it is seen within about 500 ms.
        /// </summary>
        private void Sleep(int attempt)
        {
            if(attempt < replies_)
            {
                Helper.Instance.Log.Debug3(string.Format("serverDestination_.State={0}, wait {1} milliseconds", serverDestination_.State.ToString(), interval_));
                int remainder = interval_ / intervalDivision_;
                while (remainder > 0)
                {
                    if (serverDestination_.State == ServerPublish.PublishState.Cancelled)
                    {
                        return;
                    }
                    else
                    {
                        Thread.Sleep(intervalDivision_);
                    }
                    remainder = remainder - 1;
                }
            }
        }

        private void SetOperationMode()
        {
            Helper.Instance.Log.MethodEntrance();
            var transportProtocol = serverDestination_.Server.UseSSL? DotDcmComm.Transport.TransportProtocol.Https : DotDcmComm.Transport.TransportProtocol.Http;
            Helper.Instance.Log.Debug3(string.Format("transportProtocol: {0}", transportProtocol));
            var communicator = new DotDcmComm.Communicator(
                serverDestination_.Server.HostName,
                serverDestination_.Server.Port,
                transportProtocol
            );

            communicator.SetCredentional(
                serverDestination_.Server.DotDefenderUserName,
                serverDestination_.Server.DotDefenderPassword,
                serverDestination_.Server.DotDefenderDomain
            );

            bool isSuccess = false;
            // Ends on success, after replies_ tries, or once the state is Cancelled; attempt
            // counts from 1 and is the number reported with each state.
            for (int attempt = 1; (false == isSuccess) && (attempt <= replies_) && ServerPublish.PublishState.Cancelled != serverDestination_.State; ++attempt)
            {
                lock (serverDestination_)
                {
                    // Checked again because Cancel can set the state from another thread after the
                    // loop test ran.
                    if (ServerPublish.PublishState.Cancelled != serverDestination_.State)
                    {
                        ChangeState(ServerPublish.PublishState.Publishing, attempt);
                        Helper.Instance.Log.Debug3(string.Format("Setting operation mode DSP, attempt={0}", attempt));
                        if (communicator.SetOperationMode(operationMode_))
                        {
                            Helper.Instance.Log.Debug3(string.Format("serverDestination_.State={0}", serverDestination_.State.ToString()));
                            ChangeState(ServerPublish.PublishState.Succeeded, attempt);
                            isSuccess = true;
                        }
                        else
                        {
                            Sleep(attempt);
                        }
                    }
                }
            }
            // A cancelled run also ends here without success and keeps the Cancelled state
            // already reported by Cancel.
            if (false == isSuccess)
            {
                if (ServerPublish.PublishState.Cancelled != serverDestination_.State)
                {
                    ChangeState(ServerPublish.PublishState.Failed, 0);
                }
            }
            else
            {
                //
                // Cause seperate task to request for InternalConfig Operation Mode
                //
                serverDestination_.Server.Tasks[TaskType.ConfigurationChanges].Force = true;
                // Stores the configuration-changes task with its Force flag set.
                DotDcmDal.CMDal.Instance.UpdateTaskForce(serverDestination_.Server.Tasks[TaskType.ConfigurationChanges]);
            }
            Helper.Instance.Log.Debug3(string.Format("serverDestination_.State={0}", serverDestination_.State.ToString()));
            Helper.Instance.Log.MethodExit();
        }


        private void DoWork()
        {
            // A server already marked FailedGettingDsp is skipped, and its FailedGettingDsp state is
            // reported as its final state.
            if (ServerPublish.PublishState.FailedGettingDsp != serverDestination_.State)
            {
                SetOperationMode();
            }
            else
            {
                ChangeState(ServerPublish.PublishState.FailedGettingDsp, 0);
            }
        }

        /// <summary>
        /// Writes State and Attempt onto the shared server object first, so handlers that read it
        /// see the new values, then raises the event on the calling thread: the job thread, or the
        /// caller of Cancel.
        /// </summary>
        private void ChangeState(ServerPublish.PublishState state, int attempt)
        {
            serverDestination_.State = state;
            serverDestination_.Attempt = attempt;
            if (null != serverPublishEvent_)
            {
                serverPublishEvent_(this, new ServerPublishArgs(state, ServerPublishArgs.ActionType.SetOperationMode, ""));
            }
        }

        public void AddSetOperationModeHandler(System.EventHandler<ServerPublishArgs> handler)
        {
            serverPublishEvent_ += handler;
        }

        public void DelSetOperationModeHandler(System.EventHandler<ServerPublishArgs> handler)
        {
            serverPublishEvent_ -= handler;
        }

        /// <summary>
        /// Only marks the server Cancelled and reports it; the thread keeps running until it next
        /// reads the state, and a request already sent is not interrupted.
        /// </summary>
        public override void Cancel()
        {
            ChangeState(ServerPublish.PublishState.Cancelled, 0);
        }

    } // class SetOperationModeJob
} // namespace dotDefenderCM
