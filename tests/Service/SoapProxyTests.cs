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

        /// <summary>Runs the calls against a listener that answers with the given body; returns the SOAPAction and the request.</summary>
        static string[] Call(string responseBody, Action<NORROTO.WEB.Kernel> calls)
        {
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            try
            {
                var seen = new string[2];
                var t = Serve(listener, responseBody, seen);
                using (var kernel = new NORROTO.WEB.Kernel())
                {
                    kernel.service.Url = "http://127.0.0.1:" + port + "/NORROTO/Service.asmx";
                    calls(kernel);
                }
                t.Join(10000);
                return seen;
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void SessionCallSendsTokenAndReadsResultAndOutValue()
        {
            int maxCount = 0;
            NORROTO.Kernel.IMessageList list = null;
            var seen = Call("<GetMessagesCountResponse xmlns=\"http://tempuri.org/\"><GetMessagesCountResult><Message><id_Message>m-1</id_Message></Message></GetMessagesCountResult><maxCount>7</maxCount></GetMessagesCountResponse>", kernel =>
            {
                var session = kernel.GetSession(new byte[] { 1, 2, 3 });
                var cond = session.CreateMessageConditions();
                cond.id_User_Viewer = "u-1";
                list = session.GetMessagesCount(cond, out maxCount);
            });
            Assert.Equal("\"http://tempuri.org/GetMessagesCount\"", seen[0]);
            Assert.Contains("<authToken>AQID</authToken>", seen[1]);
            Assert.Contains("<id_User_Viewer>u-1</id_User_Viewer>", seen[1]);
            Assert.Equal(7, maxCount);
            Assert.Equal(1, list.Count);
            foreach (var m in list)
                Assert.Equal("m-1", m.id_Message);
        }

        [Fact]
        public void ServerFaultComesBackAsSoapException()
        {
            System.Web.Services.Protocols.SoapException ex = null;
            var seen = Call("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>token expired</faultstring></soap:Fault>", kernel =>
                ex = Assert.ThrowsAny<System.Web.Services.Protocols.SoapException>(() => kernel.GetSession(new byte[] { 9 }).WhoAmI()));
            Assert.Contains("token expired", ex.Message);
            Assert.Equal("\"http://tempuri.org/WhoAmI\"", seen[0]);
        }

        [Fact]
        public void IndexChunksTravelWithCertificateHashAndEncryptionTime()
        {
            bool saved = false;
            var seen = Call("<SaveExtraIndexChunksResponse xmlns=\"http://tempuri.org/\"><SaveExtraIndexChunksResult>true</SaveExtraIndexChunksResult></SaveExtraIndexChunksResponse>", kernel =>
            {
                var home = (NORROTO.Extra.ITableHome)kernel.GetSession(new byte[] { 1 });
                var cset = new NORROTO.Extra.IndexChangeSet { id_Index = "i-1", Chunks = new NORROTO.Extra.IndexChunks() };
                cset.Chunks.Add(new NORROTO.Extra.IndexChunk { id_Chunk = "0", RawData = new byte[] { 1 }, id_CertificatesHash = "ab12cd34ef", TimeLastEncryption = new DateTime(2024, 5, 6, 7, 8, 9) });
                saved = home.SaveExtraIndexChunks(home.CreateInitiator(), cset);
            });
            Assert.True(saved);
            Assert.Contains("<id_CertificatesHash>ab12cd34ef</id_CertificatesHash>", seen[1]);
            Assert.Contains("<TimeLastEncryption>2024-05-06T07:08:09", seen[1]);
        }
    }
}
