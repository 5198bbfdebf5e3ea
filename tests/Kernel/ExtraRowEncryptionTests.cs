/*
 * Checks how an extra-table row's marked fields are packed and enveloped for each side, and that
 * index chunks keep their certificate hash and encryption time when sent through the WEB kernel.
 * Certificates are made in a temp folder that Dispose deletes. Packages are opened with
 * EnvelopedCms using the matching key. The service is a one-shot HttpListener that returns a fixed
 * SOAP answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using NORROTO;
using NORROTO.Extra;
using NORROTO.Extra.Description;
using NORROTO.Kernel;
using Xunit;

namespace Tests.Kernel
{
    /// <summary>
    /// Extra-table rows as Connection.InsertExtraRow (NORROTO.API) encrypts them: the fields the table
    /// description marks are packed, encrypted to the client's and the supplier's certificates
    /// and the client ones removed from the plain fields.
    /// </summary>
    public class ExtraRowEncryptionTests : IDisposable
    {
        readonly string dir = TestCertificates.TempDir();
        readonly X509Certificate2 client, supplier;
        /// <summary>
        /// Номер stays plain. Сумма is marked by CreateEncrypted and ends up in the client package,
        /// as the first test shows. Счёт is marked for the supplier only.
        /// </summary>
        readonly FieldSetDescr description = new FieldSetDescr
        {
            FieldDescr.Create("Номер", "string"),
            FieldDescr.CreateEncrypted("Сумма", "string"),
            new FieldDescr { Name = "Счёт", Type = "string", EncryptedToSupplier = true },
        };

        public ExtraRowEncryptionTests()
        {
            client = TestCertificates.Make(dir, "Client");
            supplier = TestCertificates.Make(dir, "Supplier");
        }

        public void Dispose() { Directory.Delete(dir, true); }

        Row NewRow()
        {
            // The fields are listed in the description's order, and the tests expect that order
            // back among the plain fields.
            var row = new Row(new TableIdentity { Name = "Договоры" });
            row.Fields = new FieldSet { new Field("Номер", "Д-17"), new Field("Сумма", "1500"), new Field("Счёт", "40702") };
            return row;
        }

        static CertificatesToEncrypt To(X509Certificate2 c)
        {
            return new CertificatesToEncrypt { new CertificateToEncrypt { id_User = "u", RawData = c.RawData } };
        }

        /// <summary>
        /// Decodes the envelope, decrypts it with the certificate's private key and reads the
        /// packed FieldSet from its content.
        /// </summary>
        static FieldSet Open(byte[] package, X509Certificate2 key)
        {
            var env = new EnvelopedCms();
            env.Decode(package);
            env.Decrypt(new X509Certificate2Collection(key));
            return FieldSet.ReadFromBytes(env.ContentInfo.Content);
        }

        [Fact]
        public void MarkedFieldsAreEncryptedEachToItsSide()
        {
            var row = NewRow();
            // Both packs are taken before encryption, because encryption removes the client fields
            // from row.Fields.
            var toClient = row.PackFieldsToEncrypt(description, fd => fd.EncryptedToClient);
            var toSupplier = row.PackFieldsToEncrypt(description, fd => fd.EncryptedToSupplier);

            row.EncryptFieldsAndClearEncrypted(description, new CertificatesToEncryptTo { ToClient = To(client), ToSupplier = To(supplier) }, toClient, toSupplier);

            // Only the client-marked Сумма leaves the plain fields; Счёт, encrypted to the
            // supplier, also stays readable in plain form.
            Assert.Equal(new[] { "Номер", "Счёт" }, row.Fields.Select<Field, string>(f => f.Name));
            // Each package holds just its one field, hence index 0.
            Assert.Equal("1500", Open(row.EncryptedToClient, client)[0].Value);
            Assert.Equal("40702", Open(row.EncryptedToSupplier, supplier)[0].Value);
            // The test expects the row's hash to be the first 10 characters of the client
            // certificate's serial number.
            Assert.Equal(client.SerialNumber.Substring(0, 10), row.id_CertificatesHash);
            Assert.NotNull(row.TimeLastEncryption);
        }

        [Fact]
        public void WithoutClientCertificatesNothingIsEncrypted()
        {
            var row = NewRow();
            var toClient = row.PackFieldsToEncrypt(description, fd => fd.EncryptedToClient);

            // With an empty certificate set the call throws, and the asserts after it show the row
            // unchanged: three plain fields and no client package.
            Assert.Throws<CanNotEncryptToClientException>(() => row.EncryptFieldsAndClearEncrypted(description, new CertificatesToEncryptTo(), toClient, null));
            Assert.Equal(3, row.Fields.Count);
            Assert.Null(row.EncryptedToClient);
        }

        /// <summary>
        /// Index chunks saved through the WEB kernel's session (as NORROTO.API's Connection.SaveExtraIndexChunks does)
        /// reach the service with their certificate hash and encryption time.
        /// </summary>
        [Fact]
        public void IndexChunksTravelWithCertificateHashAndEncryptionTime()
        {
            // Binding to port 0 lets the system pick a free port, which is released again before
            // HttpListener claims it for the prefix.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            string request = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // Serves one request: it keeps the body for the asserts and answers with a SOAP
                // response whose result is true, so the save call can succeed.
                var server = new Thread(() =>
                {
                    HttpListenerContext ctx;
                    // If the listener is closed while waiting, GetContext throws and the thread
                    // ends without a request.
                    try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; }
                    using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        request = r.ReadToEnd();
                    var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><SaveExtraIndexChunksResponse xmlns=\"http://tempuri.org/\"><SaveExtraIndexChunksResult>true</SaveExtraIndexChunksResult></SaveExtraIndexChunksResponse></soap:Body></soap:Envelope>");
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }) { IsBackground = true };
                server.Start();
                using (var kernel = new NORROTO.WEB.Kernel())
                {
                    // The listener's prefix is the server root, so this service path under it also
                    // reaches GetContext.
                    kernel.service.Url = url + "NORROTO/Service.asmx";
                    var home = (ITableHome)kernel.GetSession(new byte[] { 1 });
                    var cset = new IndexChangeSet { id_Index = "i-1", Chunks = new IndexChunks() };
                    cset.Chunks.Add(new IndexChunk { id_Chunk = "0", RawData = new byte[] { 1 }, id_CertificatesHash = "ab12cd34ef", TimeLastEncryption = new DateTime(2024, 5, 6, 7, 8, 9) });
                    Assert.True(home.SaveExtraIndexChunks(home.CreateInitiator(), cset));
                }
                // Joining makes sure request has been set before it is read; the 10-second limit
                // keeps a lost request from hanging the test.
                server.Join(10000);
            }
            Assert.Contains("<id_CertificatesHash>ab12cd34ef</id_CertificatesHash>", request);
            // The time is matched only down to the seconds, so any zone suffix the serializer
            // writes does not matter.
            Assert.Contains("<TimeLastEncryption>2024-05-06T07:08:09", request);
        }
    }
}
