/*
 * Starts one SetOperationModeJob per server from a background thread, keeping at most five running
 * at once, and passes their state events on to its own subscribers. A five-slot semaphore ties the
 * parts together: DoWork takes a slot before starting each job, OnPublishStateChanged gives it
 * back when that job reports a final state, and DoWork finishes by taking all five slots, which it
 * can do only once every started job has finished. CancelAllJobs sets a flag that the loop reads,
 * so servers not yet started are marked Cancelled, and it cancels started jobs that have not yet
 * reported a final state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DotDcmBusinessObjects.Enums;

namespace dotDefenderCM
{
    public class SetOperationModeManager
    {
        /// <summary>
        /// Used as both the initial and the maximum semaphore count, and as the number of waits
        /// DoWork makes at the end.
        /// </summary>
        private const int MaxTaskNumber = 5;
        //
        // Members
        //

        private readonly DotDcmBusinessObjects.Enums.OperationMode operationMode_;
        private readonly List<ServerPublish> servers_;

        private readonly Thread thread_;
        //
        // Events
        //
        private event System.EventHandler<ServerPublishArgs> serverPublishEvent_;

        //
        // Job parameters
        //
        private readonly int replies_;

        private readonly int interval_;
        //
        // Tasks parameters
        //

        private readonly System.Collections.Generic.List<System.EventHandler<ServerPublishArgs>> handlers_;
        /// <summary>
        /// Created in DoWork before any job starts, so it exists whenever a job event reaches
        /// OnPublishStateChanged.
        /// </summary>
        private System.Threading.Semaphore taskSemaphore_;
        /// <summary>
        /// Written by CancelAllJobs on the caller's thread and read by the DoWork loop before and
        /// after each wait.
        /// </summary>
        private bool cancelAllJobs_;
        /// <summary>
        /// Jobs that were started, in start order; CancelAllJobs empties it.
        /// </summary>
        private System.Collections.Generic.Queue<SetOperationModeJob> jobsQueue_;
        /// <summary>
        /// Jobs that have reported a final state; locked because job threads add to it while
        /// CancelAllJobs reads it.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<SetOperationModeJob> finishedJobs_ = new System.Collections.Generic.HashSet<SetOperationModeJob>();

        //
        // Functions
        //

        public SetOperationModeManager(DotDcmBusinessObjects.Enums.OperationMode operationMode, List<ServerPublish> servers, int replies, int interval)
        {
            operationMode_ = operationMode;
            servers_ = servers;
            thread_ = new Thread(DoWork);

            //
            // Save job paramters
            //
            replies_ = replies;
            interval_ = interval;

            handlers_ = new System.Collections.Generic.List<System.EventHandler<ServerPublishArgs>>();
            jobsQueue_ = new System.Collections.Generic.Queue<SetOperationModeJob>();
            cancelAllJobs_ = false;
        }

        private SetOperationModeManager()
        {

        }

        ~SetOperationModeManager()
        {
            foreach (var hdlr in handlers_)
            {
                DelServerPublishHandler(hdlr);
            }
            handlers_.Clear();
        }

        public void Start()
        {
            thread_.Start();
        }

        private void DoWork()
        {
            Helper.Instance.Log.MethodEntrance();

            taskSemaphore_ = new System.Threading.Semaphore(MaxTaskNumber, MaxTaskNumber);
            foreach(var server in servers_)
            {
                //
                // Verify if not all jobs must be cancelled (using race condition possibility)
                // 
                if (true == cancelAllJobs_ )
                {
                    // Once cancelled, each remaining server is marked without taking a slot; the
                    // event carries the manager as sender and action GetDSP.
                    server.State = ServerPublish.PublishState.Cancelled;
                    if (null != serverPublishEvent_)
                    {
                        serverPublishEvent_(this, new ServerPublishArgs(ServerPublish.PublishState.Cancelled, ServerPublishArgs.ActionType.GetDSP, ""));
                    }
                    //
                    // We still need to continue in order to notify all drives on what we do
                    //
                }
                else
                {
                    //
                    // Allow maximum 5 async tasks simultaneously
                    //
                    taskSemaphore_.WaitOne();
                    //
                    // Verify if not all jobs must be cancelled (using race condition possibility)
                    // 
                    if (true == cancelAllJobs_)
                    {
                        // Read again because WaitOne can block until a running job finishes, and a
                        // cancel may arrive during that wait.
                        server.State = ServerPublish.PublishState.Cancelled;
                        if (null != serverPublishEvent_)
                        {
                            serverPublishEvent_(this, new ServerPublishArgs(ServerPublish.PublishState.Cancelled, ServerPublishArgs.ActionType.GetDSP, ""));
                        }
                        try
                        {
                            // Gives back the slot just taken, since no job will be started to
                            // release it.
                            taskSemaphore_.Release(1);
                        }
                        catch (System.Threading.SemaphoreFullException)
                        {
                            //
                            // Ignore taskSemaphore_.Release() if semaphore is full
                            //
                            continue;
                        }
                        catch (Exception ex)
                        {
                            Bravinia.Logger.LogManager.Instance.Report(Bravinia.Logger.LogSeverity.Fatal, string.Format("Release task semaphore failed: {0}", ex.Message), ex);
                            continue;
                        }
                    }
                    else
                    {
                        var ssbJob = new SetOperationModeJob(operationMode_, server, replies_, interval_);
                        var hdlr = new EventHandler<ServerPublishArgs>(OnPublishStateChanged);
                        handlers_.Add(hdlr);

                        // Always call Add before Start
                        ssbJob.AddSetOperationModeHandler(hdlr);
                        ssbJob.Start();
                        // Enqueued after Start, so CancelAllJobs only ever sees jobs that were
                        // already started.
                        jobsQueue_.Enqueue(ssbJob);

                    }
                }//end canceled task
            }//end of foreach

            // Each wait succeeds only while a slot is free, so these five waits return once every
            // started job has reported a final state; with three jobs still running, two waits
            // pass at once and the other three wait for each job's release.
            for (int idx = 1; idx <= MaxTaskNumber; ++idx)
            {
                taskSemaphore_.WaitOne();
            }
            try
            {
                // Puts the five slots back so the semaphore ends at its full count.
                taskSemaphore_.Release(MaxTaskNumber);
            }
            catch (System.Threading.SemaphoreFullException)
            {
                //
                // Ignore taskSemaphore_.Release() if semaphore is full
                //
            }
            catch (Exception ex)
            {
                Bravinia.Logger.LogManager.Instance.Report(Bravinia.Logger.LogSeverity.Fatal, string.Format("Release task semaphore failed: {0}", ex.Message), ex);
            }
            Helper.Instance.Log.MethodExit();

        }//end doWork


        public void AddServerPublishHandler(System.EventHandler<ServerPublishArgs> handler)
        {
            serverPublishEvent_ += handler;
        }

        public void DelServerPublishHandler(System.EventHandler<ServerPublishArgs> handler)
        {
            serverPublishEvent_ -= handler;
        }

        /// <summary>
        /// Runs on the thread that raised the job's event: the job's own thread, or the caller of
        /// Cancel for a cancel.
        /// </summary>
        private void OnPublishStateChanged(object sender, ServerPublishArgs e)
        {
            Helper.Instance.Log.MethodEntrance();
            // These four states end a job; any other state, such as Publishing, is passed on
            // without freeing a slot.
            bool final = (ServerPublish.PublishState.Cancelled == e.State)
                || (ServerPublish.PublishState.Succeeded == e.State)
                || (ServerPublish.PublishState.Failed == e.State)
                || (ServerPublish.PublishState.FailedGettingDsp == e.State);
            if (final)
            {
                // The sender is the job. It is marked before the event is passed on, so a cancel
                // made while the event is shown leaves this job's result as it is.
                lock (finishedJobs_)
                {
                    finishedJobs_.Add((SetOperationModeJob)sender);
                }
            }
            if (null != serverPublishEvent_)
            {
                Helper.Instance.Log.Debug3(e.ToString());
                // Forwards the job, not the manager, as sender.
                serverPublishEvent_(sender, e);
            }

            if (final)
            {
                try
                {
                    // Frees the slot this job took in DoWork, letting the loop start the next
                    // server or the final waits complete.
                    taskSemaphore_.Release(1);
                }
                catch (System.Threading.SemaphoreFullException)
                {
                    //
                    // Ignore taskSemaphore_.Release() if semaphore is full
                    //
                }
                catch (Exception ex)
                {
                    Bravinia.Logger.LogManager.Instance.Report(Bravinia.Logger.LogSeverity.Fatal, string.Format("Release task semaphore failed: {0}", ex.Message), ex);
                }
            }
            Helper.Instance.Log.MethodExit();
        }

        /// <summary>
        /// Reports a status text through the same event, with state GettingDsp, action GetDSP and
        /// the manager as sender.
        /// </summary>
        private void SetStatusText(string text)
        {
            if (null != serverPublishEvent_)
            {
                serverPublishEvent_(this, new ServerPublishArgs(ServerPublish.PublishState.GettingDsp, ServerPublishArgs.ActionType.GetDSP, text));
            }
        }

        /// <summary>
        /// Cancels all jobs of this manager
        /// </summary>
        public void CancelAllJobs()
        {
            // Set first so the DoWork loop stops starting jobs while the queue below is drained.
            cancelAllJobs_ = true;
            //
            // We are canceling jobs that were already started
            //
            while (jobsQueue_.Count > 0)
            {
                var job = jobsQueue_.Dequeue();
                bool finished;
                lock (finishedJobs_)
                {
                    finished = finishedJobs_.Contains(job);
                }
                // Jobs that already reported a final state are skipped, because Cancel sets the
                // state unconditionally and would overwrite their result with Cancelled.
                if (!finished)
                {
                    job.Cancel();
                }
            }
        }



    }//SetOperationModeManager

} // namespace dotDefenderCM
