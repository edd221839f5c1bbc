/*
 * Declares P/Invoke signatures for three user32 functions, to read and set a window's scroll bar
 * position and to post a message to a window; the private constructor prevents instances.
 */
using System;
using System.Runtime.InteropServices;

namespace dotDefenderCM
{
    internal sealed class NativeMethods
    {
        #region DLL Import

        [DllImport("user32.dll")]
        internal static extern int GetScrollPos(IntPtr hWnd, int nBar);

        [DllImport("user32.dll")]
        internal static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        [DllImport("User32", SetLastError = true)]
        internal static extern bool PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        #endregion

        private NativeMethods()
        {
        }
    }
}
