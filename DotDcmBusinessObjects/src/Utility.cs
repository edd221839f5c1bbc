/*
 * Static helpers that write tagged messages to System.Diagnostics.Trace, with an overload that
 * appends server type, name and host. Both catch and discard any exception raised while formatting
 * or writing, so tracing never passes a failure on to the caller.
 */
using System;
using DotDcmBusinessObjects.Enums;


namespace DotDcmBusinessObjects
{
    /// <summary>
    /// Provides a base set of miscelaneous utilities.
    /// </summary>
    public sealed class Utility
    {
        #region Constructors
        /// <summary>
        /// The private constructor keeps the class from being instantiated, since its members are
        /// static.
        /// </summary>
        private Utility() {}
        #endregion Constructors

        #region Constants
        private const string Prefix = "dotDefenderCM:";
        #endregion Constants

        /// <summary>
        /// Writes the prefix, a space, then the message; for example Trace("started") writes
        /// dotDefenderCM: started.
        /// </summary>
        public static void Trace(string msg)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0} {1}", Prefix, msg));
            }
            catch (Exception)
            {
            }
        }
        public static void Trace(string msg, Server server)
        {
            try
            {
                if (server != null)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("{0} {1} Details: Server Type: \"{2}\", Name: \"{3}\", HostName: \"{4}\"",
                                                                     Prefix, msg, server.ServerType.ToString(), server.Name, server.HostName));
                }
                else
                {
                    // A null server still gets the same layout, with empty quoted values for type,
                    // name and host.
                    System.Diagnostics.Trace.WriteLine(string.Format("{0} {1} Details: Server Type: \"{2}\", Name: \"{3}\", HostName: \"{4}\"",
                                                                     Prefix, msg, string.Empty, string.Empty, string.Empty));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
