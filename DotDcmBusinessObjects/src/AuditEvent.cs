using System;
using System.Text;

namespace DotDcmBusinessObjects
{
    /// <summary>
    /// AuditEvent
    /// </summary>
    public sealed class AuditEvent : ICloneable
    {
        private int id_;
		/// <summary>
		/// unique audit event id
		/// </summary>
        public int Id
        {
            get { return id_; }
            set { id_ = value; }
        }

        private string name_;
        /// <summary>
        /// Name of the event
        /// </summary>
        public string Name
        {
            get { return name_; }
            set { name_ = value; }
        }

        private string description_;
        /// <summary>
        /// Description of the event
        /// </summary>
        public string Description
        {
            get { return description_; }
            set { description_ = value; }
        }

        /// <summary>
        /// c'tor
        /// </summary>
        public AuditEvent()
        {
            Id = 0;
            Name = string.Empty;
            Description = string.Empty;
        }

        /// <summary>
        /// Tests if two AuditEvents are equal
        /// 
        /// Comparison is based on the members of the classes. All member
        /// values must be identical.
        /// </summary>
        /// <param name="obj">The object to compare with the current AuditEvent object</param>
        /// <returns>
        /// <c>true</c> if the specified Object is equal to the current AuditEvent object
        /// <c>false</c> otherwise
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality requires the same Id, Name and Description. Name and Description must be
            // non-null, because their Equals is called directly.
            bool isEqual = true;

            // test basic requirements first
            if (isEqual && obj == null)
                isEqual = false;

            if (isEqual)
            {
                AuditEvent o = obj as AuditEvent;

                if (o == null)
                    isEqual = false;
                else
                {
                    isEqual = ( (Id == o.Id) &&
                                (Name.Equals(o.Name)) &&
                                (Description.Equals(o.Description)) );
                }
            }
            return isEqual;
        }

        /// <summary>
        /// Returns the hash code of the AuditEvent object
        /// </summary>
        /// <returns>
        /// A hash code that can be used to identify this instance
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is taken from ToString, which includes all three fields. Objects that are
            // equal under Equals therefore get the same hash.
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Returns the data of the AuditEvent object as a string
        /// </summary>
        /// <returns>
        /// A string form of the values in the AuditEvent object
        /// </returns>
        public override string ToString()
        {
            // Calls ToString on Name and Description, so a null value in either throws here.
            StringBuilder str = new StringBuilder("AuditEvent:");

            str.AppendFormat(" {0}: {1}", "Id", Id.ToString());
            str.AppendFormat(", {0}: {1}", "Name", Name.ToString());
            str.AppendFormat(", {0}: {1}", "Description", Description.ToString());

            return str.ToString();
        }

        /// <summary>
        /// Create a copy of this AuditEvent data
        /// </summary>
        /// <returns>A new object identical to the object used to create it</returns>
        public object Clone()
        {
            AuditEvent cloned = new AuditEvent();

            cloned.Id = Id;
            cloned.Name = Name;
            cloned.Description = Description;

            return cloned;
        }
    }
}
