/*
 * Round-trips data through Cryptography.Instance with keys held in the current user's personal
 * store. Each test gets fresh sender and reader certificates in a temp folder. The constructor
 * puts the reader, with its private key, into the store through PersonalStore, so decryption can
 * find it there. Dispose takes the reader back out before deleting the folder, so no test leaves a
 * key behind for the next. The tests cover file decryption with verification, the error code when
 * no store key matches, a sha256 signer, and rows whose client-encrypted fields are decrypted
 * back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using NORROTO;
using NORROTO.Extra;
using NORROTO.Extra.Description;
using NORROTO.Kernel;
using Tests.Kernel;
using Xunit;

namespace Tests.Crypto
{
    /// <summary>
    /// Decryption with the key found in the current user's personal store (CryptDecryptMessage)
    /// and signing by a store certificate (CryptSignMessage), through the stand-in in stubs/crypt32.
    /// </summary>
    public class StoreCryptoTests : IDisposable
    {
        readonly string dir = TestCertificates.TempDir();
        readonly X509Certificate2 sender, reader;
        readonly PersonalStore readerInStore;

        public StoreCryptoTests()
        {
            sender = TestCertificates.Make(dir, "Sender");
            reader = TestCertificates.Make(dir, "Reader");
            // Only the reader goes into the store; the sender stays outside, so a package
            // encrypted to the sender has no matching store key.
            readerInStore = new PersonalStore(reader);
        }

        public void Dispose()
        {
            // The store entry and key container are removed first, so they are gone even if
            // deleting the folder throws.
            readerInStore.Dispose();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AttachmentIsDecryptedAndVerifiedWithTheStoreKey()
        {
            string plain = Path.Combine(dir, "акт.txt"), packed = plain + ".p7s.p7m", opened = Path.Combine(dir, "открыт.txt");
            File.WriteAllText(plain, "содержимое вложения");
            // Signed by the sender and encrypted to the reader, whose private key is reachable
            // only through the store.
            Cryptography.Instance.SignAndEncryptFile(plain, packed, sender, new X509Certificate2Collection(reader));

            // DecryptAndVerify returns true and writes the plain text to the opened path.
            Assert.True(Cryptography.Instance.DecryptAndVerify(packed, opened));
            Assert.Equal("содержимое вложения", File.ReadAllText(opened));
        }

        [Fact]
        public void PackageForAnotherKeyIsRefusedWithTheCryptoApiError()
        {
            // Encrypted to the sender alone, whose key is not in the store, so Decrypt finds no
            // certificate to decrypt with.
            byte[] package = Cryptography.Instance.Encrypt(new byte[] { 1, 2, 3 }, sender);

            var ex = Assert.Throws<Win32Exception>(() => Cryptography.Instance.Decrypt(package));
            Assert.Equal(unchecked((int)0x8009200C), ex.NativeErrorCode); // CRYPT_E_NO_DECRYPT_CERT
        }

        [Fact]
        public void Sha256SignerSignsThroughCryptoApiAndTheReaderVerifies()
        {
            // Only sha1RSA signers take the managed SignedCms path; others sign by the store key.
            var signer = TestCertificates.Make(dir, "Signer256", "sha256");
            var reader256 = TestCertificates.Make(dir, "Reader256", "sha256");
            // Both sha256 certificates are in the store only for this block; disposing the
            // PersonalStore objects takes them out again.
            using (new PersonalStore(signer))
            using (new PersonalStore(reader256))
            {
                byte[] package = Cryptography.Instance.SignAndEncrypt(Encoding.UTF8.GetBytes("текст письма"), signer, new X509Certificate2Collection(reader256));

                string text = null;
                // The package goes in as Base64 text, and the plain text comes back through the
                // ref parameter.
                Assert.True(Cryptography.Instance.DecryptAndVerify(Convert.ToBase64String(package), ref text));
                Assert.Equal("текст письма", text);
                // getCertificateByContent reads the signer back out of the same package, showing
                // that the signature belongs to the sha256 signer.
                Assert.Equal(signer.Thumbprint, Cryptography.Instance.getCertificateByContent(package).Thumbprint);
            }
        }

        [Fact]
        public void ExtraRowsGetTheirClientFieldsBack()
        {
            var description = new FieldSetDescr { FieldDescr.Create("Номер", "string"), FieldDescr.CreateEncrypted("Сумма", "string") };
            var encrypted = new Row(new TableIdentity { Name = "Договоры" });
            encrypted.Fields = new FieldSet { new Field("Номер", "Д-17"), new Field("Сумма", "1500") };
            var toClient = encrypted.PackFieldsToEncrypt(description, fd => fd.EncryptedToClient);
            var certs = new CertificatesToEncrypt { new CertificateToEncrypt { id_User = "u", RawData = reader.RawData } };
            // Encrypts the fields packed above to the reader's certificate and clears them from
            // the row, which leaves only Номер in it.
            encrypted.EncryptFieldsAndClearEncrypted(description, new CertificatesToEncryptTo { ToClient = certs }, toClient, null);
            // A row marked as not encrypted whose EncryptedToClient holds plain FieldSet XML, so
            // DecryptRows must read it as it is rather than decrypt it.
            var plain = new Row(new TableIdentity { Name = "Договоры" }) { isEncryptedToClient = false, Fields = new FieldSet { new Field("Номер", "Д-18") } };
            var xml = new StringWriter();
            new FieldSet { new Field("Сумма", "900") }.ToTextWriter(xml);
            plain.EncryptedToClient = Encoding.UTF8.GetBytes(xml.ToString());

            // The encrypted row can only be read with the reader's key, which the constructor put
            // into the store.
            RowSet rows = RowSet.DecryptRows(new RowSet { encrypted, plain });

            // Each resulting row has its clear field first and the restored field second.
            Assert.Equal(new[] { "Д-17=1500", "Д-18=900" }, rows.ConvertAll(r => r.Fields[0].Value + "=" + r.Fields[1].Value));
            // DecryptRows builds new rows: the source row still holds only its clear field.
            Assert.Single(encrypted.Fields);
        }
    }
}
