/*
 * This serializable value pair records whether the database is in use along with an error text.
 * Equality and hashing cover both fields.
 */
using System;
using System.Text;

namespace DotDcmLib
{
    /// <summary>
    /// Holds database utilization information.
    /// </summary>
    [Serializable]
    public struct DatabaseUtilization
    {
        #region Instance Members
        private bool inUse_;
        private string error_;

        #endregion
        public bool InUse { get { return inUse_; } set { inUse_ = value; } }
        public string Error { get { return error_; } set { error_ = value; } }

        public DatabaseUtilization(bool inUse, string error)
        {
            inUse_ = inUse;
            error_ = error;
        }
        public override bool Equals(object obj)
        {
            // For a struct, base.Equals is ValueType.Equals, which returns false for null or
            // another type, so the casts below only run on a DatabaseUtilization.
            bool rc = base.Equals(obj);

            if (rc)
            {
                rc = InUse == ((DatabaseUtilization)obj).InUse &&
                     string.Equals(Error, ((DatabaseUtilization)obj).Error);
            }

            return rc;
        }
        public override int GetHashCode()
        {
            // The hash comes from the ToString text, so values with equal InUse and Error hash
            // alike.
            return ToString().GetHashCode();
        }
        public override string ToString()
        {
            StringBuilder build = new StringBuilder();
            build.AppendFormat("InUse={0}", InUse);
            build.AppendFormat(", Error={0}", Error);
            return build.ToString();
        }
    }
}
