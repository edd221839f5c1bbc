/*
 * Gives bridge classes a per-class logger and one error path that logs an exception, then rethrows
 * it wrapped in a COMException carrying the same message.
 */
using System;
using System.Runtime.InteropServices;
using Bravinia.Logger;

namespace Bridge
{
    public class BridgeObject
    {
        private readonly LogManager logger_;

        private BridgeObject()
        { }

        public BridgeObject(string className)
        {
            logger_ = LogManager.GetLogManagerObj(string.Format("Bridge.{0}", className));
        }

        protected void HandleException(Exception e, string message)
        {
            logger_.Report(LogSeverity.Error, message, e);
            throw new COMException(message, e);
        }
    }
}
