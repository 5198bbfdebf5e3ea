using System.Threading;
using System.Windows.Forms;
using NORROTO;
using Xunit;

namespace Tests.UIBase
{
    [Collection("WinForms")]
    public class SplashTests
    {
        /// <summary>The least splash: a label for the progress text and a bar that the controller's timer fills.</summary>
        class TextSplash : SplashForm
        {
            public readonly Label Progress = new Label();
            public readonly ProgressBar Bar = new ProgressBar { Maximum = 1000, Step = 1 };
            public int ProgressThread, ShownThread;
            public readonly ManualResetEvent ShownEvent = new ManualResetEvent(false);

            public TextSplash()
            {
                Controls.Add(Progress);
                Controls.Add(Bar);
                Shown += delegate { ShownThread = Thread.CurrentThread.ManagedThreadId; ShownEvent.Set(); };
            }
            public override void SetProgress(string text) { ProgressThread = Thread.CurrentThread.ManagedThreadId; Progress.Text = text; }
            public override void CloseForm() { Close(); }
            public override void ProgressBar() { Bar.PerformStep(); }
        }

        /// <summary>
        /// As the program starts it: the splash runs on its own STA thread, takes the progress text on
        /// that thread, fills its bar from the timer, and CloseSplash ends the thread.
        /// </summary>
        [Fact]
        public void SplashShowsProgressOnItsThreadAndCloses()
        {
            TextSplash splash = new TextSplash();
            SplashController.Splash = splash;
            SplashController.ThreadSplash = new Thread(new ThreadStart(SplashController.ShowSplash));
            SplashController.ThreadSplash.SetApartmentState(ApartmentState.STA);
            SplashController.ThreadSplash.Start();
            Assert.True(splash.ShownEvent.WaitOne(10000));

            SplashController.SetSplashProgress("Авторизация пользователя…");
            Assert.Equal("Авторизация пользователя…", splash.Progress.Text);
            Assert.Equal(splash.ShownThread, splash.ProgressThread);
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, splash.ProgressThread);
            Assert.NotEqual(System.IntPtr.Zero, SplashController.HandleSplash());

            Thread.Sleep(300);
            SplashController.CloseSplash();
            Assert.True(SplashController.ThreadSplash.Join(10000));
            Assert.True(splash.Bar.Value > 0);
            Assert.Null(SplashController.Splash);
            SplashController.ThreadSplash = null;
        }
    }
}
