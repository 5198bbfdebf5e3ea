namespace WEB.Client.API {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentWithContent))]
    public partial class AttachmentContent {
        
        private byte[] contentField;
        
        private string fileNameField;
        
        public void ReadContent(string fullFilePath) {
            this.Content = System.IO.File.ReadAllBytes(fullFilePath);
        }
        
        public void WriteContent(string dir_path) {
            string baseDir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(dir_path) ? "." : dir_path);
            string target = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, this.FileName));
            string prefix = baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)
                ? baseDir
                : baseDir + System.IO.Path.DirectorySeparatorChar;
            if (!target.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("File name points outside of the target directory.", "dir_path");
            System.IO.File.WriteAllBytes(target, this.Content);
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
    }
}
