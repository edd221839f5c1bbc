/*
 * Immutable event data for one step of a settings check: a state from the enum below paired with a
 * status text. Both values are set once by the public constructor and are only read afterwards.
 */
using System;
using System.Text;

namespace dotDefenderCM
{
    public class CheckSettingsArgs : EventArgs
    {
        public enum CheckSettingsState { SendingTestEmail, SendingTestEmailSucceeded, SendingTestEmailFailed, ConnectingToSqlServer, ConnectingToSqlServerSucceeded, ConnectingToSqlServerFailed, Completed };

        private readonly CheckSettingsState state_;
        private readonly string statusText_;

        public String StatusText
        {
            get
            {
                return statusText_;
            }
        }

        public CheckSettingsState State
        {
            get
            {
                return state_;
            }
        }

        /// <summary>
        /// Private, so every instance must be built with both a state and a text.
        /// </summary>
        private CheckSettingsArgs()
        { }

        public CheckSettingsArgs(CheckSettingsState state, string statusText)
        {
            state_ = state;
            statusText_ = statusText;
        }
        /// <summary>
        /// Example: Completed with text "Done" yields "CheckSettingsArgs: State: Completed, Status
        /// text: Done"; a null text prints as empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("CheckSettingsArgs: ");
            sb.AppendFormat("State: {0}, Status text: {1}", State.ToString(), StatusText);
            return sb.ToString();
        }
    }
}
