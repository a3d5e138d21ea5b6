/*
 * Gives BmsException a message-only constructor and a protected serialization constructor, both
 * passing straight to ApplicationException.
 */
namespace BMS
{
    using System;
    using System.Runtime.Serialization;

    public partial class BmsException : ApplicationException
    {
        public BmsException(string msg) : base(msg)
        {
        }

        protected BmsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
