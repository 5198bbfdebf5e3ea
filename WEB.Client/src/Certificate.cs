namespace WEB.Client.API
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.8.3761.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlInclude(typeof(CertificateDetails))]
    [XmlInclude(typeof(CertificateToEncrypt))]
    public partial class Certificate : UserBase, NORROTO.Kernel.ICertificate
    {

        private byte[] rawDataField;

        [XmlElement(DataType = "base64Binary")]
        public byte[] RawData
        {
            get
            {
                return this.rawDataField;
            }
            set
            {
                this.rawDataField = value;
            }
        }
    }
}
