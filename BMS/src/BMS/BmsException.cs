using System;

namespace BMS
{
    /// <summary>
    /// The exception raised when adapter or battery state differs from what the caller expects,
    /// such as a changed USB connection.
    /// </summary>
    public partial class BmsException : ApplicationException
    {
    }
}
