using System;
using System.Diagnostics;

namespace DotDcm.Tests
{
    /// <summary>
    /// Windows Forms under Mono needs an X display (the chart stand-in is a control): when DISPLAY
    /// is unset, starts Xvfb on a free display for this test process and stops it when the process
    /// ends.
    /// </summary>
    public sealed class XDisplay
    {
        private static readonly object sync_ = new object();
        private static Process xvfb_;

        public XDisplay()
        {
            lock (sync_)
            {
                if (xvfb_ != null || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                    return;
                ProcessStartInfo start = new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp -screen 0 1024x768x24");
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                xvfb_ = Process.Start(start);
                Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb_.StandardOutput.ReadLine().Trim());
                AppDomain.CurrentDomain.DomainUnload += Stop;
                AppDomain.CurrentDomain.ProcessExit += Stop;
            }
        }

        private static void Stop(object sender, EventArgs e)
        {
            lock (sync_)
            {
                if (!xvfb_.HasExited)
                    xvfb_.Kill();
            }
        }
    }
}
