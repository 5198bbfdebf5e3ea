/*
 * Runs named maintenance commands for the console program. A single command-line word is matched
 * against the method names in a delegate table that is built on first use, and the matching method
 * runs between debug log markers. The commands delete a per-user message folder, edit settings,
 * report system information to a temp file or the console, open the log folder, or open a web page
 * in Internet Explorer. Invoke returns false when nothing matches, so the caller can treat the
 * word as a file path instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using log4net;
using System.Linq;
using NORROTO.ActiveX;

namespace NORROTO
{
    internal class CmdHelper
    {
        private static ILog log = LogManager.GetLogger(typeof(CmdHelper));

        static void ClearMessages()
        {
            // Deletes the "NORROTOActiveX" folder under the user's Personal (Documents) folder
            // together with all its files and subfolders; if the folder is absent nothing happens.
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NORROTOActiveX");
            log.DebugFormat("  in dir \"{0}\"", dir);
            if (Directory.Exists(dir))
            {
                var di = new DirectoryInfo(dir);
                di.Delete(true);
            }
        }

        private static void EditSettings()
        {
            var form = new ActiveX.Base();
            // Settings are loaded into the new Base instance before the form opens, so the form
            // starts from the stored values.
            form.SafeLoadSettings();
            SettingsForm.EditSettings(form);
        }

        static void TraceSystem()
        {
            var fpath = Path.Combine(Path.GetTempPath(), "norroto_activex_sysinfo.txt");
            // The report always goes to the same temp file; StreamWriter with a path creates the
            // file or truncates it, so each run replaces the previous report.
            using (var writer = new StreamWriter(fpath))
            {
                try
                {
                    TraceHelper.WriteSystemInfo(writer);
                }
                catch (Exception ex)
                {
                    // On failure the exception message is appended after whatever was already
                    // written, so a partial report still opens.
                    log.Error("can not write system info", ex);
                    writer.WriteLine();
                    writer.WriteLine("catched exception : " + ex.Message);
                }
            }
            if (!string.IsNullOrEmpty(fpath))
            {
                log.DebugFormat("      открываю файл c информацией о системе \"{0}\"..", fpath);
                // With the .NET Framework default of shell execution, starting a file path opens
                // it in the program associated with ".txt".
                var p = new System.Diagnostics.Process();
                p.StartInfo.FileName = fpath;
                p.Start();
            }
        }

        static void TraceSystemConsole()
        {
            TraceHelper.WriteSystemInfo(Console.Out);
        }
        static void OpenLogs()
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                @"Selnoria\NORROTOActiveX\logs");
            var p = new System.Diagnostics.Process();
            p.StartInfo.FileName = dir;
            p.Start();
        }

        static void OpenUrl(string url)
        {
            Process.Start("iexplore.exe", url);
        }
        static void OpenUrlCryptoweb()
        {
            OpenUrl("https://product.example");
        }
        static void OpenUrlCryptowebDemo()
        {
            OpenUrl("http://demo.product.example");
        }

        /// <summary>
        /// Command names are exactly these method names, compared case-sensitively by Invoke, so
        /// renaming a method renames its command. For example, "OpenLogs" runs, but "openlogs" does
        /// not match and is treated as a file path.
        /// </summary>
        private static Action[] actions
        {
            get
            {
                if (_actions == null)
                {
                    _actions = new Action[]
                    {
                        ClearMessages,
                        EditSettings,
                        TraceSystem,
                        TraceSystemConsole,
                        OpenLogs,

                        OpenUrlCryptoweb,
                        OpenUrlCryptowebDemo,
                    };
                }
                return _actions;
            }
        }

        public static bool Invoke(string name)
        {
            var action = actions.FirstOrDefault(a => a.Method.Name == name);
            if (action == null)
            {
                return false;
            }

            log.Debug(name + " {");
            // Exceptions from the action are not caught here, so the closing marker is logged only
            // when the action completes.
            action();
            log.Debug(name + " }");

            return true;
        }

        private static Action[] _actions = null;
    }
}
