using System;

namespace FenneMex.Exceptions
{
    /// <summary>
    /// Raised when the cloud agenda or support service cannot be reached. The message is shown to the user.
    /// </summary>
    public class AgendaException : Exception
    {
        public AgendaException(string message) : base(message)
        {
        }
    }
}
