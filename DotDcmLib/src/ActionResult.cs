using System;

namespace DotDcmLib
{
    /// <summary>
    /// Holds the outcome of an action together with its error text and output buffer.
    /// </summary>
    public struct ActionResult
    {
        #region Instance Members
        private readonly bool isOk_;
        private readonly string error_;
        private readonly string buffer_;

        #endregion
        public string Buffer { get { return buffer_; } }
        public bool IsOk { get { return isOk_; } }
        public string Error { get { return error_; } }

        /// <summary>
        /// Immutable once built; a default instance has IsOk false and null Error and Buffer.
        /// </summary>
        public ActionResult(bool isOk, string error, string buffer)
        {
            isOk_ = isOk;
            error_ = error;
            buffer_ = buffer;
        }
    } // ActionResult
} // namespace DotDcmLib
