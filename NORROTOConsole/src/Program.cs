/*
 * Decrypts and verifies the files passed on the command line, writes each result to the temp
 * folder and opens it with its associated program. Main first configures log4net from the config
 * file beside the executable, renaming the log file in memory. With no arguments it shows usage. A
 * single argument that names a CmdHelper command runs that command; any other arguments are taken
 * as encrypted file paths and handled one by one, so a failure on one file is reported and the
 * next file is still processed.
 */
using System;
using System.IO;
using System.Diagnostics;
using log4net;
using log4net.Config;
using System.Windows.Forms;
using System.Xml;

namespace NORROTO
{
    class Program
    {
        private static ILog log = LogManager.GetLogger(typeof(Program));

        const string txtCaption = "Расшифровка документов КриптоВеб";
        const string txtHelpMessage = "   Для использования укажите в качестве параметров\r\n         пути к файлам, которые хотите открыть.";

        /// <summary>
        /// Each logging helper writes to both the log and the console window.
        /// </summary>
        static void LogDebug(string msg)
        {
            log.Debug(msg);
            Console.WriteLine(msg);
        }
        static void LogError(string msg)
        {
            log.Error(msg);
            Console.WriteLine(msg);
        }

        static void LogDebugFormat(string msg, params object[] p)
        {
            log.DebugFormat(msg, p);
            Console.WriteLine(string.Format(msg, p));
        }

        static void DoOpenFile(string encryptedFilePath)
        {
            LogDebugFormat("    файл для расшифровки: \"{0}\"", encryptedFilePath);

            // The output name comes from the input's file name only, so the decrypted copy always
            // lands in the temp folder regardless of where the input lives.
            var decryptedFileName = BuildDecryptedFileName(Path.GetFileName(encryptedFilePath));

            var tempDir = Path.GetTempPath();
            var decryptedFilePath = Path.Combine(tempDir, decryptedFileName);
            LogDebugFormat("      расшифрованный файл : \"{0}\"", decryptedFilePath);

            var cr = Cryptography.Instance;
            // Exceptions from DecryptAndVerify propagate to DoDecrypt, which reports them per
            // file.
            cr.DecryptAndVerify(encryptedFilePath, decryptedFilePath);

            if (!string.IsNullOrEmpty(decryptedFilePath))
            {
                LogDebugFormat("      открываю расшифрованный файл \"{0}\"..", decryptedFilePath);
                var p = new System.Diagnostics.Process();
                p.StartInfo.FileName = decryptedFilePath;
                p.Start();
            }
        }

        static string BuildDecryptedFileName(string encryptedFileName)
        {
            // Examples traced through the cases: "report.docx.p7s.p7m" (in any letter case) gives
            // "report.docx"; "file" or "a.p7m" has fewer than three parts and gives
            // "file.decrypted" or "a.p7m.decrypted"; "doc.pdf.sig" has three parts and loses its
            // last extension, giving "doc.pdf".
            if (encryptedFileName.ToUpper().EndsWith(".p7s.p7m".ToUpper()))
            {
                return encryptedFileName.Substring(0, encryptedFileName.Length - ".p7s.p7m".Length);
            }
            var names = encryptedFileName.Split('.');
            var cnt = names.Length;
            if (cnt < 3)
            {
                return encryptedFileName + ".decrypted";
            }
            else if (cnt == 3)
            {
                return encryptedFileName.Substring(0, encryptedFileName.Length - names[cnt - 1].Length - 1);
            }
            else
            {
                // With four or more dot-separated parts the last two extensions are removed, so
                // "a.b.c.d" gives "a.b".
                var fn = encryptedFileName.Substring(0, encryptedFileName.Length - names[cnt - 1].Length - 1 - names[cnt - 2].Length - 1);
                return fn;
            }
        }

        static void SafeConfigureLog()
        {
            try
            {
                // QuietMode silences log4net's internal diagnostics, and the empty catch below
                // lets the program run on without logging if any step fails.
                log4net.Util.LogLog.QuietMode = true;
                var my_assembly_location = typeof(Program).Assembly.Location;
                var my_assembly_dir = Path.GetDirectoryName(my_assembly_location);
                var config_file_path = Path.Combine(my_assembly_dir, "log4net.config");
                // The process id is stored as the global "pid" property, which layouts in the
                // config can reference.
                log4net.GlobalContext.Properties["pid"] = Process.GetCurrentProcess().Id;
                var tid = System.Threading.Thread.CurrentThread.ManagedThreadId;
                using (var fs = new StreamReader(config_file_path))
                {
                    using (var xmlReader = new XmlTextReader(fs))
                    {
                        var doc = new XmlDocument();
                        doc.Load(xmlReader);
                        var fileNodes = doc.GetElementsByTagName("file");
                        if (fileNodes != null && fileNodes.Count > 0)
                        {
                            // The first file element's first attribute is taken as the log path.
                            // Its last four characters are cut off, and a trailing "AX" becomes
                            // "ConsoleApp.log", so "xAX.log" gives "xConsoleApp.log".
                            var fileNode = fileNodes[0];
                            // 1 атрибут - "value"
                            // определение полного пути к журналу
                            var old1 = fileNode.Attributes[0].Value;
                            var new1 = old1.Substring(0, old1.Length - 4);
                            if (new1.EndsWith("AX"))
                            {
                                new1 = new1.Substring(0, new1.Length - 2) + "ConsoleApp.log";
                            }
                            fileNode.Attributes[0].Value = new1;
                        }
                        // Configuration uses the modified in-memory document, so the config file
                        // on disk is left unchanged; the document needs a root element named
                        // "log4net".
                        log4net.Config.XmlConfigurator.Configure(doc["log4net"]);
                    }
                }
            }
            catch
            {
            }
        }
        static void DoUsage()
        {
            LogDebug("DoUsage {");

            LogError(txtHelpMessage);
            // The usage text goes to the log and console and is also shown in a message box.
            MessageBox.Show(txtHelpMessage, txtCaption);

            LogDebug("DoUsage }");
        }

        static void DoDecrypt(string[] args)
        {
            LogDebugFormat("  количество вложений для расшифровки: {0}", args.Length);

            // если переданы файлы - расшифровываем их
            foreach (var encryptedFilePath in args)
            {
                try
                {
                    DoOpenFile(encryptedFilePath);
                }
                catch (Exception ex)
                {
                    // The failure is logged with the file path, printed to the console, and then
                    // processing waits for Enter before showing a message box, so each failed file
                    // pauses until the user responds.
                    log.Error("Ошибка!!!", ex);
                    log.ErrorFormat("сбойный файл: \"{0}\"", encryptedFilePath);
                    Console.WriteLine(ex.Message);
                    Console.WriteLine(ex.StackTrace);
                    Console.ReadLine();
                    MessageBox.Show(ex.Message, txtCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            LogDebug("Расшифровка документа КриптоВеб завершена.");
        }

        static void Main(string[] args)
        {
            SafeConfigureLog();

            if (args.Length == 0)
            {
                DoUsage();
                return;
            }

            // A lone argument is tried as a command first; only if no command has that name is it
            // treated as a file, and two or more arguments are always files.
            if (args.Length != 1 || !CmdHelper.Invoke(args[0]))
            {
                DoDecrypt(args);
            }
        }
    }
}
