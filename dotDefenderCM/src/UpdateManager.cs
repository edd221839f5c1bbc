/*
 * Runs one ServerUpdateJob per server from a background thread, keeping at most five running at
 * once, and passes their state events on to its own subscribers. DoWork takes a semaphore slot
 * before starting each job, OnUpdateStateChanged gives it back when the job reports Cancelled,
 * Succeeded or Failed, and DoWork ends by taking all five slots, which waits for every started
 * job. CancelAllJobs only sets a flag: servers not yet started are marked Cancelled, while jobs
 * already started are left running.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace dotDefenderCM
{
    public class UpdateManager
    {
        /// <summary>
        /// Initial and maximum semaphore count, and the number of final waits in DoWork.
        /// </summary>
        private const int MaxTaskNumber = 5;
        //
        // Members
        //

        private readonly List<ServerUpdate> servers_;

        private readonly Thread thread_;

        //
        // Events
        //
        private event System.EventHandler<ServerUpdateArgs> serverUpdateEvent_;

        //
        // Job parameters
        //
        private readonly int replies_;
        private readonly int interval_;
        //
        // Tasks parameters
        //
        private readonly List<System.EventHandler<ServerUpdateArgs>> handlers_;
        /// <summary>
        /// Created in DoWork before any job starts.
        /// </summary>
        private System.Threading.Semaphore taskSemaphore_;
        /// <summary>
        /// Set by CancelAllJobs on the caller's thread and read by the DoWork loop before and after
        /// each wait.
        /// </summary>
        private bool cancelAllJobs_;

        //
        // Functions
        //
        private UpdateManager()
        {
        }
        ~UpdateManager()
        {
            foreach (var hdlr in handlers_)
            {
                DelServerUpdateHandler(hdlr);
            }
        }

        public UpdateManager(List<ServerUpdate> servers, int replies, int interval)
        {
            servers_ = servers;
            thread_ = new Thread(DoWork);

            //
            // Save job paramters
            //
            replies_ = replies;
            interval_ = interval;

            handlers_ = new System.Collections.Generic.List<System.EventHandler<ServerUpdateArgs>>();
            cancelAllJobs_ = false;
        }

        public void Start()
        {
            thread_.Start();
        }

        private void DoWork()
        {

            Helper.Instance.Log.MethodEntrance();

            //
            // Allow maximum 5 async tasks simultaneously
            // 
            taskSemaphore_ = new System.Threading.Semaphore(MaxTaskNumber, MaxTaskNumber);

            foreach (var server in servers_)
            {
                //
                // Verify if not all jobs must be cancelled (using race condition possibility)
                // 
                if (true == cancelAllJobs_)
                {
                    // Remaining servers are marked Cancelled without taking a slot; the event
                    // carries the manager as sender and action GetDSP.
                    server.State = ServerUpdate.UpdateState.Cancelled;
                    if (null != serverUpdateEvent_)
                    {
                        serverUpdateEvent_(this, new ServerUpdateArgs(ServerUpdate.UpdateState.Cancelled, ServerUpdateArgs.ActionType.GetDSP, ""));
                    }
                    //
                    // We still need to continue in order to notify all drives on what we do
                    //
                }
                else
                {
                    taskSemaphore_.WaitOne();

                    //
                    // Verify if not all jobs must be cancelled (using race condition possibility)
                    // 
                    if (true == cancelAllJobs_)
                    {
                        // Read again because WaitOne can block until a running job finishes, and a
                        // cancel may arrive meanwhile.
                        server.State = ServerUpdate.UpdateState.Cancelled;
                        if (null != serverUpdateEvent_)
                        {
                            serverUpdateEvent_(this, new ServerUpdateArgs(ServerUpdate.UpdateState.Cancelled, ServerUpdateArgs.ActionType.GetDSP, ""));
                        }
                        // Gives back the slot just taken, since no job will release it.
                        taskSemaphore_.Release(1);
                    }
                    else
                    {
                        var job = new ServerUpdateJob(server, replies_, interval_);
                        var hdlr = new EventHandler<ServerUpdateArgs>(OnUpdateStateChanged);
                        handlers_.Add(hdlr);

                        // Always call Add before Start
                        job.AddServerUpdateHandler(hdlr);
                        job.Start();

                    }
                }//end canceled task
            }//end of for loop

            //
            // Wait for finish all tasks
            //
            for (int idx = 1; idx <= MaxTaskNumber; ++idx)
            {
                // Once all five slots are taken again, every started job has ended; each wait
                // blocks while no slot is free.
                taskSemaphore_.WaitOne();
            }
            // Restores the full count.
            taskSemaphore_.Release(MaxTaskNumber);

            Helper.Instance.Log.MethodExit();
        }//end dowork

        public void AddServerUpdateHandler(System.EventHandler<ServerUpdateArgs> handler)
        {
            serverUpdateEvent_ += handler;
        }

        public void DelServerUpdateHandler(System.EventHandler<ServerUpdateArgs> handler)
        {
            serverUpdateEvent_ -= handler;
        }

        private void OnUpdateStateChanged(object sender, ServerUpdateArgs e)
        {
            Helper.Instance.Log.MethodEntrance();
            // Subscribers run before the slot is freed, so a slow handler delays the next server's
            // start.
            if (null != serverUpdateEvent_)
            {
                Helper.Instance.Log.Debug3(e.ToString());
                serverUpdateEvent_(sender, e);
            }

            // Only these three states free the slot; a job reporting any other state keeps it.
            if ((ServerUpdate.UpdateState.Cancelled == e.State)
                || (ServerUpdate.UpdateState.Succeeded == e.State)
                || (ServerUpdate.UpdateState.Failed == e.State)
                )
            {
                taskSemaphore_.Release(1);
            }
            Helper.Instance.Log.MethodExit();
        }


        private void SetStatusText(string text)
        {
            if (null != serverUpdateEvent_)
            {
                // Status text goes out through the same event with state GettingDsp, action GetDSP
                // and the manager as sender.
                serverUpdateEvent_(this, new ServerUpdateArgs(ServerUpdate.UpdateState.GettingDsp, ServerUpdateArgs.ActionType.GetDSP, text));
            }
        }

        /// <summary>
        /// Cancels all jobs of this manager
        /// </summary>
        public void CancelAllJobs()
        {
            // Does not cancel started jobs; it only stops DoWork from starting more, and each
            // remaining server is marked Cancelled.
            cancelAllJobs_ = true;
        }
    }
}
