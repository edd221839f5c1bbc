using System;
using DotDcmBusinessObjects.Enums;

namespace DotDcmBusinessObjects
{
    /// <summary>
    /// A Notification Profile for the DotDcm console.
    /// 
    /// Holds the addresses, subject and options used when sending
    /// notification email.
    /// 
    /// </summary>

    public class NotificationProfile : ICloneable
    {
        #region Declarations, etc
        private const Boolean DEFAULT_SEND_AS_ATTACHMENT = false;      // the default for an attachment being included in the email
        private const EmailPriority DEFAULT_EMAIL_PRIORITY = EmailPriority.Normal; // the default prority to send email

        int m_Id;// The id for this NotificationProfile
        String m_To;// The name of the mail recipient - the person to whom the email is sent
        String m_From;// The mail sender - the person doing the sending, or from whom the email is being sent
        String m_Subject;// The subject that will appear in the sent mail
        Boolean m_SendAsAttachment;// Whether the sent mail will be sent as an attachment or not
        EmailPriority m_Priority;// The email priority
        #endregion

        #region Public Methods
        /// <summary>
        /// Get the 'To' email address
        /// 
        /// The string is of the form: {email-address[,email-address]}, so a list of email 
        /// addresses separated by commas can be used, e.g. a team of administrators in
        /// which each administrator would want a copy of the email for an attack event, 
        /// an inclusion exception, an exclusion exception, a response code et al.
        /// 
        /// </summary>
        public string To
        {
            get { return m_To; }
            set { m_To = value; }
        }

        public string From
        {
            get { return m_From; }
            set { m_From = value; }
        }

        public string Subject
        {
            get { return m_Subject; }
            set { m_Subject = value; }
        }

        public Boolean SendAsAttachment
        {
            get { return m_SendAsAttachment; }
            set { m_SendAsAttachment = value; }
        }

        public EmailPriority Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        public Int32 Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        public NotificationProfile()
        {
            // This NA is overwritten below, so a new profile always starts at Normal priority.
            m_Priority = EmailPriority.NA;

            m_Id = 0;
            m_To = String.Empty;
            m_From = String.Empty;
            m_Subject = String.Empty;
            // Uses a literal Normal rather than DEFAULT_EMAIL_PRIORITY, which holds the same
            // value.
            m_Priority = EmailPriority.Normal;
            m_SendAsAttachment = DEFAULT_SEND_AS_ATTACHMENT;
        }

        /// <summary>
        /// Return the member type from the given string.
        /// </summary>
        /// <param name="priority">The input string</param>
        /// <returns>The member enum</returns>
        public static EmailPriority GetPriorityFromString(String priority)
        {
            // The comparison is exact and case-sensitive against the enum names. Null, "high" or
            // any other text yields NA.
            if (EmailPriority.High.ToString().Equals(priority))
            {
                return EmailPriority.High;
            }

            if (EmailPriority.Low.ToString().Equals(priority))
            {
                return EmailPriority.Low;
            }

            if (EmailPriority.Normal.ToString().Equals(priority))
            {
                return EmailPriority.Normal;
            }

            return EmailPriority.NA;
        }
        
        #endregion

        #region Implementation Of ICloneable

        /// <summary>
        /// Perform a copy of this notification profile.
        /// </summary>
        /// <returns>A copy</returns>
        public Object Clone()
        {
            // Every member is copied. The strings are immutable, so the copy can be changed
            // independently of the original.
            NotificationProfile cloned = new NotificationProfile();

            cloned.Id = this.m_Id;
            cloned.From = this.m_From;
            cloned.To = this.m_To;
            cloned.Priority = this.m_Priority;
            cloned.Subject = this.m_Subject;
            cloned.SendAsAttachment = this.m_SendAsAttachment;
            
            return cloned;
        }
        #endregion
    }
}
