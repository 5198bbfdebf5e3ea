namespace NORROTO
{
    /// <summary>
    /// Положение значка подписи в строке списка вложений и подписавший сертификат
    /// </summary>
    class SignerToAttachment : ISignerToAttachment
    {
        public System.Drawing.Rectangle Rectangle { get; set; }
        public System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate { get; set; }
        public int ItemIndex { get; set; }
    }
}
