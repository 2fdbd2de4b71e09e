namespace FenneMex.Util.QrCode
{
    /// <summary>
    /// Text of a scanned QR code: "&lt;type&gt;;&lt;code&gt;", where type is the number of an
    /// EQrCodeType and code is what that type needs (for Auth see CodiceSessione), e.g. "4;a1b2c3;1.1".
    /// A number that is no EQrCodeType gives Unknown.
    /// </summary>
    public class SQrCode
    {
        private const char Separatore = ';';

        private readonly bool _isValid;

        public EQrCodeType Type { get; private set; }
        public string Code { get; private set; }

        public SQrCode(string qrCode)
        {
            Type = EQrCodeType.Unknown;
            Code = string.Empty;

            var parti = (qrCode ?? string.Empty).Split(new[] { Separatore }, 2);
            if (parti.Length == 2 && int.TryParse(parti[0], out int tipo) && parti[1].Length > 0)
            {
                Type = System.Enum.IsDefined(typeof(EQrCodeType), tipo) ? (EQrCodeType)tipo : EQrCodeType.Unknown;
                Code = parti[1];
                _isValid = true;
            }
        }

        public bool IsValid()
        {
            return _isValid;
        }
    }
}
