/*
 * Declares user32 SendMessage through P/Invoke, for sending window messages such as the scroll
 * codes in Constants to a control handle.
 */
using System;
using System.Runtime.InteropServices;

namespace DotDcmLib
{
    internal sealed class NativeMethods
    {
        #region DLL functions
        [DllImport("User32", SetLastError=true)]
        internal static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);
        #endregion

        // prevent instantiation of this class
        private NativeMethods() { }
    } // NativeMethods
} // DotDcmLib
