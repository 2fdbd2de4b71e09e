using System;

namespace FenneMex.Exceptions
{
    /// <summary>
    /// Raised when a web login session cannot be authorised from the scanned code. The message is shown to the user.
    /// </summary>
    public class DravofenAuthException : Exception
    {
        public DravofenAuthException(string message) : base(message)
        {
        }
    }
}
