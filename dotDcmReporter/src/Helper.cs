namespace dotDcmReporter
{
    /// <summary>
    /// The reporter's access to the process-wide log (Helper.Instance.Log).
    /// </summary>
    public class Helper
    {
        private static readonly Helper instance_ = new Helper();

        public static Helper Instance
        {
            get { return instance_; }
        }

        public Bravinia.Logger.LogManager Log
        {
            get { return Bravinia.Logger.LogManager.Instance; }
        }
    }
}
