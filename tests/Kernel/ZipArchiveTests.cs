/*
 * Round-trips a message through the exchange archive. Export reads users, clients, groups and
 * attachment files only through ZipExport's static delegates, which the test sets from fixed data.
 * Because they are static, Dispose clears them, then deletes the temporary folder. The import
 * result is walked as client, then user, then message, so its shape shows which client and user
 * the archive was grouped under.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NORROTO.Kernel;
using Xunit;
using ZipExport = ZipArchive.Export;
using ZipImport = ZipArchive.Import;

namespace Tests.Kernel
{
    using Client = NORROTO.Kernel.Client; // the namespace Client hides the using above
    /// <summary>
    /// The offline exchange archive: a user's messages and service documents exported to a zip
    /// (with the host's delegates giving users, clients, groups and attachment files) and read
    /// back into the client/user/message tree.
    /// </summary>
    public class ZipArchiveTests : IDisposable
    {
        /// <summary>
        /// xunit creates one instance per test, so each test gets its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "kernel-zip-" + Guid.NewGuid().ToString("N"));

        public ZipArchiveTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            ZipExport.delegateGetUserDetails = null;
            ZipExport.delegateGetClientDetails = null;
            ZipExport.delegateGetGroupDetails = null;
            ZipExport.delegateSaveAttachment = null;
            Directory.Delete(dir, true);
        }

        static UserDetails NewUser(string id, string name, string id_Client)
        {
            return new UserDetails { id_User = id, Name = name, Client = new Client { id_Client = id_Client, Name = "Абонент " + id_Client } };
        }

        [Fact]
        public void ExportedMessagesAreImportedBack()
        {
            var users = new Dictionary<string, IUserDetails> { { "u1", NewUser("u1", "Иванов", "c1") }, { "u2", NewUser("u2", "Петров", "c2") } };
            // The dictionary indexer throws for an id it does not hold, so export may ask only for
            // u1 and u2.
            ZipExport.delegateGetUserDetails = id => users[id];
            ZipExport.delegateGetClientDetails = id => new ClientDetails { id_Client = id, Name = "Абонент " + id, Note = "примечание " + id };
            // The group's client c3 is the client the group recipient carries after import.
            ZipExport.delegateGetGroupDetails = id => new Group { id_Group = id, Name = "Бухгалтерия", Client = new Client { id_Client = "c3", Name = "Абонент c3" } };
            // Writes "файл{n}.txt" into the folder export gives. With n as 0 this is the file the
            // attachment names, and it is read back at the end.
            ZipExport.delegateSaveAttachment = (id_Message, n, path) => File.WriteAllText(Path.Combine(path, "файл" + n + ".txt"), "вложение " + n);

            var msg = new MessageDetails("Договор", "Текст письма", null, null)
            {
                id_Message = "m1",
                From = new User { id_User = "u1" },
                To = new RecipientsInfo
                {
                    Users = new RecipientUserList { new RecipientUser { id_User = "u2", Individual = true } },
                    Groups = new RecipientGroupList { new RecipientGroup("g1") },
                },
                Attachments = new AttachmentList { new Attachment { Name = "файл0", FileName = "файл0.txt" } },
            };
            var doc = new ServiceDocDetails { id_ServiceDoc = "d1", id_Message = "m1", ServiceDocType = ServiceDocType.Подтверждение_отправки, Signatures = new SignatureList() };
            ((IServiceDocContent)doc).Body = "подтверждение отправки";
            string zip = Path.Combine(dir, "обмен.zip");

            // The sender u1 passed here becomes the single user, under client c1, that the import
            // returns.
            ZipExport.DoExport(zip, Path.Combine(dir, "stage"), users["u1"], new List<IMessageDetails> { msg }, new List<IServiceDocDetails> { doc });
            var info = ZipImport.DoImport(zip, Path.Combine(dir, "out"));

            var client = info.Single();
            Assert.Equal("c1", client.id_Client);
            var user = client.Single();
            Assert.Equal("u1", user.id_User);
            var m = user.Messages.Single();
            Assert.Equal("Договор", m.MessageDetails.Subject);
            Assert.Equal("Текст письма", m.MessageDetails.Body);
            Assert.Equal("u2", m.MessageDetails.To.Users.Single().id_User);
            Assert.Equal("g1", m.MessageDetails.To.Groups.Single().id_Group);
            Assert.Equal("u1", m.SenderUser.id_User);
            Assert.Equal("примечание c1", m.SenderClient.Note);
            // Sorts the user recipient, which has no group, before the group recipient.
            var recipients = m.Recipients.OrderBy(r => r.Group == null ? 0 : 1).ToList();
            Assert.Equal(2, recipients.Count);
            Assert.Equal(new[] { "u2", "c2" }, new[] { recipients[0].User.id_User, recipients[0].Client.id_Client });
            Assert.Null(recipients[0].Group);
            Assert.Equal(new[] { "g1", "c3" }, new[] { recipients[1].Group.id_Group, recipients[1].Client.id_Client });
            Assert.Null(recipients[1].User);
            Assert.Equal("подтверждение отправки", ((IServiceDocContent)m.Documents.Single()).Body);
            Assert.Equal("вложение 0", File.ReadAllText(Path.Combine(m.PathFolderAttachments, "файл0.txt")));
            // The staging folder's zip subfolder is expected to be gone after export.
            Assert.False(Directory.Exists(Path.Combine(dir, "stage", "zip")));
        }

        [Fact]
        public void ClientWithoutUsersHasNoUsers()
        {
            string stage = Path.Combine(dir, "stage");
            // The staging path is passed by ref, and the export below zips the folder named stage
            // under dir.
            ZipExport.ZipCurrentClient(ref stage, "c1");
            string zip = Path.Combine(dir, "обмен.zip");
            ZipArchive.ZipArchive.DoExport(zip, Path.Combine(dir, "stage"));

            var client = ZipImport.DoImport(zip, Path.Combine(dir, "out")).Single();
            Assert.Equal("c1", client.id_Client);
            // Count and enumeration must both report no users.
            Assert.Equal(0, client.Count);
            Assert.Empty(client);
        }
    }
}
