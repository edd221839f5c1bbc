using System;
using System.Diagnostics;

namespace DotDcmLib
{

    /// <summary>
    /// Debug helper methods
    /// </summary>
    public sealed class DotDcmDebug
    {
        // prevent creation of an instance of this class
        private DotDcmDebug()
        { }

        /// <summary>
        /// When DEBUG is not defined, calls to these methods and their argument evaluation are
        /// dropped. Frame 1 is the caller; frame 0 is this method.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Enter()
        {
            // Get call stack
            StackTrace stackTrace = new StackTrace(0, true);

            // Get previous stack frame
            StackFrame callingFrame = stackTrace.GetFrame(1);
        }
        [Conditional("DEBUG")]
        public static void Exit()
        {
            // Get call stack
            StackTrace stackTrace = new StackTrace(0, true);

            // Get previous stack frame
            StackFrame callingFrame = stackTrace.GetFrame(1);
        }

        [Conditional("DEBUG")]
        public static void WriteLine(string message, string category)
        {
        }
        [Conditional("DEBUG")]
        public static void WriteLineWithTime(string message, string category)
        {
            DateTime now = DateTime.Now;
        }
    } // Debug
} // namespace DotDcmLib
