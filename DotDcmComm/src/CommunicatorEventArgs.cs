using System;

namespace DotDcmComm
{
	/// <summary>
	/// DCM Communicator Library event arguments
	/// </summary>
	public class CommunicatorEventArgs : System.EventArgs
	{
		/// <summary>
		/// Communicator Status
		/// </summary>
		private readonly Communicator.CommunicatorStatus status_;

		/// <summary>
		/// Communicator Status read only
		/// </summary>
		public Communicator.CommunicatorStatus Status { get { return status_; } }

		/// <summary>
		/// Constructor, prevent default constructor
		/// </summary>
		private CommunicatorEventArgs()
		{
		}

		/// <summary>
		/// Constructor, get Status
		/// </summary>
		/// <param name="status">CommunicatorStatus</param>
		public CommunicatorEventArgs(Communicator.CommunicatorStatus status)
		{
			status_ = status;
		}

		/// <summary>
		/// Readable report about the event arguments
		/// </summary>
		/// <returns>Status report in human language</returns>
		public override string ToString()
		{
			return string.Format("CommunicatorEventArgs. Status: {0}", Status.ToString());
		}
	}
}
