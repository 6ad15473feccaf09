using System;

namespace TalroDor.Web.Common.Exceptions
{
    /// <summary>
    /// Raised by the web site's shared code when a request breaks one of its rules; the message
    /// is meant for the user.
    /// </summary>
    public class CombatWebCommonException : Exception
    {
        public CombatWebCommonException(string message) : base(message)
        {

        }
    }
}
