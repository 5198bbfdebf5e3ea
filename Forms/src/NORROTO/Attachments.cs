/*
 * A WinForms user control that lists file attachments in an owner-drawn details ListView and lets
 * the user add, delete, open, save a copy of, and edit each one. DataLoad copies the caller's
 * attachments into listAttachments and keeps the signer certificates and signature list;
 * UpdateListView then rebuilds every row and icon from that list. Each edit action changes
 * listAttachments first and then calls UpdateListView, which restores the selection by item text.
 * The fourth column is painted with one sign icon per certificate, and the painted rectangles are
 * recorded so MouseMove can show the signer in a tooltip. Files ending in ".p7s.p7m" go through
 * Cryptography.DecryptAndVerify before they are opened or saved.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Windows.Forms;

using GALRIRIX.Common;

namespace NORROTO
{
    public class Attachments : UserControl
    {
        /// <summary>
        /// Contract for resolving a file's small and large icons and its type description from a
        /// file name.
        /// </summary>
        public interface IFileInformer
        {
            Icon GetSmallIcon(string filename);
            Icon GetLargeIcon(string filename);
            string GetTypeFile(string filename);
        }

        /// <summary>
        /// Working copy of the attachments. UpdateListView adds exactly one row per element, in
        /// order, so a row's Index equals its element's position here, and lnkDelete_Click relies
        /// on that.
        /// </summary>
        IList<IAttachment> listAttachments = new List<IAttachment>();

        /// <summary>
        /// Cleared and refilled on every UpdateListView; only rows whose file exists add an icon.
        /// </summary>
        ImageList imgListSmall = new ImageList();
        bool readOnly;

        public bool IsEmpty { get { return listAttachments.Count == 0; } }

        /// <summary>
        /// Signers are drawn on every row, while signatures are drawn only on the row whose index
        /// matches NumberAttachment. signatures must be non-null whenever signers is, because
        /// DrawSubItem reads both under the same check.
        /// </summary>
        IList<X509Certificate2> signers;
        ISignatureList signatures;
        Image signImage = NORROTO.UIBase.Icons.IconList.GetImage("sign.png");
        /// <summary>
        /// Hit-test data for the tooltip: one entry per painted sign icon, holding its rectangle,
        /// certificate and row index.
        /// </summary>
        IList<ISignerToAttachment> signersToAtachment = new List<ISignerToAttachment>();
        ToolTip tooltipSign;
        /// <summary>
        /// Last mouse position that set a tooltip, so the tooltip is not reset while the pointer
        /// stays on the same point.
        /// </summary>
        Point oldPointMouse = Point.Empty;
        public bool isAttachWithoutNote;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel lnkSaveAs;
        private System.Windows.Forms.LinkLabel lnkProperty;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel lnkOpen;
        private System.Windows.Forms.LinkLabel lnkDelete;
        private System.Windows.Forms.LinkLabel lnkAdd;
        private System.Windows.Forms.ListView lvAttachment;

        /// <summary>
        /// CreateHeaders must run after InitializeComponent, since lvAttachment only exists from
        /// then on. Tooltip delays are in milliseconds.
        /// </summary>
        public Attachments()
        {
            InitializeComponent();

            CreateHeaders();

            tooltipSign = new ToolTip();
            tooltipSign.AutoPopDelay = 2000;
            tooltipSign.InitialDelay = 500;
            tooltipSign.ReshowDelay = 500;
        }

        /// <summary>
        /// OwnerDraw is set on the list, so headers are not painted unless this handler asks for
        /// default drawing.
        /// </summary>
        private void lvAttachment_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Only column 3 gets custom painting, and only once signers is set; every other cell is
        /// drawn by default. Icons are laid out left to right 16 px apart, for example at Bounds.X,
        /// X+16, X+32, with all signers first and then the row's own signatures. The row's old hit
        /// rectangles are removed first, so repeated repaints do not pile up duplicates.
        /// </summary>
        private void lvAttachment_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if ((e.ColumnIndex == 3) && (signers != null))
            {
                int x = e.Bounds.X;

                this.DeleteSignerToItemIndex(e.ItemIndex);

                foreach(X509Certificate2 c in signers)
                {
                    this.SetSignature(c, x, e);
                    x = x + 16;
                }

                foreach(ISignature s in signatures.Signatures)
                {
                    if (s.NumberAttachment == e.ItemIndex)
                    {
                        // The signature's raw bytes are turned into a certificate so the tooltip
                        // can read its subject.
                        this.SetSignature(new X509Certificate2(s.RawData), x, e);
                        x = x + 16;
                    }
                }
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// Draws one 16x16 sign icon at the top of the cell and records its rectangle, certificate
        /// and row so lvAttachment_MouseMove can hit-test it.
        /// </summary>
        private void SetSignature(X509Certificate2 cert, int XImage, DrawListViewSubItemEventArgs e)
        {
            Rectangle imageRect = new Rectangle(XImage, e.Bounds.Y, 16, 16);

            e.Graphics.DrawImage(signImage, imageRect);

            SignerToAttachment signerToAtach = new SignerToAttachment();
            signerToAtach.Rectangle = imageRect;
            signerToAtach.Certificate = cert;
            signerToAtach.ItemIndex = e.ItemIndex;

            this.signersToAtachment.Add((ISignerToAttachment)signerToAtach);
        }

        /// <summary>
        /// Removal is done in two passes because removing items from signersToAtachment while
        /// enumerating it would throw InvalidOperationException.
        /// </summary>
        public void DeleteSignerToItemIndex(int itemIndex)
        {
            IList<ISignerToAttachment> removes = new List<ISignerToAttachment>();
            foreach (ISignerToAttachment signer in signersToAtachment)
            {
                if (signer.ItemIndex == itemIndex)
                {
                    removes.Add(signer);
                }
            }

            foreach (ISignerToAttachment signer in removes)
            {
                signersToAtachment.Remove(signer);
            }
        }

        #region Properties

        /// <summary>
        /// Write-only property. readOnly is also passed to FormAttachment and checked again in
        /// ChangeEnabledLink, so Delete stays disabled after later selection changes.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                lnkAdd.Enabled = lnkDelete.Enabled = !value;
                readOnly = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the four columns in a fixed order; index 3, the signed/encrypted column, is the
        /// one DrawSubItem paints. Widths are in pixels.
        /// </summary>
        private void CreateHeaders()
        {
            lvAttachment.Columns.Clear();

            ColumnHeader colHeader;

            colHeader = new ColumnHeader();
            colHeader.Text = "Имя";
            colHeader.Width = 200;
            lvAttachment.Columns.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Text = "Тип";
            colHeader.Width = 100;
            lvAttachment.Columns.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Text = "Размер";
            colHeader.Width = 80;
            colHeader.TextAlign = HorizontalAlignment.Right;
            lvAttachment.Columns.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Text = "Подписано/Зашифровано";
            colHeader.Width = 150;
            lvAttachment.Columns.Add(colHeader);
        }

        /// <summary>
        /// The list is copied element by element, so later changes to the caller's list do not
        /// affect this control. The attachment objects themselves are still shared, so property
        /// edits reach the caller.
        /// </summary>
        public void DataLoad(IList<IAttachment> attachments, IList<X509Certificate2> signers, ISignatureList signatures)
        {
            this.signers = signers;
            this.signatures = signatures;
            listAttachments.Clear();
            foreach (IAttachment attach in attachments)
            {
                listAttachments.Add(attach);
            }

            UpdateListView();
        }

        /// <summary>
        /// IndexOf finds attach, or the first element equal to it, at an index below Count, so the
        /// first branch runs. It sets that element's Name, FileName and Note from attach and
        /// appends it to the caller's list, which is not cleared first.
        /// </summary>
        public void DataSave(IList<IAttachment> attachments)
        {
            foreach (IAttachment attach in listAttachments)
            {
                int index = listAttachments.IndexOf(attach);
                if (index < listAttachments.Count)
                {
                    listAttachments[index].Name = attach.Name;
                    listAttachments[index].FileName = attach.FileName;
                    listAttachments[index].Note = attach.Note;
                    attachments.Add(listAttachments[index]);
                }
                else
                {
                    attachments.Add(attach);
                }
            }
        }

        /// <summary>
        /// Selection is captured by item text before the rows are recreated and reapplied
        /// afterwards; rows sharing a name are all reselected. BeginUpdate and EndUpdate suppress
        /// repainting while the rows are rebuilt.
        /// </summary>
        private void UpdateListView()
        {
            IList selItems = GetSelectItems();

            lvAttachment.Items.Clear();

            imgListSmall.Images.Clear();
            imgListSmall.ImageSize = new Size(16, 16);
            imgListSmall.ColorDepth = ColorDepth.Depth32Bit;

            lvAttachment.BeginUpdate();
            foreach (IAttachment attach in listAttachments)
            {
                LoadDataFile(attach);
            }
            lvAttachment.SmallImageList = imgListSmall;
            lvAttachment.EndUpdate();

            SetSelectItems(selItems);
        }

        /// <summary>
        /// When the file is missing, the row gets only the name, with no icon, type, size or
        /// signature cell. It still adds exactly one row, which keeps row indices aligned with
        /// listAttachments.
        /// </summary>
        private void LoadDataFile(IAttachment attach)
        {
            if (!File.Exists(attach.FileName))
            {
                ListViewItem li = new ListViewItem();
                li.Text = attach.Name;
                li.Tag = attach;
                lvAttachment.Items.Add(li);
                return;
            }

            FileInfo fileInfo = new FileInfo(attach.FileName);
            string str = fileInfo.FullName;
            // A signed and encrypted file is copied next to the original without the suffix so the
            // shell reports the inner type, e.g. "report.pdf.p7s.p7m" becomes "_report.pdf".
            // File.Copy without overwrite throws if that copy name already exists.
            if (fileInfo.FullName.EndsWith(".p7s.p7m")) // подпись и шифрование
            {
                str = Path.Combine(fileInfo.DirectoryName, "_" + fileInfo.Name.Replace(".p7s.p7m", ""));
                File.Copy(fileInfo.FullName, str);
            }

            AddImage(str);

            ListViewItem lvi = new ListViewItem();
            lvi.Text = attach.Name;
            lvi.Tag = attach;
            // AddImage has just appended this file's icon, so it is the last one in the list.
            lvi.ImageIndex = imgListSmall.Images.Count - 1;

            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = ShellIcon.GetTypeFile(str);
            lvi.SubItems.Add(subItem);

            subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = SizeFile(fileInfo.Length);
            lvi.SubItems.Add(subItem);

            // Empty placeholder for column 3, which DrawSubItem paints with sign icons.
            subItem = new ListViewItem.ListViewSubItem();
            lvi.SubItems.Add(subItem);

            lvAttachment.Items.Add(lvi);

            // Deletes the temporary copy, which exists only when a ".p7s.p7m" file was copied
            // above.
            if (str != fileInfo.FullName)
            {
                File.Delete(str);
            }
        }

        /// <summary>
        /// Integer division truncates, so 1023 is shown in bytes, while 1536 and 2047 both show as
        /// 1 in kilobytes.
        /// </summary>
        private string SizeFile(long length)
        {
            string strLength = length.ToString();

            if (length >= 1024)
                return string.Format("{0} КБ", length / 1024);
            else
                return string.Format("{0} Б", strLength);
        }

        private void AddImage(string file)
        {
            Icon smallIc = ShellIcon.GetSmallIcon(file);
            imgListSmall.Images.Add(smallIc);
        }

        /// <summary>
        /// Stores item texts rather than items or indices, because UpdateListView recreates every
        /// row.
        /// </summary>
        private IList GetSelectItems()
        {
            IList list = new ArrayList();
            foreach (ListViewItem item in lvAttachment.SelectedItems)
            {
                list.Add(item.Text);
            }
            return list;
        }

        /// <summary>
        /// ChangeEnabledLink is called explicitly so the links match the restored selection.
        /// </summary>
        private void SetSelectItems(IList items)
        {
            lvAttachment.Focus();
            foreach (ListViewItem item in lvAttachment.Items)
            {
                item.Selected = items.Contains(item.Text);
            }
            ChangeEnabledLink();
        }

        /// <summary>
        /// Works only with exactly one selected row. Changes are written back only on OK, but the
        /// list is rebuilt either way.
        /// </summary>
        private void ShowAttachmentInfo()
        {
            if (lvAttachment.SelectedItems.Count != 1)
                return;

            IAttachment attachment = lvAttachment.SelectedItems[0].Tag as IAttachment;

            FormAttachment formAttachment = new FormAttachment();
            formAttachment.DataLoad(attachment);
            formAttachment.ReadOnly = readOnly;

            if (formAttachment.ShowDialog() == DialogResult.OK)
            {
                formAttachment.DataSave(attachment);
            }

            UpdateListView();
        }

        #endregion

        #region Events

        /// <summary>
        /// A signed and encrypted file is decrypted into the temp folder under its name minus
        /// ".p7s.p7m", e.g. "a.xml.p7s.p7m" becomes "&lt;temp&gt;\a.xml". If decryption fails,
        /// nothing is opened.
        /// </summary>
        private void lnkOpen_Click(object sender, EventArgs e)
        {
            if (lvAttachment.SelectedItems.Count != 1)
                return;

            IAttachment attachment = lvAttachment.SelectedItems[0].Tag as IAttachment;

            List<string> xmlTypes = new List<string>();
            xmlTypes.Add("i");
            xmlTypes.Add("c");
            xmlTypes.Add("v");
            xmlTypes.Add("r");

            string fileName = attachment.FileName;

            if (!File.Exists(attachment.FileName))
            {
                Alert.Warning(this, string.Format("Файл {0} не найден", attachment.FileName));
                return;
            }

            if (attachment.FileName.EndsWith(".p7s.p7m")) // подпись и шифрование
            {
                string folder = Path.GetTempPath();
                string name = new FileInfo(attachment.FileName).Name;
                fileName = Path.Combine(folder, name.Substring(0, name.Length - ".p7s.p7m".Length));

                if (!Cryptography.Instance.DecryptAndVerify(attachment.FileName, fileName))
                {
                    Alert.Warning(this, "Файл не был расшифрован");
                    return;
                }
            }

            // Attachment types "i", "c", "v", "r" and "f" open in FormAttachmentXml; any other
            // type goes to the shell.
            if (xmlTypes.Contains(attachment.AttachmentType) || attachment.AttachmentType == "f")
            {
                FormAttachmentXml form = new FormAttachmentXml();
                form.DataLoad(fileName);
                form.ShowDialog(this);
            }
            else
            {
                WinAPIWrapper.ShellExecute(fileName);
            }
        }

        private void lnkProperty_Click(object sender, EventArgs e)
        {
            ShowAttachmentInfo();
        }

        private void lnkAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Filter = "Все файлы (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                AddFilesToList(dialog.FileNames);
            }
        }

        /// <summary>
        /// Each accepted file is added before the next one is checked, so two files with the same
        /// name in one selection are also caught. The list is refreshed once, after the whole
        /// batch.
        /// </summary>
        private void AddFilesToList(string[] files)
        {
            foreach (string file in files)
            {
                NORROTO.Mock.Attachment attach = new NORROTO.Mock.Attachment();
                attach.Name = Path.GetFileNameWithoutExtension(file);
                attach.FileName = file;

                FileInfo fi = new FileInfo(file);
                if (CheckDuplicateFileName(fi.Name))
                {
                    string message = string.Format("Вложение \"{0}\" уже существует", fi.Name);
                    Alert.Warning(this, message);
                }
                else
                {
                    listAttachments.Add(attach);
                }
            }
            UpdateListView();
        }

        /// <summary>
        /// Row indices map straight to listAttachments positions. Each RemoveAt shifts later
        /// elements down, so the order set by ReverseIntComparer matters, and indices past the end
        /// are skipped.
        /// </summary>
        private void lnkDelete_Click(object sender, EventArgs e)
        {
            if (lvAttachment.SelectedItems.Count == 0)
                return;

            if (!Alert.YesNo(this, "Вы действительно хотите удалить выделенные вложения?"))
                return;

            ArrayList numbers = new ArrayList();
            foreach (ListViewItem item in lvAttachment.SelectedItems)
            {
                numbers.Add(item.Index);
            }
            numbers.Sort(new ReverseIntComparer());
            foreach (int number in numbers)
            {
                if (number < listAttachments.Count)
                {
                    listAttachments.RemoveAt(number);
                }
            }
            UpdateListView();
        }

        private void lvAttachment_DoubleClick(object sender, EventArgs e)
        {
            ShowAttachmentInfo();
        }

        private void lvAttachment_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeEnabledLink();
        }

        /// <summary>
        /// Open, Properties and Save As need exactly one selected row; Delete needs at least one
        /// and a writable control.
        /// </summary>
        private void ChangeEnabledLink()
        {
            lnkOpen.Enabled = lnkProperty.Enabled = lnkSaveAs.Enabled = (lvAttachment.SelectedItems.Count == 1);
            lnkDelete.Enabled = !readOnly && lvAttachment.SelectedItems.Count != 0;
        }

        /// <summary>
        /// The start folder comes from the stored PathForAttachments setting and falls back to C:\
        /// when it is null or empty. The suggested name drops ".p7s.p7m".
        /// </summary>
        private void lnkSaveAs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (lvAttachment.SelectedItems.Count != 1)
                return;

            IAttachment attachment = lvAttachment.SelectedItems[0].Tag as IAttachment;

            if (!File.Exists(attachment.FileName))
            {
                Alert.Warning(this, string.Format("Файл {0} не найден", attachment.FileName));
                return;
            }

            FileInfo fi = new FileInfo(attachment.FileName);

            SaveFileDialog dc = new SaveFileDialog();
            dc.Title = "Сохранить как…";
            dc.RestoreDirectory = true;
            dc.InitialDirectory = String.IsNullOrEmpty(((ISettingHome)NORROTO.NHiber.Home.Instance).LastSettings.PathForAttachments) ? @"C:\" : ((ISettingHome)NORROTO.NHiber.Home.Instance).LastSettings.PathForAttachments;
            dc.FileName = fi.Name.Replace(".p7s.p7m", "");

            if (dc.ShowDialog() == DialogResult.OK)
            {
                SaveAttachmentFile(fi.FullName, dc.FileName);
            }
        }

        /// <summary>
        /// An encrypted source is decrypted straight into the destination; any other file is
        /// copied, overwriting an existing file.
        /// </summary>
        private void SaveAttachmentFile(string sourceFileName, string destFileName)
        {
            if (sourceFileName.EndsWith(".p7s.p7m")) // подпись и шифрование
            {
                Cryptography.Instance.DecryptAndVerify(sourceFileName, destFileName);
            }
            else
                File.Copy(sourceFileName, destFileName, true);
        }

        #endregion

        #region Mouse Events
        /// <summary>
        /// Tooltip text is two readable parts of the certificate subject joined by " - ". It is set
        /// on the whole ListView, so it stays until another icon is hovered.
        /// </summary>
        private void lvAttachment_MouseMove(object sender, MouseEventArgs e)
        {
            foreach(ISignerToAttachment signer in signersToAtachment)
            {
                if (signer.Rectangle.Contains(e.Location) && oldPointMouse != e.Location)
                {
                    oldPointMouse = e.Location;
                    string tooltip = string.Format("{0} - {1}", NORROTO.NHiber.Util.CertificateInfo.GetReadableUser(signer.Certificate.Subject), NORROTO.NHiber.Util.CertificateInfo.GetReadableClient(signer.Certificate.Subject));
                    tooltipSign.SetToolTip(lvAttachment, tooltip);
                }
            }
        }
        #endregion

        #region Check Fields function
        /// <summary>
        /// Compares only the file-name part, using culture-sensitive CompareTo, so "C:\a\x.txt" and
        /// "D:\b\x.txt" count as duplicates.
        /// </summary>
        private bool CheckDuplicateFileName(string fileName)
        {
            foreach (IAttachment attach in listAttachments)
            {
                FileInfo fi = new FileInfo(attach.FileName);
                if (fi.Name.CompareTo(fileName) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// components holds designer-created resources, which are released only on an explicit
        /// Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list fills the top and the links sit along the bottom edge. Open, Properties, Save
        /// As and Delete start disabled until ChangeEnabledLink sees a selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.lnkSaveAs = new System.Windows.Forms.LinkLabel();
            this.lnkProperty = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.lnkOpen = new System.Windows.Forms.LinkLabel();
            this.lnkDelete = new System.Windows.Forms.LinkLabel();
            this.lnkAdd = new System.Windows.Forms.LinkLabel();
            this.lvAttachment = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // lnkSaveAs
            // 
            this.lnkSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkSaveAs.AutoSize = true;
            this.lnkSaveAs.Enabled = false;
            this.lnkSaveAs.Location = new System.Drawing.Point(193, 188);
            this.lnkSaveAs.Name = "lnkSaveAs";
            this.lnkSaveAs.Size = new System.Drawing.Size(87, 13);
            this.lnkSaveAs.TabIndex = 86;
            this.lnkSaveAs.TabStop = true;
            this.lnkSaveAs.Text = "Сохранить как…";
            this.lnkSaveAs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSaveAs_LinkClicked);
            // 
            // lnkProperty
            // 
            this.lnkProperty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkProperty.AutoSize = true;
            this.lnkProperty.Enabled = false;
            this.lnkProperty.Location = new System.Drawing.Point(286, 188);
            this.lnkProperty.Name = "lnkProperty";
            this.lnkProperty.Size = new System.Drawing.Size(55, 13);
            this.lnkProperty.TabIndex = 85;
            this.lnkProperty.TabStop = true;
            this.lnkProperty.Text = "Свойства";
            this.lnkProperty.Click += new System.EventHandler(this.lnkProperty_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label3.Location = new System.Drawing.Point(56, 185);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 17);
            this.label3.TabIndex = 84;
            this.label3.Text = "|";
            // 
            // lnkOpen
            // 
            this.lnkOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkOpen.AutoSize = true;
            this.lnkOpen.Enabled = false;
            this.lnkOpen.Location = new System.Drawing.Point(130, 188);
            this.lnkOpen.Name = "lnkOpen";
            this.lnkOpen.Size = new System.Drawing.Size(57, 13);
            this.lnkOpen.TabIndex = 83;
            this.lnkOpen.TabStop = true;
            this.lnkOpen.Text = "Открыть…";
            this.lnkOpen.Click += new System.EventHandler(this.lnkOpen_Click);
            // 
            // lnkDelete
            // 
            this.lnkDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkDelete.Enabled = false;
            this.lnkDelete.LinkColor = System.Drawing.Color.Red;
            this.lnkDelete.Location = new System.Drawing.Point(64, 188);
            this.lnkDelete.Name = "lnkDelete";
            this.lnkDelete.Size = new System.Drawing.Size(56, 16);
            this.lnkDelete.TabIndex = 82;
            this.lnkDelete.TabStop = true;
            this.lnkDelete.Text = "Удалить";
            this.lnkDelete.Click += new System.EventHandler(this.lnkDelete_Click);
            // 
            // lnkAdd
            // 
            this.lnkAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lnkAdd.Location = new System.Drawing.Point(2, 188);
            this.lnkAdd.Name = "lnkAdd";
            this.lnkAdd.Size = new System.Drawing.Size(64, 16);
            this.lnkAdd.TabIndex = 81;
            this.lnkAdd.TabStop = true;
            this.lnkAdd.Text = "Добавить";
            this.lnkAdd.Click += new System.EventHandler(this.lnkAdd_Click);
            // 
            // lvAttachment
            // 
            this.lvAttachment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAttachment.FullRowSelect = true;
            this.lvAttachment.Location = new System.Drawing.Point(1, 1);
            this.lvAttachment.Name = "lvAttachment";
            this.lvAttachment.OwnerDraw = true;
            this.lvAttachment.Size = new System.Drawing.Size(416, 181);
            this.lvAttachment.TabIndex = 80;
            this.lvAttachment.UseCompatibleStateImageBehavior = false;
            this.lvAttachment.View = System.Windows.Forms.View.Details;
            this.lvAttachment.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lvAttachment_DrawColumnHeader);
            this.lvAttachment.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lvAttachment_DrawSubItem);
            this.lvAttachment.SelectedIndexChanged += new System.EventHandler(this.lvAttachment_SelectedIndexChanged);
            this.lvAttachment.DoubleClick += new System.EventHandler(this.lvAttachment_DoubleClick);
            this.lvAttachment.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvAttachment_MouseMove);
            // 
            // Attachments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lnkSaveAs);
            this.Controls.Add(this.lnkProperty);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lnkOpen);
            this.Controls.Add(this.lnkDelete);
            this.Controls.Add(this.lnkAdd);
            this.Controls.Add(this.lvAttachment);
            this.Name = "Attachments";
            this.Size = new System.Drawing.Size(417, 205);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
