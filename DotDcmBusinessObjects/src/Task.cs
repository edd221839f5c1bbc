/*
 * Describes one scheduled job of a server: its interval, enabled flags, notification profile and
 * notification state, last run time and run status. The constructor picks defaults from the
 * TaskType and throws for any type it does not list, so every Task built here is AttackEvent,
 * ConfigurationChanges or Status. Clone rebuilds through that constructor with the same type, then
 * copies every field, and calls Clone on the NotificationProfile instead of sharing the reference.
 */
using System;
using DotDcmBusinessObjects.Enums;

namespace DotDcmBusinessObjects
{
    public class Task : System.ICloneable
    {
        #region Enums
        /// <summary>
        /// Stopped is an alias of Idle with the same value, so a stored status cannot tell the two
        /// apart and the two names compare equal.
        /// </summary>
        public enum StatusType
        {
            NA,
            Running,
            Idle,
            Stopped = Idle
        }
        #endregion

        #region Fields

        //It is the intent not to allow these values to be changed,
        //in order to prevent cases such as : Naive configurations that may result in server/site task scheduling explosion.
        private const bool DefaultTaskForce = false;

        //Globals defaults for task type Status.
        private const int DefaultScheduleStatus = 1;

        //Globals defaults for task type Configuration Changes.
        private const int DefaultScheduleConfiguration = 15;

        //Globals defaults for task type Attacks.
        private const int DefaultScheduleAttacks = 1;
        private const int DefaultScheduleAuditsStatus = 1;
        private const bool DefaultEnabledStatus = true;
        private const bool DefaultEnabledConfiguration = true;
        private const bool DefaultEnabledAttacks = true;
        private const bool DefaultEnabledAuditsStatus = true;

        /// <summary>
        /// Of these defaults, the constructor uses the first three, and only attack-event tasks
        /// start with notifications off.
        /// </summary>
        private const bool DefaultNotificationEnabledStatus = true;
        private const bool DefaultNotificationEnabledConfiguration = true;
        private const bool DefaultNotificationEnabledAttacks = false;
        private const bool DefaultNotificationEnabledAuditsStatus = false;

        private int m_Id;
        private TaskType m_Type;
        /// <summary>
        /// Interval count taken from the per-type defaults: 1 for Status and AttackEvent, 15 for
        /// ConfigurationChanges; the setter enforces no range.
        /// </summary>
        private int m_SchedlueEvery;
        private bool m_Enabled;

        private long m_NotificationDate;
        private NotificationStatusType m_NotificationStatus;
        private bool m_NotificationEnabled;
        /// <summary>
        /// Created fresh in the constructor; the setter accepts any value, and Clone calls Clone on
        /// it, so a null here makes Clone throw.
        /// </summary>
        private NotificationProfile m_Notification;

        private long m_LastRun;
        private StatusType m_Status;

        private bool m_Force;
        #endregion Fields

        #region Properties
        public int Id { get { return m_Id; } set { m_Id = value; } }
        public TaskType Type { get { return m_Type; } set { m_Type = value; } }
        public int SchedlueEvery { get { return m_SchedlueEvery; } set { m_SchedlueEvery = value; } }
        public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public long NotificationDate { get { return m_NotificationDate; } set { m_NotificationDate = value; } }
        public NotificationStatusType NotificationStatus { get { return m_NotificationStatus; } set { m_NotificationStatus = value; } }
        public bool NotificationEnabled { get { return m_NotificationEnabled; } set { m_NotificationEnabled = value; } }
        public NotificationProfile Notification { get { return m_Notification; } set { m_Notification = value; } }
        
        public long LastRun { get { return m_LastRun; } set { m_LastRun = value; } }
        public StatusType Status { get { return m_Status; } set { m_Status = value; } }
        public bool Force { get { return m_Force; } set { m_Force = value; } }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Example: new Task(TaskType.ConfigurationChanges) is enabled, scheduled every 15, with
        /// notifications on; new Task(TaskType.NA) throws NotImplementedException before the shared
        /// fields below are set.
        /// </summary>
        public Task(TaskType type)
        {
            this.m_Type = type;

            this.m_Id = 0;
            switch (type)
            {
                case TaskType.AttackEvent:
                    this.m_Enabled = DefaultEnabledAttacks;
                    this.m_SchedlueEvery = DefaultScheduleAttacks;
                    this.m_NotificationEnabled = DefaultNotificationEnabledAttacks;
                    break;
                case TaskType.ConfigurationChanges:
                    this.m_Enabled = DefaultEnabledConfiguration;
                    this.m_SchedlueEvery = DefaultScheduleConfiguration;
                    this.m_NotificationEnabled = DefaultNotificationEnabledConfiguration;
                    break;
                case TaskType.Status:
                    this.m_Enabled = DefaultEnabledStatus;
                    this.m_SchedlueEvery = DefaultScheduleStatus;
                    this.m_NotificationEnabled = DefaultNotificationEnabledStatus;
                    break;
                default:
                    throw new System.NotImplementedException(string.Format("Unknown task type: {0}", type));
            }
            // These settings are the same for every type; Id is set to zero above, and
            // NotificationDate and LastRun keep their zero default.
            this.m_NotificationStatus = NotificationStatusType.NA;
            this.m_Notification = new NotificationProfile();
            this.m_Force = DefaultTaskForce;
            this.m_Status = StatusType.NA;
        }
        #endregion //Constructors

        #region ICloneable Members

        public object Clone()
        {
            // Built with this task's current Type, so a task whose Type was later set to NA throws
            // here; the type defaults are then overwritten by the copies below.
            Task newTask = new Task(this.m_Type);
            newTask.Id = this.m_Id;
            newTask.SchedlueEvery = this.m_SchedlueEvery;
            newTask.Enabled = this.m_Enabled;
            newTask.NotificationDate = this.m_NotificationDate;
            newTask.NotificationStatus = this.m_NotificationStatus;
            newTask.NotificationEnabled = this.m_NotificationEnabled;
            newTask.Notification = (NotificationProfile)this.m_Notification.Clone();
            newTask.LastRun = this.m_LastRun;
            newTask.Status = this.Status;
            newTask.Force = this.Force;
            return newTask;
        }

        #endregion
    }
}
