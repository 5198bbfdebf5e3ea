/*
 * Builds and maintains a tree of a letter's parts and lets the user open or export the selected
 * part. DataLoad and UpdateList build the hierarchy through FillLetter, which fills the "Общие",
 * "Вложения", "Служебные документы" and sub-letter branches. Each export-relevant node stores its
 * domain object in TreeNode.Tag. Selecting a node copies that Tag into CurrentDocument and
 * refreshes which links are enabled. Opening and exporting are handed to the delegates set through
 * SetDelegateDoubleClick and SetDelegateLoadData, and home must be assigned before any fill runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using NORROTO.Mock;
using System.Security.Cryptography;
using GALRIRIX.Common;
namespace NORROTO
{
    public partial class Documents : UserControl
    {
        public delegate void TreeDoubleCklick();
        /// <summary>
        /// Export callback. The first flag asks for everything, the next five flags say which
        /// branch is selected, and parent is the letter object the branch belongs to. It returns
        /// the save path, or an empty string when nothing was saved.
        /// </summary>
        public delegate string LoadData(bool loadAll, bool loadAttachments, bool loadDocuments, bool loadContent, bool loadMessage, bool loadSupervisory, object parent);
        public IHome home;
        internal TreeDoubleCklick delegateTreeDoubleClick;
        internal LoadData delegateLoadData;
        /// <summary>
        /// Tag of the selected node, or null for grouping nodes and the root, which carry no Tag.
        /// </summary>
        object _CurrentDocument;
        /// <summary>
        /// Read together with the current selection by ChangeEnabledLink and the ReadOnly setter to
        /// decide which links are enabled.
        /// </summary>
        bool readOnly = false;
        TreeNode selectedNode = null;



        public object CurrentDocument
        {
            get { return _CurrentDocument; }
            set { _CurrentDocument = value; }
        }


        /// <summary>
        /// Применяем к TreeView тему проводника
        /// </summary>
        [System.Runtime.InteropServices.DllImport("uxtheme", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private extern static int SetWindowTheme(IntPtr hWnd, string appName, string partList);


        public Documents()
        {
            InitializeComponent();
            // Applies the Explorer visual style to the tree through its native window handle,
            // which is created on this access.
            SetWindowTheme(tree.Handle, "explorer", null);
            ChangeEnabledLink();
        }

        public void SetIconList(ImageList iconList)
        {
            tree.ImageList = iconList;
        }
        public void SetDelegateDoubleClick(TreeDoubleCklick d)
        {
            delegateTreeDoubleClick = d;
        }
        public void SetDelegateLoadData(LoadData d)
        {
            delegateLoadData = d;
        }
        /// <summary>
        /// Repeats the ChangeEnabledLink rules so the links update at once, and also toggles
        /// "export all", which depends only on this flag.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                readOnly = value;
                lnkLoadAll.Enabled = !value;
                lnkOpen.Enabled = _CurrentDocument != null && !readOnly;
                lnkLoad.Enabled = tree.SelectedNode != null && !readOnly;
            }
        }
        /// <summary>
        /// Builds the whole new tree while it is detached and only then swaps it into the view
        /// inside BeginUpdate/EndUpdate, so the old content stays visible until the swap. Selecting
        /// the root fires AfterSelect, which resets CurrentDocument to the root's null Tag.
        /// </summary>
        public void DataLoad(IList<X509Certificate2> signers, ISignatureList signatures, IList<IAttachment> attachments, IList<IDocument> documents, IEnumerable<ILetter> protocols, IEnumerable<ILetter> replies)
        {
            TreeNode letter = AddRootNode("Отправление");
            FillLetter(letter, signers, signatures, attachments, documents, protocols, replies);

            tree.BeginUpdate();
            tree.Nodes.Clear();
            tree.Nodes.Add(letter);
            tree.ExpandAll();
            tree.EndUpdate();
            if (tree.Nodes.Count > 0)
            {
                tree.SelectedNode = tree.Nodes[0];
            }
        }

        /// <summary>
        /// Shared by the top-level letter and by each sub-letter. The sub-letter branches are added
        /// only when their sequence is non-null and non-empty.
        /// </summary>
        void FillLetter(TreeNode rootNode, IList<X509Certificate2> signers, ISignatureList signatures, IList<IAttachment> attachments, IList<IDocument> documents, IEnumerable<ILetter> protocols, IEnumerable<ILetter> replies)
        {
            TreeNode child = AddNode("Общие", rootNode, 1);
            FillCommonNode(child, signers, signatures);
            child = AddNode("Вложения", rootNode, 3);
            FillAttachmentNode(child, attachments, signers, signatures);
            child = AddNode("Служебные документы", rootNode, 5);
            FillDocumentNode(child, documents);
            if (protocols != null && protocols.Count() > 0)
            {
                child = AddNode("Подчиненные", rootNode, 8);
                FillSubLettersNode(child, protocols);
            }

            if (replies != null && replies.Count() > 0)
            {
                child = AddNode("Связанные", rootNode, 8);
                FillSubLettersNode(child, replies);
            }


        }

        /// <summary>
        /// Заполнить список подписывающих лиц
        /// </summary>
        /// <param name="node">Родительская нода</param>
        /// <param name="signers">Подписывающие лица</param>
        void FillSignerNode(TreeNode node, IList<X509Certificate2> signers)
        {
            // Clears the node first, so this overload must run before the signature overload,
            // which only appends.
            node.Nodes.Clear();
            if (signers == null)
            {
                return;
            }
            foreach (X509Certificate2 signer in signers)
            {
                // Casts home to IDuplicateHome to resolve each certificate to a user and client.
                // The node text is "user, client name, INN".
                ICertificate cert = ((IDuplicateHome)home).FindDuplicateCertificate(signer);
                string nodeText = string.Format("{0}, {1}, {2}", cert.User.UserName, cert.Client.GlobalName, cert.Client.INN);
                AddNode(nodeText, node, signer, 7);
            }

        }
        /// <summary>
        /// Adds a node for each signature whose NumberAttachment equals index, so one signature
        /// list serves both the letter text and the attachments. For example, index 0 matches the
        /// first attachment.
        /// </summary>
        void FillSignerNode(TreeNode node, ISignatureList signatures, int index)
        {
            // Expects a non-null list; unlike the certificate overload, there is no null check
            // here.
            foreach (ISignature _curSign in signatures.Signatures)
            {
                if (_curSign.NumberAttachment == index)
                {
                    // Takes the display name from the session user found by UserId, not from the
                    // certificate.
                    IUser us = ((IGetInSessionHome)home).GetUserInSession(_curSign.UserId);
                    X509Certificate2 _cert = new X509Certificate2(_curSign.RawData);
                    string nodeText = string.Format("{0}, {1}, {2}", us.UserName, us.Client.GlobalName, us.Client.INN);
                    AddNode(nodeText, node, _curSign, 7);
                }
            }
        }

        /// <summary>
        /// Заполнить ноду связанную с общей частью письма
        /// </summary>
        /// <param name="node">Нода содержащая то же</param>
        /// <param name="signers">Подписывающие лица</param>
        /// <param name="signatures">Подписи</param>
        void FillCommonNode(TreeNode node, IList<X509Certificate2> signers, ISignatureList signatures)
        {
            TreeNode content = AddNode("Текст письма", node, 2);
            FillSignerNode(content, signers);
            // -1 is the attachment number used for signatures of the letter text itself.
            FillSignerNode(content, signatures, -1);
        }
        /// <summary>
        /// Заполнить список вложений
        /// </summary>
        /// <param name="node">Родительская нода</param>
        /// <param name="attachments">Список вложений</param>
        /// <param name="signers">Подписывающие лица</param>
        /// <param name="signatures">Подписся</param>
        void FillAttachmentNode(TreeNode node, IList<IAttachment> attachments, IList<X509Certificate2> signers, ISignatureList signatures)
        {
            node.Nodes.Clear();
            if (attachments == null)
            {
                return;
            }
            // Position in the attachments list, matched against ISignature.NumberAttachment.
            int index = 0;
            foreach (IAttachment attach in attachments)
            {
                TreeNode child = AddNode(attach.Name, node, attach, 4);
                FillSignerNode(child, signers);
                FillSignerNode(child, signatures, index);
                index++;
            }
        }
        /// <summary>
        /// Заполнить список документов
        /// </summary>
        /// <param name="node">Родительская нода</param>
        /// <param name="documents">Список документов</param>
        void FillDocumentNode(TreeNode node, IList<IDocument> documents)
        {
            node.Nodes.Clear();
            if (documents == null)
            {
                return;
            }
            foreach (IDocument doc in documents)
            {
                TreeNode child = AddNode(doc.Subject, node, doc, 6);
                // Each document carries its own signature XML, parsed separately from the letter's
                // signatures.
                ISignatureList subsignatures = SignatureList.ParseXmlString(doc.SignaturesXml);
                foreach (ISignature curSign in subsignatures.Signatures)
                {
                    // An empty user id marks the operator's own signature, so it gets a fixed
                    // label instead of a user lookup.
                    if (curSign.UserId == Guid.Empty)
                    {
                        AddNode("Специализированный оператор связи", child, curSign, 7);
                    }
                    else
                    {
                        var us = ((IGetInSessionHome)home).GetUserInSession(curSign.UserId);
                        X509Certificate2 _cert = new X509Certificate2(curSign.RawData);
                        string nodeText = string.Format("{0}, {1}, {2}", us.UserName, us.Client.GlobalName, us.Client.INN);
                        AddNode(nodeText, child, curSign, 7);
                    }
                }
            }
        }

        /// <summary>
        /// The parameter receives either the protocols or the replies sequence. Each item becomes a
        /// node tagged with the ILetter and filled as a letter in its own right.
        /// </summary>
        void FillSubLettersNode(TreeNode node, IEnumerable<ILetter> protocols)
        {
            node.Nodes.Clear();
            if (protocols == null)
            {
                return;
            }
            foreach (ILetter protocol in protocols)
            {
                TreeNode child = AddNode(protocol.Subject, node, protocol, 0);
                FillSubLetterNode(child, protocol);
            }

        }

        void FillSubLetterNode(TreeNode node, ILetter protocol)
        {
            node.Nodes.Clear();
            if (protocol == null)
            {
                return;
            }

            var stubList = Client.Client.GetListSigner(protocol);
            var subsignatures = SignatureList.ParseXmlString(protocol.SignaturesXml);
            // Passes null for protocols and replies, so the nesting stops after one level of
            // sub-letters.
            FillLetter(node, stubList, subsignatures, protocol.Attachments, protocol.Documents, null, null);

        }


        /// <summary>
        /// Creates the node detached; DataLoad adds it to the tree after filling.
        /// </summary>
        TreeNode AddRootNode(string nodeText)
        {
            TreeNode child = new TreeNode(nodeText);
            child.ImageIndex = child.SelectedImageIndex = 0;
            return child;
        }
        TreeNode AddNode(string nodeText, TreeNode parentNode, int imageIndex)
        {
            TreeNode child = new TreeNode(nodeText);
            // Index 0 is skipped, so the node keeps the tree's default image.
            if (imageIndex != 0)
            {
                child.ImageIndex = child.SelectedImageIndex = imageIndex;
            }
            parentNode.Nodes.Add(child);
            return child;
        }
        TreeNode AddNode(string nodeText, TreeNode parentNode, object tag, int imageIndex)
        {
            TreeNode child = new TreeNode(nodeText);
            child.Tag = tag;
            if (imageIndex != 0)
            {
                child.ImageIndex = child.SelectedImageIndex = imageIndex;
            }
            parentNode.Nodes.Add(child);
            return child;
        }

        /// <summary>
        /// Saves the selected node's FullPath so the selection can be restored after the rebuild.
        /// For example, "Отправление\Вложения\a.pdf" (with the default "\" separator) is found
        /// again if an attachment with that name still exists. Sub-letters are split by
        /// IsWorkflowOwner.
        /// </summary>
        public void UpdateList(IList<X509Certificate2> signers, ISignatureList signatures, IList<IAttachment> attachments, IList<IDocument> documents, IList<ILetter> subletters)
        {
            selectedNode = tree.SelectedNode;
            string selectedPath = selectedNode != null ? selectedNode.FullPath : null;
            // Letters that are not workflow owners go under "Подчиненные" and owners go under
            // "Связанные". A letter without id_Message has no sub-letters (null).
            if (subletters == null)
                subletters = new List<ILetter>();
            var protocols = subletters.Where(l => !l.IsWorkflowOwner);
            var replies = subletters.Where(l => l.IsWorkflowOwner);
            DataLoad(signers, signatures, attachments, documents, protocols, replies);
            selectedNode = FindNodeByPath(tree.Nodes, selectedPath);
            if (selectedNode != null)
            {
                tree.SelectedNode = selectedNode;
            }

        }

        /// <summary>
        /// Depth-first search that returns the first node whose FullPath matches. With duplicate
        /// sibling texts, the earliest one wins. A null path returns null.
        /// </summary>
        private TreeNode FindNodeByPath(TreeNodeCollection nodes, string path)
        {
            if (path == null)
            {
                return null;
            }
            foreach (TreeNode node in nodes)
            {
                if (node.FullPath == path)
                {
                    return node;
                }
                TreeNode found = FindNodeByPath(node.Nodes, path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void tree_DoubleClick(object sender, EventArgs e)
        {
            // Both double-click and "Открыть" call the same delegate, so it must be set before the
            // user interacts with the tree.
            delegateTreeDoubleClick();
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            _CurrentDocument = tree.SelectedNode.Tag;
            ChangeEnabledLink();
        }

        void ChangeEnabledLink()
        {
            lnkOpen.Enabled = _CurrentDocument != null && !readOnly;
            lnkLoad.Enabled = tree.SelectedNode != null && !readOnly;
        }

        /// <summary>
        /// Chooses the export kind from the selected node's text. It then works out which letter
        /// object the branch belongs to by walking up the tree. For the root, that object is null
        /// because the root has no Tag.
        /// </summary>
        private void lnkLoad_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            bool isAttachmentSelected = tree.SelectedNode.Text == "Вложения";
            bool isDocumentSelected = tree.SelectedNode.Text == "Служебные документы";
            bool isContentSelected = tree.SelectedNode.Text == "Текст письма" || tree.SelectedNode.Text == "Общие";
            bool isMessageSelected = tree.SelectedNode.Text == "Отправление" || tree.SelectedNode.Text == "Протокол";
            bool isSupervisoryOrgsSelected = tree.SelectedNode.Text == "Подчиненные";
            // For a tagged node (an attachment, document or signature), the owner is normally the
            // parent's Tag.
            object curParent = _CurrentDocument != null ? tree.SelectedNode.Parent.Tag : null;
            // A signature under "Текст письма" sits at Letter > Общие > Текст письма > signature,
            // so three levels up is the letter node.
            if (_CurrentDocument is ISignature && tree.SelectedNode.Parent.Text == "Текст письма")
            {
                curParent = tree.SelectedNode.Parent.Parent.Parent.Tag;
            }
            if (isMessageSelected)
            {
                curParent = tree.SelectedNode.Tag;
            }
            // "Текст письма" is two levels below the letter and "Общие" or "Вложения" is one level
            // below, so the owner is taken from the matching ancestor.
            if (isAttachmentSelected || isContentSelected)
            {
                if (tree.SelectedNode.Text == "Текст письма")
                    curParent = tree.SelectedNode.Parent.Parent.Tag;
                else
                    curParent = tree.SelectedNode.Parent.Tag;
            }

            // These branches export their children, so an empty branch is reported instead of
            // calling the delegate.
            if (isAttachmentSelected || isDocumentSelected || isSupervisoryOrgsSelected)
            {
                if (tree.SelectedNode.Nodes.Count == 0)
                {
                    Cursor = Cursors.Default;
                    Alert.Info(this, "Нет данных для выгрузки");
                    return;
                }

            }
            string p = delegateLoadData(false, isAttachmentSelected, isDocumentSelected, isContentSelected, isMessageSelected,  isSupervisoryOrgsSelected, curParent);
            Cursor = Cursors.Default;
            if (p != string.Empty)
            {
                // Attachments and documents are saved to a folder, and other exports to a single
                // file.
                Alert.Info(this, string.Format("Данные сохранены в {0} {1}", (isAttachmentSelected || isDocumentSelected) ? "папку" : "файл", p));
            }
        }

        private void lnkLoadAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Passes true for "export all" with no branch flags and no parent.
            string p = delegateLoadData(true, false, false, false, false, false , null);
            Cursor = Cursors.Default;
            if (p != string.Empty)
            {
                Alert.Info(this, string.Format("Данные сохранены в папку {0}", p));
            }
        }

        private void lnkOpen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            delegateTreeDoubleClick();
        }

    }
}
