/*
 * Immutable event data for one connection test step: a state from the enum below and a status
 * text, both fixed by the public constructor and exposed read-only.
 */
using System;
using System.Text;

namespace dotDefenderCM
{
    public class ConnectionTestArgs : EventArgs
    {
        public enum ConnectionTestState { RetrievingStatus, RetrievingStatusFailed, Unathorized, NetworkFailed, Completed}

        private readonly ConnectionTestState state_;
        private readonly string statusText_;

        public String StatusText
        {
            get
            {
                return statusText_;
            }
        }

        public ConnectionTestState State
        {
            get
            {
                return state_;
            }
        }

        /// <summary>
        /// Private, so callers must supply both a state and a text.
        /// </summary>
        private ConnectionTestArgs()
        {}

        public ConnectionTestArgs(ConnectionTestState state, string statusText)
        {
            state_ = state;
            statusText_ = statusText;
        }
        /// <summary>
        /// Example: NetworkFailed with "timeout" gives "ConnectionTestState: State: NetworkFailed,
        /// Status text: timeout"; the prefix is the enum's name, not the class's.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("ConnectionTestState: ");
            sb.AppendFormat("State: {0}, Status text: {1}", State.ToString(), StatusText);
            return sb.ToString();
        }
    }
}
