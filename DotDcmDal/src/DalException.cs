using System;

namespace DotDcmDal
{
    /// <summary>
    /// A failure of the data access layer.
    /// </summary>
    public class DalException : Exception
    {
        public DalException(string message) : base(message) { }
        public DalException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The DAL was used before Init() succeeded.
    /// </summary>
    public class DalNotInitializedException : DalException
    {
        public DalNotInitializedException(string message) : base(message) { }
        public DalNotInitializedException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The database server refused the login.
    /// </summary>
    public class DalLoginFailException : DalException
    {
        public DalLoginFailException(string message) : base(message) { }
        public DalLoginFailException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The database server could not be reached.
    /// </summary>
    public class DalCannotFindServerException : DalException
    {
        public DalCannotFindServerException(string message) : base(message) { }
        public DalCannotFindServerException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The database or its tables could not be created.
    /// </summary>
    public class CreateTableDalException : DalException
    {
        public CreateTableDalException(string message) : base(message) { }
        public CreateTableDalException(string message, Exception innerException) : base(message, innerException) { }
    }
}
