namespace Bravinia.Logger
{
	/// <summary>
	/// Interface to a log plug-in.
	/// This is the public interface of a plug-in.
	/// </summary>
	public interface ILogPlugin
	{
		/// <summary>
		/// Report a log message to the log stream.
		/// </summary>
		/// <param name="message">Message object</param>
		void Report(MessageEventInfo message);

		/// <summary>
		/// Initialize the plugin. Output streams are set, etc.
		/// </summary>
		/// <returns>True on success</returns>
		bool Init();

		/// <summary>
		/// Shut down the plugin. Close all output streams, etc.
		/// </summary>
		void Exit();
	}
}
