namespace Bravinia.Logger
{
	/// <summary>
	/// The logger severity levels.
	/// </summary>
	/// <remarks>
	/// These numbers are used by the configuration API, so the don't have a decimal interpretation in 
	/// configuration.
	/// </remarks>
	public enum LogSeverity : int
    {
	   /// <summary>
	   /// This severity is defined to test minimal severity.
	   /// </summary>
	   Unknown = 0,
	   /// <summary>
	   /// The third level of debug messages.
	   /// </summary>
	   Debug3 = 10,	
	   /// <summary>
	   /// The second level of debug messages.
	   /// </summary>
	   Debug2 = 20,	
	   /// <summary>
	   /// The first level of debug messages.
	   /// </summary>
	   Debug = 30,	
	   /// <summary>
	   /// Informational messages.
	   /// </summary>
	   Info = 40,	
	   /// <summary>
	   /// Warning messages.
	   /// </summary>
	   Warn = 50,	
	   /// <summary>
	   /// Error messages.
	   /// </summary>
	   Error = 60,	
	   /// <summary>
	   /// Fatal errors.
	   /// </summary>
	   Fatal = 70
	}
}
