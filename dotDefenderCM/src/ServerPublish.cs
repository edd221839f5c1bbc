using DotDcmBusinessObjects;

namespace dotDefenderCM
{
    /// <summary>
    /// A destination server of a publish or set-operation-mode run, with the state and attempt
    /// its job last reported.
    /// </summary>
    public class ServerPublish
    {
        public enum PublishState { Init, Idle, GettingDsp, FailedGettingDsp, Publishing, Succeeded, Failed, Cancelled, DefaultStatusText }

        private readonly Server server_;

        public ServerPublish(Server server)
        {
            server_ = server;
            State = PublishState.Init;
        }

        public Server Server
        {
            get { return server_; }
        }

        public PublishState State { get; set; }

        public int Attempt { get; set; }
    }

    /// <summary>
    /// A state change of a ServerPublish job: the new state, the action it belongs to and a status
    /// text (empty when none).
    /// </summary>
    public class ServerPublishArgs : System.EventArgs
    {
        public enum ActionType { GetDSP, PutDSP, SetOperationMode }

        private readonly ServerPublish.PublishState state_;
        private readonly ActionType action_;
        private readonly string statusText_;

        public ServerPublishArgs(ServerPublish.PublishState state, ActionType action, string statusText)
        {
            state_ = state;
            action_ = action;
            statusText_ = statusText ?? "";
        }

        public ServerPublish.PublishState State
        {
            get { return state_; }
        }

        public string StatusText
        {
            get { return statusText_; }
        }

        public override string ToString()
        {
            return string.Format("ServerPublishArgs: state={0}, action={1}, text={2}", state_, action_, statusText_);
        }
    }
}
