namespace WEB.Client.API
{
    using NORROTO.Kernel;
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
    [XmlInclude(typeof(ServiceDocDetails))]
    public partial class ServiceDoc : ServiceDocBase, NORROTO.Kernel.IServiceDoc
    {
        private bool toSignField;

        private bool signedField;

        public bool ToSign
        {
            get
            {
                return this.toSignField;
            }
            set
            {
                this.toSignField = value;
            }
        }

        public bool Signed
        {
            get
            {
                return this.signedField;
            }
            set
            {
                this.signedField = value;
            }
        }
    }
}
