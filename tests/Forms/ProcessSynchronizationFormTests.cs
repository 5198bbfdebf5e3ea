using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using NORROTO;
using Tests.Client;
using Xunit;

namespace Tests.Forms
{
    /// <summary>
    /// The form over a synchronisation of SynchronizationHelper against the service stand-in,
    /// signed in as the synchronisation tests do (and put back by them).
    /// </summary>
    [Collection("Home")]
    public class ProcessSynchronizationFormTests : IDisposable
    {
        readonly Tests.NHiber.HomeDatabase db;
        readonly SynchronizationTests signIn;
        readonly string dir = Tests.Kernel.TestCertificates.TempDir();

        public ProcessSynchronizationFormTests(Tests.NHiber.HomeDatabase db)
        {
            this.db = db;
            signIn = new SynchronizationTests(db);
        }

        public void Dispose()
        {
            signIn.Dispose();
            // A deletion that fails with IOException is ignored, so cleanup does not fail the
            // test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Polls every 10 ms while pumping messages and fails once two minutes have passed.
        /// </summary>
        static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromMinutes(2), "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void TheFormShowsTheLogOfTheRunningSynchronizationAndStopsIt()
        {
            var me = Tests.Kernel.TestCertificates.Make(dir, "me");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                service.Register("c-5", "o", "u-form", "Оператор", me);
                IUser user = SynchronizationTests.SignIn(db, service, me);
                SynchronizationHelper sync = SynchronizationHelper.Instance;
                try
                {
                    sync.WhoAmI = user;
                    sync.AppDataPath = dir;
                    sync.FilesFolderPath = SettingsHelper.Instance.FilesPath;
                    sync.StartProcessSynchronization(db.File);
                    sync.DoSynchronization(true);
                    // The form is opened only once the process is running, so that Stop is enabled
                    // from the start.
                    PumpUntil(() => sync.ProcessRunning);

                    using (FormProcessSynchronization form = new FormProcessSynchronization())
                    {
                        // the window exists before the running process reports to it (the
                        // form's Invoke needs a handle; without one it would write from the
                        // process's thread)
                        form.Show();
                        form.DataLoad(Path.Combine(dir, "Synchronization.log"));
                        TextBox log = form.Find<TextBox>("txtLogSynchronization");
                        Button stop = form.Find<Button>("btnStopSynchronization");
                        Assert.True(stop.Enabled);
                        // the run's own lines reach the form while it runs (each waits for the form)
                        PumpUntil(() => log.Text.Split('\n').Length > 4);
                        stop.PerformClick();
                        // The wait covers both conditions, because the process stopping and the
                        // button being disabled are separate updates.
                        PumpUntil(() => !sync.ProcessRunning && !stop.Enabled);

                        Assert.Contains("Глобальная синхронизация", log.Text);
                        Assert.Contains("Останавливаем процесс синхронизации", log.Text);
                        form.Close();
                        Assert.False(form.Visible);
                    }
                }
                finally
                {
                    // This sits in finally so the helper is disposed even when an assertion fails.
                    SynchronizationHelper.Dispose();
                }
            }
        }
    }
}
