using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests.Service
{
    /// <summary>The WEB kernel sends SOAP 1.1 requests through its proxy to a listener on 127.0.0.1.</summary>
    public class SoapProxyTests
    {
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Answers one request with the given body, handing back the request's action and text.</summary>
        static Thread Serve(HttpListener listener, string responseBody, string[] seen)
        {
            var t = new Thread(() =>
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; }
                seen[0] = ctx.Request.Headers["SOAPAction"];
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    seen[1] = r.ReadToEnd();
                var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + responseBody + "</soap:Body></soap:Envelope>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            });
            t.IsBackground = true;
            t.Start();
            return t;
        }

        [Fact]
        public void SessionCallSendsTokenAndReadsResultAndOutValue()
        {
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            try
            {
                var seen = new string[2];
                var t = Serve(listener, "<GetMessagesCountResponse xmlns=\"http://tempuri.org/\"><GetMessagesCountResult><Message><id_Message>m-1</id_Message></Message></GetMessagesCountResult><maxCount>7</maxCount></GetMessagesCountResponse>", seen);
                using (var kernel = new NORROTO.WEB.Kernel())
                {
                    kernel.service.Url = "http://127.0.0.1:" + port + "/NORROTO/Service.asmx";
                    var session = kernel.GetSession(new byte[] { 1, 2, 3 });
                    var cond = session.CreateMessageConditions();
                    cond.id_User_Viewer = "u-1";
                    int maxCount;
                    var list = session.GetMessagesCount(cond, out maxCount);
                    t.Join(10000);

                    Assert.Equal("\"http://tempuri.org/GetMessagesCount\"", seen[0]);
                    Assert.Contains("<authToken>AQID</authToken>", seen[1]);
                    Assert.Contains("<id_User_Viewer>u-1</id_User_Viewer>", seen[1]);
                    Assert.Equal(7, maxCount);
                    Assert.Equal(1, list.Count);
                    foreach (var m in list)
                        Assert.Equal("m-1", m.id_Message);
                }
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void ServerFaultComesBackAsSoapException()
        {
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            try
            {
                var seen = new string[2];
                var t = Serve(listener, "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>token expired</faultstring></soap:Fault>", seen);
                using (var kernel = new NORROTO.WEB.Kernel())
                {
                    kernel.service.Url = "http://127.0.0.1:" + port + "/NORROTO/Service.asmx";
                    var ex = Assert.ThrowsAny<System.Web.Services.Protocols.SoapException>(() => kernel.GetSession(new byte[] { 9 }).WhoAmI());
                    t.Join(10000);
                    Assert.Contains("token expired", ex.Message);
                    Assert.Equal("\"http://tempuri.org/WhoAmI\"", seen[0]);
                }
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
