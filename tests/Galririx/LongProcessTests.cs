/*
 * Runs a counting LongProcess under FormProgress, pumps the message loop while it works, then
 * presses pause and finish and checks that the process stopped early. The process and the test
 * share the volatile Done and Finished counters: the process writes them, the test polls them. The
 * finish confirmation is answered by a timer that sets the modal dialog's result.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using GALRIRIX.Common;
using Xunit;

namespace Tests.Galririx
{
    [Collection("WinForms")]
    public class LongProcessTests
    {
        private class CountingProcess : LongProcess
        {
            public const int Total = 200;
            /// <summary>
            /// Written on the process's thread and read by the pumping loop on the test thread,
            /// hence volatile.
            /// </summary>
            public volatile int Done;
            public volatile bool Finished;

            public override void Do()
            {
                ProcessProgress_Start(Total, new StringMessageBuilder("start"));
                for (int i = 0; i < Total; i++)
                {
                    // A true answer ends the loop early; Done then keeps the count of the last
                    // item finished.
                    if (ProcessProgress_DoStop(Total, i, new StringMessageBuilder("item " + i)))
                        break;
                    Done = i + 1;
                    Thread.Sleep(10);
                }
                ProcessProgress_Finish(Total, Done, new StringMessageBuilder("finish"));
                Finished = true;
            }
        }

        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0];
        }

        private static void PumpUntil(Func<bool> done)
        {
            // The 30-second limit makes a stalled process fail the assertions that follow rather
            // than hang the run.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void ProcessReportsProgressAndStopsOnPauseAndFinish()
        {
            CountingProcess process = new CountingProcess();
            using (FormProgress form = new FormProgress(process))
            {
                form.Show();
                PumpUntil(() => process.Done >= 20);
                // With 20 of 200 items done, progress is near 10%; the wide range leaves room for
                // timing.
                Assert.InRange(((ProgressBar)Find(form, "progressBar")).Value, 5, 99);

                ((Button)Find(form, "btnPause")).PerformClick();
                // "Завершить" asks for confirmation; the answer is "Да"
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
                // The finish click blocks inside the modal confirmation, so the answer must come
                // from a timer tick handled by that dialog's message loop.
                answer.Interval = 100;
                answer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.Modal)
                        {
                            answer.Stop();
                            f.DialogResult = DialogResult.Yes;
                            return;
                        }
                };
                answer.Start();
                ((Button)Find(form, "btnFinish")).PerformClick();
                answer.Dispose();

                PumpUntil(() => process.Finished);
                Assert.True(process.Finished);
                // Stopping before the last item keeps Done below 200, and at least 20 were done
                // before the pause.
                Assert.InRange(process.Done, 20, CountingProcess.Total - 1);
                form.Close();
            }
        }
    }
}
