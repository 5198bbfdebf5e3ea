using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using NORROTO;
using NORROTO.Extra;
using NORROTO.Extra.Description;
using NORROTO.Kernel;
using Xunit;

namespace Tests.Kernel
{
    /// <summary>
    /// Extra-table rows as Connection.InsertExtraRow (013) encrypts them: the fields the table
    /// description marks are packed, encrypted to the client's and the supplier's certificates
    /// and the client ones removed from the plain fields.
    /// </summary>
    public class ExtraRowEncryptionTests : IDisposable
    {
        readonly string dir = TestCertificates.TempDir();
        readonly X509Certificate2 client, supplier;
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
            var row = new Row(new TableIdentity { Name = "Договоры" });
            row.Fields = new FieldSet { new Field("Номер", "Д-17"), new Field("Сумма", "1500"), new Field("Счёт", "40702") };
            return row;
        }

        static CertificatesToEncrypt To(X509Certificate2 c)
        {
            return new CertificatesToEncrypt { new CertificateToEncrypt { id_User = "u", RawData = c.RawData } };
        }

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
            var toClient = row.PackFieldsToEncrypt(description, fd => fd.EncryptedToClient);
            var toSupplier = row.PackFieldsToEncrypt(description, fd => fd.EncryptedToSupplier);

            row.EncryptFieldsAndClearEncrypted(description, new CertificatesToEncryptTo { ToClient = To(client), ToSupplier = To(supplier) }, toClient, toSupplier);

            Assert.Equal(new[] { "Номер", "Счёт" }, row.Fields.Select<Field, string>(f => f.Name));
            Assert.Equal("1500", Open(row.EncryptedToClient, client)[0].Value);
            Assert.Equal("40702", Open(row.EncryptedToSupplier, supplier)[0].Value);
            Assert.Equal(client.SerialNumber.Substring(0, 10), row.id_CertificatesHash);
            Assert.NotNull(row.TimeLastEncryption);
        }

        [Fact]
        public void WithoutClientCertificatesNothingIsEncrypted()
        {
            var row = NewRow();
            var toClient = row.PackFieldsToEncrypt(description, fd => fd.EncryptedToClient);

            Assert.Throws<CanNotEncryptToClientException>(() => row.EncryptFieldsAndClearEncrypted(description, new CertificatesToEncryptTo(), toClient, null));
            Assert.Equal(3, row.Fields.Count);
            Assert.Null(row.EncryptedToClient);
        }
    }
}
