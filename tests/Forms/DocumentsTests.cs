/*
 * Tests the Documents tree for a letter that has no sub-letter list. It checks the three group
 * nodes, shows that selecting an attachment exposes that same object and enables opening, and
 * checks that the unload link passes the selected group to the load delegate as flags.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using NORROTO;
using Xunit;

namespace Tests.Forms
{
    /// <summary>
    /// The letter form's "Документооборот" tab (the WinForms tree; the form itself hosts WPF
    /// controls, which Mono does not load).
    /// </summary>
    [Collection("WinForms")]
    public class DocumentsTests
    {
        [Fact]
        public void TheTreeOfALetterWithoutSubLettersOpensAndUnloadsItsAttachments()
        {
            NORROTO.Mock.Attachment invoice = new NORROTO.Mock.Attachment { Name = "счет", FileName = "счет.xml" };
            string unloaded = null;
            // The sentinel is not null, so Assert.Null below proves the delegate really ran and
            // was given a null parent.
            object unloadedParent = "none";
            using (Form host = new Form())
            {
                Documents documents = new Documents { Dock = DockStyle.Fill };
                host.Controls.Add(documents);
                documents.SetDelegateLoadData((all, attachments, docs, content, message, supervisory, parent) =>
                {
                    // The six booleans are concatenated in order, so
                    // "FalseTrueFalseFalseFalseFalse" means only the attachments flag was set.
                    unloaded = string.Format("{0}{1}{2}{3}{4}{5}", all, attachments, docs, content, message, supervisory);
                    unloadedParent = parent;
                    return string.Empty;
                });
                host.Show();

                // a letter without id_Message has no sub-letter list (null)
                documents.UpdateList(null, new NORROTO.Mock.SignatureList(), new List<IAttachment> { invoice }, new List<IDocument>(), null);
                TreeView tree = documents.Find<TreeView>("tree");
                TreeNode letter = tree.Nodes[0];
                Assert.Equal("Отправление", letter.Text);
                Assert.Equal(new[] { "Общие", "Вложения", "Служебные документы" }, new[] { letter.Nodes[0].Text, letter.Nodes[1].Text, letter.Nodes[2].Text });
                // Without sub-letters there is no fourth node.
                Assert.Equal(3, letter.Nodes.Count);

                // the attachment node is what the form opens (as NORROTO.IAttachment)
                tree.SelectedNode = letter.Nodes[1].Nodes[0];
                Assert.Same(invoice, documents.CurrentDocument);
                Assert.True(documents.Find<LinkLabel>("lnkOpen").Enabled);

                // Selecting the "Вложения" group rather than a single attachment decides which
                // flag the unload sends.
                tree.SelectedNode = letter.Nodes[1];
                // The handler is called directly with a null sender and null arguments, so it must
                // not depend on them.
                typeof(Documents).GetMethod("lnkLoad_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(documents, new object[] { null, null });
                Assert.Equal("FalseTrueFalseFalseFalseFalse", unloaded);
                Assert.Null(unloadedParent);
                host.Close();
            }
        }
    }
}
