using System;

namespace FenneMex.Exceptions
{
    /// <summary>
    /// Raised when a scanned QR code is not valid or not recognised. The message is shown to the user.
    /// </summary>
    public class SQrCodeException : Exception
    {
        public SQrCodeException(string message) : base(message)
        {
        }
    }
}
