/*
 * Counts the servers of a single license type, split by operating mode. Every Increase or Decrease
 * method moves Total together with exactly one bucket, so Total stays equal to Protection +
 * Monitoring + Disabled + Other. The counts have no floor and go negative if decreases outnumber
 * increases.
 */
namespace DotDcmBusinessObjects
{
    public class LicenseTypeServersSummary
    {
        private string licenseType_;
        private int total_;
        private int protection_; 
        private int monitoring_; 
        private int disabled_;
        private int other_;
       
        /// <summary>
        /// All counters start at zero; the license type is fixed here, as it has no setter.
        /// </summary>
        public LicenseTypeServersSummary(string licenseType)
        {
            this.licenseType_ = licenseType;
            this.total_ = 0;
            this.protection_ = 0;
            this.monitoring_ = 0;
            this.disabled_ = 0;
            this.other_ = 0;
        }
        public void IncreaseProtection()
        {
            this.total_++;
            this.protection_++;
        }
        public void IncreaseMonitoring()
        {
            this.total_++;
            this.monitoring_++;
        }
        public void IncreaseDisabled()
        {
            this.total_++;
            this.disabled_++;
        }
        public void IncreaseOther()
        {
            this.total_++;
            this.other_++;
        }

        /// <summary>
        /// Example: after IncreaseProtection twice and DecreaseProtection once, Protection and
        /// Total are both 1.
        /// </summary>
        public void DecreaseProtection()
        {
            this.total_--;
            this.protection_--;
        }
        public void DecreaseMonitoring()
        {
            this.total_--;
            this.monitoring_--;
        }
        public void DecreaseDisabled()
        {
            this.total_--;
            this.disabled_--;
        }
        public void DecreaseOther()
        {
            this.total_--;
            this.other_--;
        }

        public string LicenseType
        {
            get { return this.licenseType_; }
        }
        public int Total
        {
            get { return this.total_; }
        }
        public int Protection
        {
            get { return this.protection_; }
        }
        public int Monitoring
        {
            get { return this.monitoring_; }
        }
        public int Disabled
        {
            get { return this.disabled_; }
        }
        public int Other
        {
            get { return this.other_; }
        }
    }
}
