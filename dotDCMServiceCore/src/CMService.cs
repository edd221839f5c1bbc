using System.ServiceProcess;
using DotDcmLib;

namespace dotDCMServiceCore
{
    /// <summary>
    /// Service host of CMServiceCore: the service control manager (or mono-service) starts,
    /// stops, pauses and resumes it.
    /// </summary>
    public class CMService : ServiceBase
    {
        public CMService()
        {
            ServiceName = Constants.DcmServiceName;
            CanPauseAndContinue = true;
        }

        protected override void OnStart(string[] args)
        {
            // The report's charts, made on the ticks' pool threads, must leave no unpumped context there for Mono's HTTP requests to wait on.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            CMServiceCore.Instance.Start();
        }

        protected override void OnStop()
        {
            CMServiceCore.Instance.Stop();
        }

        protected override void OnPause()
        {
            CMServiceCore.Instance.Pause();
        }

        protected override void OnContinue()
        {
            CMServiceCore.Instance.Resume();
        }

        static void Main()
        {
            ServiceBase.Run(new CMService());
        }
    }
}
