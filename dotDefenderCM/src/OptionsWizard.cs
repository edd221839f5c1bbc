/*
 * Runs the options wizard as a chain of six modal pages in a fixed order: welcome, system e-mail,
 * application e-mail, SMTP, SQL Server and finish. The constructor creates the pages, gives the
 * finish page references to the four settings pages, and pre-fills those pages from registry
 * values, including a parse of the stored connection string. ShowDialog then shows one page at a
 * time and moves the index according to each page's PropertyResult until a page reports Cancel or
 * Apply. Each time Next is chosen on the system e-mail page, its To and From values are copied to
 * the SMTP page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DotDcmLib;
using DotDcmBusinessObjects;

namespace dotDefenderCM
{
    #region OptionsWizard

    /// <summary>
    /// This is the SMTP Options wizard.
    /// </summary>
    public sealed class OptionsWizard
    {
        #region Public Members
        /// <summary>
        /// The order pages are added is the order ShowDialog walks through them, so Next and Back
        /// move by list position.
        /// </summary>
        public OptionsWizard()
        {
            pages_ = new List<FormWizardPage>();
            pages_.Add(new FormOptionsWizardPageWelcome());
            pages_.Add(pageSystemMail_ = new FormOptionsWizardPageSystemEmail());
            pages_.Add(pageApplicationMail_ = new FormOptionsWizardPageApplicationMail());
            pages_.Add(pageSmtp_ = new FormOptionsWizardPageSmtp());
            pages_.Add(pageSqlServer_ = new FormOptionsWizardPageSqlServer());
            // The finish page gets the same page objects the wizard keeps, so it can read whatever
            // the user entered on them.
            pages_.Add(new FormOptionsWizardPageFinish(pageApplicationMail_, pageSqlServer_, pageSmtp_, pageSystemMail_));
            // Init page variables values with data from registry:

            string username = RegUtil.GetStringValueDecrypted(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_USER);
            string password = RegUtil.GetStringValueDecrypted(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_PASSWORD);
            // Authentication is switched on whenever either a stored user name or a stored
            // password is non-empty.
            pageSmtp_.Authentication = ((username != null && username.Length > 0) || (password != null && password.Length > 0));
            pageSmtp_.HostName = RegUtil.GetStringValue(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_IP);
            pageSmtp_.Port = RegUtil.GetIntValue(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_PORT);
            // A port of 0 is read as "not configured" and replaced by the GUI's default SMTP port.
            if (pageSmtp_.Port == 0)
            {
                pageSmtp_.Port = GuiConfig.Instance.SmtpDefaultPort;
            }
            pageSmtp_.UserName = username;
            pageSmtp_.UserPassword = password;
            // SSL is on only when the stored value is exactly 1; any other value, including 0,
            // means off.
            pageSmtp_.UseSsl = (RegUtil.GetIntValue(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_USESLL) == 1) ? true : false;

            pageSystemMail_.To = RegUtil.GetStringValue(Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH, Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_TO);
            pageSystemMail_.From = RegUtil.GetStringValue(Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH, Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_FROM);

            pageApplicationMail_.To = RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_TO);
            pageApplicationMail_.From = RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_FROM);
            pageApplicationMail_.Subject = RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_SUBJECT);
            pageApplicationMail_.Priority = RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_PRIORITY);

            // A missing or empty stored priority falls back to the GUI's default e-mail priority.
            if ((pageApplicationMail_.Priority == null) || (pageApplicationMail_.Priority.Length == 0))
            {
                pageApplicationMail_.Priority = DotDcmBusinessObjects.GuiConfig.Instance.EmailDefaultPriority;
            }
            // Defaults to 0 first, so the page has a value when no connection string is stored or
            // it has no Trusted_Connection token.
            pageSqlServer_.DatabaseAuthentication = 0;
            string connString = RegUtil.GetStringValueDecrypted(Constants.DATABASE_REG_PATH, Constants.DATABASE_REG_KEY_CONNECTIONSTRING);
            if (connString != null)
            {
                // Parses the format written by Helper.BuildConnectionString. Tokens are matched
                // with Contains in this order, so the Server check wins for any token containing
                // "Server". Only the text between the first and second '=' is kept, except for the
                // password, which keeps everything after the first '='. A token with no '=' makes index [1] throw.
                string[] tokens = connString.Split(new char[] { ';' });
                foreach (string token in tokens)
                {
                    if (token.Contains("Server")) 
                    {
                        string[] server = token.Split(new char[] { '=' });
                        pageSqlServer_.DatabaseServerName = server[1];
                    } else if (token.Contains("UID"))
                    {
                        string[] uid = token.Split(new char[] { '=' });
                        pageSqlServer_.DatabaseLogin = uid[1];
                    } else if (token.Contains("PWD"))
                    {
                        string[] pwd = token.Split(new char[] { '=' }, 2);
                        pageSqlServer_.DatabasePassword = pwd[1];
                    } else if (token.Contains("Trusted_Connection"))
                    {
                        string[] trust = token.Split(new char[] { '=' });
                        // "True" maps to 0 and any other text, such as "False", maps to 1. Since
                        // BuildConnectionString writes True only for WindowsNT, 0 corresponds to
                        // Windows authentication here.
                        if (trust[1] == "True") {
                            pageSqlServer_.DatabaseAuthentication = 0;
                        } else
                        {
                            pageSqlServer_.DatabaseAuthentication = 1;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The choice a page reports when it closes, which ShowDialog uses to move backward or
        /// forward or to finish.
        /// </summary>
        public enum PropertyResult
        {
            Cancel = 0,
            Next = 1,
            Back = 2,
            Apply = 3
        };

        /// <summary>
        /// Always starts at the first page. Back steps the index down and Next steps it up; only
        /// Cancel and Apply end the loop, and they give DialogResult.Cancel and DialogResult.OK.
        /// </summary>
        public DialogResult ShowDialog()
        {
            DialogResult res = DialogResult.None;
            pageIndex_ = 0;
            bool bDone = false;
            while (bDone == false)
            {
                pages_[pageIndex_].ShowDialog();
                if (PropertyResult.Back == pages_[pageIndex_].Result)
                {
                    --pageIndex_;
                    continue;
                }
                else if (PropertyResult.Next == pages_[pageIndex_].Result)
                {
                    // The copy runs on every Next from this page, so the SMTP page always holds
                    // the system addresses last entered, even after going back and changing them.
                    if (pages_[pageIndex_] is FormOptionsWizardPageSystemEmail)
                    {
                        pageSmtp_.To = pageSystemMail_.To;
                        pageSmtp_.From = pageSystemMail_.From;
                    }
                    ++pageIndex_;
                    continue;
                }
                else if (PropertyResult.Cancel == pages_[pageIndex_].Result)
                {
                    bDone = true;
                    res = DialogResult.Cancel;
                    continue;
                }
                else if (PropertyResult.Apply == pages_[pageIndex_].Result)
                {
                    bDone = true;
                    res = DialogResult.OK;
                    continue;
                }
                else
                {
                    continue;
                }
            }
            return res;
        }
        #endregion

        #region Private Members
        private readonly FormOptionsWizardPageSmtp pageSmtp_;
        private readonly FormOptionsWizardPageSystemEmail pageSystemMail_;
        private readonly FormOptionsWizardPageApplicationMail pageApplicationMail_;
        private readonly FormOptionsWizardPageSqlServer pageSqlServer_;
        private int pageIndex_;
        private readonly List<FormWizardPage> pages_;

        #endregion
    }  // End of OptionsWizard.

    #endregion
}
