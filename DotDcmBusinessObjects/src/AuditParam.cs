using System;

namespace DotDcmBusinessObjects
{
    /// <summary>
    /// AuditParam object holding a key/value pair of an audit history entry.
    /// </summary>
    public sealed class AuditParam : ICloneable
    {
        #region Member Variables

        private int id_;
        private int auditHistoryId_;
        private string key_;
        private string value_;
        #endregion

        #region Constructors

        /// <summary> 
        /// Initializes a new instance of the AuditParam class.
        /// </summary>
        public AuditParam()
        {
            Id = 0;
            AuditHistoryId = 0;
            // Empty strings rather than null, so Equals, ToString and GetHashCode can run on a
            // default instance.
            Key = string.Empty;
            Value = string.Empty;
        }

        /// <summary> 
        /// Initializes a new instance of the AuditParam class.
        /// </summary>
        public AuditParam(string key, string value)
        {
            // Id and AuditHistoryId stay 0, and a null key or value is stored as given.
            Key = key;
            Value = value;
        }
        #endregion

        #region Public Properties


        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id
        {
            get { return id_; }
            set { id_ = value; }
        }


        /// <summary>
        /// Gets or sets the AuditHistoryId.
        /// </summary>
        /// <value>The AuditHistoryId.</value>
        public int AuditHistoryId
        {
            get { return auditHistoryId_; }
            set { auditHistoryId_ = value; }
        }


        /// <summary>
        /// Gets or sets the Key.
        /// </summary>
        /// <value>The Key.</value>
        public string Key
        {
            get { return key_; }
            set { key_ = value; }
        }


        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
        /// <value>The Value.</value>
        public string Value
        {
            get { return value_; }
            set { value_ = value; }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Determines whether two AuditParam objects are equal.
        /// </summary>
        /// <param name="obj">An AuditParam instance to compare to.</param>
        /// <returns>
        ///   <c>true</c> if both AuditParam objects have matching property values; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            bool rv = true;

            if (rv && obj == null)
            {
                rv = false;
            }
            if (rv)
            {

                // Any other type gives null here and compares unequal. The class is sealed, so no
                // subclass can make the comparison one-sided.
                AuditParam x = obj as AuditParam;
                if (x == null)
                {
                    rv = false;
                }
                else
                {

                    // Key and Value must be non-null on this instance, because Equals is called on
                    // them.
                    rv = Id == x.Id &&
                        AuditHistoryId == x.AuditHistoryId &&
                        Key.Equals(x.Key) &&
                        Value.Equals(x.Value);
                }
            }

            return rv;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder_
                = new System.Text.StringBuilder("AuditParam:");


            // Gives e.g. "AuditParam: Id: 5 AuditHistoryId: 7, Key: user, Value: bob". Editing
            // this format also changes GetHashCode.
            stringBuilder_.AppendFormat(" {0}: {1}", "Id", Id.ToString());
            stringBuilder_.AppendFormat(" {0}: {1}", "AuditHistoryId", AuditHistoryId.ToString());
            stringBuilder_.AppendFormat(", {0}: {1}", "Key", Key.ToString());
            stringBuilder_.AppendFormat(", {0}: {1}", "Value", Value.ToString());


            return stringBuilder_.ToString();
        }

        /// <summary>
        /// GetHashCode override.
        /// </summary>
        /// <returns>GetHashCode</returns>
        public override int GetHashCode()
        {
            // The hash is built from ToString, so objects that are equal by Equals get the same
            // hash. Changing any property changes the hash, so don't mutate an instance while it
            // is a key in a hash set or dictionary.
            return ToString().GetHashCode();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A cloned AuditParam instance.</returns>
        public object Clone()
        {
            AuditParam newInstance = new AuditParam();

            // Copies every field, including Id, so the clone equals the original. The strings are
            // shared, which is fine because strings are immutable.
            newInstance.Id = Id;
            newInstance.AuditHistoryId = AuditHistoryId;
            newInstance.Key = Key;
            newInstance.Value = Value;

            return newInstance;
        }

        #endregion


    }
}
