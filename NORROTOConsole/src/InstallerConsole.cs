using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using log4net;

namespace NORROTO
{
    /// <summary>
    /// Makes installer tools run this class during install and uninstall.
    /// </summary>
    [RunInstaller(true)]
    public class InstallerConsole : Installer
    {
        private const string m_ProgId = "NORROTO.Attachment";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public InstallerConsole() : base()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Здесь Вы можете записать пользовательские действия, которые приводят к выполнению установки. 
        /// </summary>
        /// <param name="savedState">Состояние программы, сохраняемое при вызове Install, Commit, Rollback или Uninstall.</param>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);

            // The assembly holding Program is the executable registered to open the files.
            var path = typeof(Program).Assembly.Location;

            var fi = new FileInfo(path);
            // The icon is expected next to the executable.
            var icoPath = fi.Directory + "\\document.ico";

            // The same ProgId is passed to DeAssociate, so uninstall removes exactly this
            // registration.
            FileAssociation.Associate(EncryptedFileExtension, m_ProgId, "Зашифрованный документ КриптоВеб", icoPath, path);
        }

        protected override void OnAfterUninstall(IDictionary savedState)
        {
            FileAssociation.DeAssociate(EncryptedFileExtension, m_ProgId);
            base.OnAfterUninstall(savedState);
        }

        /// <summary>
        /// Returns the text from the last dot, so ".p7s.p7m" gives ".p7m"; a string whose only dot
        /// is the first character is returned whole.
        /// </summary>
        string EncryptedFileExtension
        {
            get
            {
                var ext = ".p7s.p7m";
                var i = ext.LastIndexOf('.');
                if (i == 0)
                {
                    return ext;
                }
                var res = ext.Substring(i);
                return res;
            }
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
