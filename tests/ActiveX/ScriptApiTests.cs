using System;
using Xunit;

namespace Tests.ActiveX
{
    /// <summary>The script API as a page calls it: through the control NORROTO.ActiveX2 (AXBase : API_handler).</summary>
    public class ScriptApiTests
    {
        [Fact]
        public void ControlsGivenOneServiceUrlShareOneApiAndAnswerItsSetup()
        {
            string url = "http://127.0.0.1:1/NORROTO/Service.asmx?" + Guid.NewGuid().ToString("N");
            var first = new NORROTO.ActiveX2();
            var second = new NORROTO.ActiveX2();
            first.SetServiceApiUrl(url);
            second.SetServiceApiUrl(url);
            Assert.Equal(url, first.GetServiceApiUrl());
            Assert.Equal("2.4", second.GetVersion());
            Assert.Equal("1.5", second.GetMinorVersion());
            // A page outside the Trusted zone is told so.
            Assert.Contains("should be in zone |Trusted|", first.CheckPermissions(url));
            // As a page does when it leaves: the shared API's worker thread ends.
            first.StopAsyncThread();
            ((IDisposable)first).Dispose();
            ((IDisposable)second).Dispose();
        }
    }
}
