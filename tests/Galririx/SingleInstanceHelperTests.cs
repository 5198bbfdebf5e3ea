/*
 * Checks that a caller of ActivatePrevInstance on another thread sees the first instance until
 * that one releases, and afterwards becomes the first itself.
 */
using System.Threading;
using GALRIRIX.Common.Sys;
using Xunit;

namespace Tests.Galririx
{
    public class SingleInstanceHelperTests
    {
        private static bool StartOnOtherThread(bool release)
        {
            bool found = false;
            Thread other = new Thread(delegate()
            {
                found = SingleInstanceHelper.ActivatePrevInstance("test window");
                // A thread that became the first instance releases at once, so the test leaves
                // nothing held.
                if (release && !found)
                    SingleInstanceHelper.ReleaseInstance();
            });
            other.Start();
            other.Join();
            return found;
        }

        [Fact]
        public void SecondInstanceFindsTheFirstUntilItIsReleased()
        {
            // the first instance takes the named mutex and goes on starting
            Assert.False(SingleInstanceHelper.ActivatePrevInstance("test window"));
            Assert.True(StartOnOtherThread(false));
            SingleInstanceHelper.ReleaseInstance();
            Assert.False(StartOnOtherThread(true));
        }
    }
}
