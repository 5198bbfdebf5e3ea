/*
 * Starts the built program under Mono as a child process, inside a sandbox per test, and checks
 * what it shows and logs at start-up. The constructor prepares the sandbox: a home folder, a
 * notepad.exe shell script, and a saved copy of the .exe.config. Start records the X windows that
 * already exist and then launches the program with that environment, after which WindowNames, Log,
 * WaitFor and InOrder observe it by polling. Dispose stops the process if it is still running,
 * restores the .exe.config and deletes the sandbox. One test instead calls the program's entry
 * point in-process through reflection to check its single-instance lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// NORROTO.exe run as the program, from the tests' folder (with its config and the shipped
    /// database): its own HOME (settings and log under ~/.config/SelnoRia/NORROTO), a PATH with a
    /// notepad.exe that writes down its arguments, the tests' display. The windows it shows are read
    /// from the X server (xwininfo). Under Mono the start-up ends at the sign-in, a WPF window.
    /// </summary>
    public class StartTests : IDisposable
    {
        /// <summary>
        /// The folder is created here, at once, because the constructor writes the notepad script
        /// into it.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "start" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// The program is looked for beside the test assembly, together with its .exe.config and
        /// the NORROTO.mdb the tests copy.
        /// </summary>
        readonly string exe = Path.Combine(Path.GetDirectoryName(typeof(StartTests).Assembly.Location), "NORROTO.exe");
        readonly string home, settings, exeConfig;
        Process process;
        /// <summary>
        /// X window ids that existed just before Start; WindowNames drops these to tell the
        /// program's windows from the rest of the display.
        /// </summary>
        HashSet<string> before;

        public StartTests()
        {
            home = Path.Combine(dir, "home");
            settings = Path.Combine(Directory.CreateDirectory(Path.Combine(home, ".config")).FullName, "SelnoRia", "NORROTO");
            // The program writes the moved log path back into its .exe.config: put it back afterwards.
            exeConfig = File.ReadAllText(exe + ".config");
            // A shell script named notepad.exe that writes each of its arguments on its own line
            // to notepad.args. The program finds it first because Start puts dir at the head of
            // PATH.
            File.WriteAllText(Path.Combine(dir, "notepad.exe"), "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"" + Path.Combine(dir, "notepad.args") + "\"\n");
            // The chmod is waited for, so the script can already run when a test starts the
            // program.
            Process.Start("chmod", "+x \"" + Path.Combine(dir, "notepad.exe") + "\"").WaitForExit();
        }

        public void Dispose()
        {
            // The process is killed only if still running, but waited for in either case, so it
            // has ended before the config is restored and the folder is deleted.
            if (process != null)
            {
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit();
                process.Dispose();
            }
            File.WriteAllText(exe + ".config", exeConfig);
            Directory.Delete(dir, true);
        }

        void Start(string arg = "")
        {
            // Output and error are redirected and then drained asynchronously by empty handlers,
            // so the program never blocks on a full pipe.
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + arg) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["PATH"] = dir + ":" + Environment.GetEnvironmentVariable("PATH");
            // Without XDG_CONFIG_HOME, Mono places the user's config folder under HOME/.config,
            // which is where the settings field points.
            psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            // This snapshot is taken before the process starts, so none of the program's windows
            // can count as already existing.
            before = new HashSet<string>(Windows().Select(w => w.Key));
            process = Process.Start(psi);
            process.OutputDataReceived += delegate { };
            process.ErrorDataReceived += delegate { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        /// <summary>Stored settings: a copy of the shipped database and a service address.</summary>
        string StoreSettings()
        {
            string db = Path.Combine(dir, "work.mdb");
            File.Copy(Path.Combine(Path.GetDirectoryName(exe), "NORROTO.mdb"), db);
            Directory.CreateDirectory(settings);
            File.WriteAllText(Path.Combine(settings, "NORROTO.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<settings>\n  <DBNAME>" + db + "</DBNAME>\n  <SERVICE>http://127.0.0.1:1/NORROTO/Service.asmx</SERVICE>\n</settings>\n");
            return db;
        }

        /// <summary>The names of the windows (with their controls) that the program has made since it started.</summary>
        List<string> WindowNames()
        {
            return Windows().Where(w => !before.Contains(w.Key)).Select(w => w.Value).ToList();
        }

        static List<KeyValuePair<string, string>> Windows()
        {
            var psi = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                string tree = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // Each xwininfo tree line with a window id, a quoted name and an opening
                // parenthesis becomes an (id, name) pair; lines without a quoted name do not
                // match.
                return Regex.Matches(tree, "(0x[0-9a-f]+) \"(.*)\": \\(").Cast<Match>()
                    .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value)).ToList();
            }
        }

        string Log()
        {
            string file = Path.Combine(settings, "NORROTO.log");
            if (!File.Exists(file))
                return string.Empty;
            // FileShare.ReadWrite is needed because the running program may still hold its log
            // open for writing.
            using (var s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(s).ReadToEnd();
        }

        void WaitFor(Func<bool> reached, string what)
        {
            // Polls up to 240 times at half-second steps, about two minutes, and fails at once
            // with the log if the program ends first. The final assert checks once more, so a
            // condition reached during the last sleep still passes.
            for (int i = 0; i < 240 && !reached(); i++)
            {
                Assert.False(process.HasExited, what + ": the program ended\n" + Log());
                Thread.Sleep(500);
            }
            Assert.True(reached(), what + "\n" + Log());
        }

        /// <summary>
        /// Each step is searched from the end of the previous match, so the steps must appear in
        /// the given order without overlapping; for example, steps A and B pass on xAyB but fail on
        /// BxA.
        /// </summary>
        static void InOrder(string log, params string[] steps)
        {
            int at = 0;
            foreach (string step in steps)
            {
                int found = log.IndexOf(step, at, StringComparison.Ordinal);
                Assert.True(found >= 0, "step \"" + step + "\" missing or out of order:\n" + log);
                at = found + step.Length;
            }
        }

        [Fact]
        public void First_start_takes_the_shipped_database_and_asks_for_the_service_address()
        {
            Start();
            WaitFor(() => WindowNames().Contains("Настройка соединения"), "the connection settings");

            Assert.Contains("frmSplash", WindowNames());
            string shipped = Path.Combine(Path.GetDirectoryName(exe), "NORROTO.mdb");
            // With no user config, the program writes one that points at the database shipped
            // beside the exe.
            Assert.Contains("<DBNAME>" + shipped + "</DBNAME>", File.ReadAllText(Path.Combine(settings, "NORROTO.config")));
            InOrder(Log(), "КриптоВеб АРМ v", "Файл конфигурации для текущего пользователя не найден. Путь к базе [" + shipped + "]",
                "Путь до базы данных " + shipped, "Адрес сервиса \n", "VersionDB = 63");
        }

        [Fact]
        public void Start_with_stored_settings_goes_on_to_the_sign_in()
        {
            string db = StoreSettings();
            Start();
            // Reaching the sign-in is detected from the log rather than from a window, since the
            // WPF window cannot appear under Mono.
            WaitFor(() => Log().Contains("PresentationFramework"), "the sign-in window (WPF, absent under Mono)");

            // The database path and service address must come from the file StoreSettings wrote,
            // followed by the certificate step.
            InOrder(Log(), "Найден файл конфигурации", "Путь до базы данных " + db, "Адрес сервиса http://127.0.0.1:1/NORROTO/Service.asmx",
                "VersionDB = 63", "EntryPoint.EstablishCertificate");
            Assert.DoesNotContain("Настройка соединения", WindowNames());
        }

        [Fact]
        public void Open_log_file_shows_the_log_in_notepad()
        {
            Start("-open_log_file");
            // With -open_log_file the program is expected to end on its own within 60 seconds.
            Assert.True(process.WaitForExit(60000));
            // notepad is started, not waited for, so it may write its arguments after the program has ended
            string args = Path.Combine(dir, "notepad.args");
            // Waits up to 30 seconds for the file to end in a newline, which printf writes after
            // each argument, so a file still being written is not compared.
            for (int i = 0; i < 60 && !(File.Exists(args) && File.ReadAllText(args).EndsWith("\n")); i++)
                Thread.Sleep(500);
            // Exactly one argument is expected: the log path inside the test's home.
            Assert.Equal(Path.Combine(settings, "NORROTO.log") + "\n", File.ReadAllText(args));
        }

        [Fact]
        public void Open_settings_connect_shows_the_connection_settings_without_the_start_up()
        {
            StoreSettings();
            Start("-open_settings_connect");
            WaitFor(() => WindowNames().Contains("Настройка соединения"), "the connection settings");
            // The absence of the splash window shows that the normal start-up was skipped.
            Assert.DoesNotContain("frmSplash", WindowNames());
        }

        [Fact]
        public void A_second_instance_gives_the_start_up_lock_back()
        {
            // the first instance (this thread) is running; the second, on another thread, stops at it
            Assert.False(GALRIRIX.Common.Sys.SingleInstanceHelper.ActivatePrevInstance("АРМ Криптовеб"));
            // Run is non-public and static, so it is reached through reflection. It runs on a
            // second thread with an empty argument array and is expected to return false, because
            // an instance is already running.
            var run = typeof(NORROTO.EntryPoint).GetMethod("Run", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            bool started = true;
            var second = new Thread(() => started = (bool)run.Invoke(null, new object[] { new string[0] }));
            second.Start();
            second.Join();
            Assert.False(started);
            GALRIRIX.Common.Sys.SingleInstanceHelper.ReleaseInstance();
            // After the release, WaitOne(0) succeeds only if Run gave the start-up mutex back; the
            // mutex is then released again, so it is not left held.
            Assert.True(NORROTO.Global.m_mutexInitializeHome.WaitOne(0));
            NORROTO.Global.m_mutexInitializeHome.ReleaseMutex();
        }

        [Fact]
        public void Choose_and_open_db_asks_for_a_database_next_to_the_current_one()
        {
            StoreSettings();
            Start("-choose_and_open_db");
            List<string> names = null;
            // The file dialog's controls show up as X windows too, so the wait looks for both the
            // title and the work.mdb entry. The sandbox folder's name then shows that the dialog
            // opened where the stored database is.
            WaitFor(() => (names = WindowNames()).Contains("Выберите базу данных") && names.Contains("work.mdb"), "the database file dialog");
            Assert.Contains(Path.GetFileName(dir), names);
            Assert.Contains("Файлы баз данных (*.mdb)", names);
        }
    }
}
