/*
 * Tests the attachments control against a real signed and encrypted file: a packed attachment is
 * loaded, a plain file is added, and the packed one is then opened and saved decrypted. Finally
 * the list is written back through DataSave. Each instance makes its own temporary directory for
 * certificates and files, and Dispose deletes it recursively. Private handlers of the control are
 * reached through Call by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using NORROTO;
using Tests.Crypto;
using Tests.Kernel;
using Xunit;

namespace Tests.Forms
{
    [Collection("WinForms")]
    public class AttachmentsTests : IDisposable
    {
        readonly string dir = TestCertificates.TempDir();

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Looks up a non-public instance method by name and invokes it. A name that no longer
        /// exists makes GetMethod return null, so the test fails with a NullReferenceException
        /// rather than an assertion.
        /// </summary>
        static object Call(object control, string method, params object[] args)
        {
            return control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, args);
        }

        [Fact]
        public void AnAttachmentIsAddedAndTheSignedEncryptedOneIsOpenedAndSavedDecrypted()
        {
            X509Certificate2 sender = TestCertificates.Make(dir, "Sender"), reader = TestCertificates.Make(dir, "Reader");
            string xml = Path.Combine(dir, "счет.xml"), packed = xml + ".p7s.p7m", added = Path.Combine(dir, "акт.pdf");
            File.WriteAllText(xml, "<Счет Номер=\"12\"/>");
            Cryptography.Instance.SignAndEncryptFile(xml, packed, sender, new X509Certificate2Collection(reader));
            // With the source gone, the only copy of the content is the packed file, so the text
            // checked later can only have come from decryption.
            File.Delete(xml);
            File.WriteAllText(added, "pdf");

            // The packed file is encrypted for reader, so reader's certificate is held by
            // PersonalStore for the whole block.
            using (new PersonalStore(reader))
            using (Form host = new Form())
            {
                Attachments attachments = new Attachments { Dock = DockStyle.Fill };
                host.Controls.Add(attachments);
                NORROTO.Mock.Attachment invoice = new NORROTO.Mock.Attachment { Name = "счет", FileName = packed, AttachmentType = "i" };
                attachments.DataLoad(new List<IAttachment> { invoice }, null, new NORROTO.Mock.SignatureList());
                host.Show();

                // Without the object cast, the string array would bind as the params array itself,
                // and the method would receive a single string instead of a string[].
                Call(attachments, "AddFilesToList", (object)new[] { added });
                ListView list = attachments.Find<ListView>("lvAttachment");
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("акт", list.Items[1].Text);
                Assert.Equal("Файл \"XML\"", list.Items[0].SubItems[1].Text); // the type of the file inside

                // "Открыть": the .p7s.p7m is decrypted to %TEMP% and an "i" attachment shows in FormAttachmentXml
                list.Items[0].Selected = true;
                string shown = null;
                // This is registered before the click because the viewer opens modally and the
                // click does not return until it closes.
                Ui.WhenShown<FormAttachmentXml>(f => shown = f.Find<TextBox>("txtXml").Text);
                Call(attachments, "lnkOpen_Click", attachments, EventArgs.Empty);
                Assert.Equal("<Счет Номер=\"12\"/>", shown);
                // Opening leaves a decrypted copy in the temp folder, and removing it keeps later
                // runs from finding it there.
                File.Delete(Path.Combine(Path.GetTempPath(), "счет.xml"));

                // "Сохранить как…" writes the decrypted content
                string saved = Path.Combine(dir, "сохранен.xml");
                Call(attachments, "SaveAttachmentFile", packed, saved);
                Assert.Equal("<Счет Номер=\"12\"/>", File.ReadAllText(saved));

                List<IAttachment> result = new List<IAttachment>();
                attachments.DataSave(result);
                // The loaded attachment keeps first place and the added file follows it.
                Assert.Equal(new[] { packed, added }, result.ConvertAll(a => a.FileName));
                host.Close();
            }
        }
    }
}
