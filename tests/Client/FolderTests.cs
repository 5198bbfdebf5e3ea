/*
 * Tests the folder calls on two signed-in NORROTO.API connections from
 * PostLetterTests.WithSenderAndRecipient. The recipient files a posted letter in a message folder,
 * puts c-1 in a contragent folder and reads c-1's details. The sender's empty folder list shows
 * that a folder is listed only for its owner.
 */
using System;
using System.Linq;
using NORROTO.Kernel;
using Xunit;

namespace Tests.Client
{
    /// <summary>What the synchronisation reads besides letters: the user's folders with their letters and contragents, and the contragents' details.</summary>
    public class FolderTests
    {
        [Fact]
        public void FoldersKeepTheirLettersAndContragentsForTheirOwnerOnly()
        {
            PostLetterTests.WithSenderAndRecipient((from, to, recipient) =>
            {
                var msg = new MessageDetails("Тема", "Текст письма", null, null);
                msg.To = new RecipientsInfo(new RecipientUserList { new RecipientUser("u-r") });
                // The letter is posted without PrepMessage, and the msg.id_Message that Post
                // leaves on it is used below to file it.
                Assert.True(from.Post(msg));

                var folder = new MessageGroup { Name = "Важные" };
                // The folder is added first, and its id_Group is then the key for filing the
                // letter in it.
                Assert.True(to.AddMessageGroup(folder));
                Assert.True(to.AddMessageToGroup(msg.id_Message, folder.id_Group));
                Assert.Equal(new[] { "Важные" }, to.GetMessageGroups("u-r").Cast<IMessageGroup>().Select(g => g.Name).ToArray());
                // The folder id is followed by 0 and 10 as the range arguments, and the posted
                // letter must be the only one returned.
                Assert.Equal(new[] { msg.id_Message }, to.GetMessagesInFolder(folder.id_Group, 0, 10).Select(m => m.id_Message).ToArray());
                // u-s owns no folders, so the recipient's folder does not appear in the sender's
                // list.
                Assert.Equal(0, from.GetMessageGroups("u-s").Count);

                var contragents = new ContragentGroup { Name = "Партнёры" };
                Assert.True(to.AddContragentGroup(contragents));
                Assert.True(to.AddContragentToGroup("u-r", "c-1", contragents.id_Group));
                Assert.Equal(new[] { "c-1" }, to.GetContragentInFolder(contragents.id_Group, 0, 10).Select(c => c.id_Client).ToArray());
                var details = to.GetClientDetails("c-1");
                // "Отправитель" is the name WithSenderAndRecipient registers for c-1, and u-s is
                // that client's only user.
                Assert.Equal("Отправитель", details.Name);
                Assert.Equal(new[] { "u-s" }, details.Users.Select(u => u.id_User).ToArray());
            });
        }
    }
}
