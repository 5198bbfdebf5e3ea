/*
 * Lets the user pick one object for a field. With nothing picked it shows a search text box; once
 * an object is picked it shows that object as a link, optionally with an add label and a clear
 * link. An ILookUpNestSpecifier does the work: Search returns the chosen object and a nested
 * transaction, Edit opens it, and GetStrings supplies the text for the box and the link.
 * UpdateData rebuilds text and layout from SelectedObject, Required, MultiLine, OrdinaryNew and
 * the nested transaction, but only the SelectedObject and Specifier setters call it, so the other
 * settings must be set first. SelectedObjectChanged fires after a search, a clear, any text change
 * in the box and an enable change of the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALRIRIX.BLL;

using GALRIRIX.Common;

namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Summary description for Nest.
	/// </summary>
	/// 
	public class LookUpNest : System.Windows.Forms.UserControl, ILookUpNest
	{
		private System.Windows.Forms.Label labelChoosed;
		protected System.Windows.Forms.LinkLabel linkLabelChoosed;
		private System.Windows.Forms.LinkLabel linkLabelSearch;
		private System.Windows.Forms.TextBox txtSearchMask;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.LinkLabel linkLabelClear;
        private ToolTip _toolTip = new ToolTip();

        public int MaxLength
        {
            set
            {
                txtSearchMask.MaxLength = value;
            }
        }


		public LookUpNest()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			txtSearchMask.EnabledChanged += new EventHandler(txtSearchMask_EnabledChanged);
			txtSearchMask.TextChanged += new System.EventHandler(txtSearchMask_TextChanged);
			labelChoosed.Visible = false;
			linkLabelChoosed.Visible = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelChoosed = new System.Windows.Forms.Label();
            this.linkLabelChoosed = new System.Windows.Forms.LinkLabel();
            this.linkLabelSearch = new System.Windows.Forms.LinkLabel();
            this.txtSearchMask = new System.Windows.Forms.TextBox();
            this.linkLabelClear = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // labelChoosed
            // 
            this.labelChoosed.Location = new System.Drawing.Point(0, 24);
            this.labelChoosed.Name = "labelChoosed";
            this.labelChoosed.Size = new System.Drawing.Size(64, 20);
            this.labelChoosed.TabIndex = 18;
            this.labelChoosed.Text = "Добавить :";
            this.labelChoosed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabelChoosed
            // 
            this.linkLabelChoosed.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.linkLabelChoosed.BackColor = System.Drawing.SystemColors.Window;
            this.linkLabelChoosed.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.linkLabelChoosed.Location = new System.Drawing.Point(68, 24);
            this.linkLabelChoosed.Name = "linkLabelChoosed";
            this.linkLabelChoosed.Size = new System.Drawing.Size(116, 20);
            this.linkLabelChoosed.TabIndex = 2;
            this.linkLabelChoosed.TabStop = true;
            this.linkLabelChoosed.Text = "Новое предприятие";
            this.linkLabelChoosed.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelChoosed_LinkClicked);
            // 
            // linkLabelSearch
            // 
            this.linkLabelSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelSearch.Location = new System.Drawing.Point(186, 0);
            this.linkLabelSearch.Name = "linkLabelSearch";
            this.linkLabelSearch.Size = new System.Drawing.Size(51, 20);
            this.linkLabelSearch.TabIndex = 1;
            this.linkLabelSearch.TabStop = true;
            this.linkLabelSearch.Text = "Выбрать";
            this.linkLabelSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelSearch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSearch_LinkClicked);
            // 
            // txtSearchMask
            // 
            this.txtSearchMask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchMask.Location = new System.Drawing.Point(0, 0);
            this.txtSearchMask.Name = "txtSearchMask";
            this.txtSearchMask.Size = new System.Drawing.Size(184, 20);
            this.txtSearchMask.TabIndex = 0;
            this.txtSearchMask.Text = "";
            // 
            // linkLabelClear
            // 
            this.linkLabelClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelClear.Location = new System.Drawing.Point(186, 24);
            this.linkLabelClear.Name = "linkLabelClear";
            this.linkLabelClear.Size = new System.Drawing.Size(56, 20);
            this.linkLabelClear.TabIndex = 3;
            this.linkLabelClear.TabStop = true;
            this.linkLabelClear.Text = "Очистить";
            this.linkLabelClear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelClear_LinkClicked);
            // 
            // Nest
            // 
            this.Controls.Add(this.linkLabelClear);
            this.Controls.Add(this.labelChoosed);
            this.Controls.Add(this.linkLabelChoosed);
            this.Controls.Add(this.linkLabelSearch);
            this.Controls.Add(this.txtSearchMask);
            this.Name = "Nest";
            this.Size = new System.Drawing.Size(240, 44);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The nested transaction comes from the last successful search. The root one is passed to
        /// Search and is used by Edit when no nested one exists.
        /// </summary>
        private GALRIRIX.BLL.ITransaction m_nested_transaction = null;
        private GALRIRIX.BLL.ITransaction m_root_transaction = null;
        public GALRIRIX.BLL.ITransaction RootTransaction
        {
            set
            {
                m_root_transaction = value;
            }
        }

        private string m_DefaultSearchMask = string.Empty;
        public string SearchText
        {
            get { return this.txtSearchMask.Text; } 
            set { this.txtSearchMask.Text = value; }
        }

        public GALRIRIX.BLL.ITransaction NestedTransaction
        {
            get
            {
                return m_nested_transaction;
            }
            set
            {
                m_nested_transaction = value;
            }
        }
        public string DefaultSearchMask
        {
            set
            {
                m_DefaultSearchMask = value;
            }
            get
            {
                return m_DefaultSearchMask;
            }
        }

        private ILookUpNestSpecifier m_Specifier = null;

        private object m_SelectedObject = null;

        public object SelectedObject
        {
            get
            {
                return m_SelectedObject;
            }
            set
            {
                m_SelectedObject = value;
                UpdateData();
            }
        }
        public ILookUpNestSpecifier Specifier
        {
            set
            {
                m_Specifier = value;
                UpdateData();
            }
        }

        /// <summary>
        /// Starts from the default mask and an empty link text, and GetStrings may overwrite both
        /// through ref only when an object and a specifier are present. With no selection it
        /// returns early in search mode; otherwise it hides the box and places the link over the
        /// box's row.
        /// </summary>
        private void UpdateData()
        {
            string txtSearchMask = m_DefaultSearchMask;
            string linkLabelChoosed = "";
            if (SelectedObject != null && m_Specifier != null)
            {
                m_Specifier.GetStrings(
                    SelectedObject,
                    ref txtSearchMask,
                    ref linkLabelChoosed);
            }

            this.txtSearchMask.Text = txtSearchMask;
            this.linkLabelChoosed.Text = linkLabelChoosed;
            if (SelectedObject == null)
            {
                this.labelChoosed.Visible = false;
                this.linkLabelChoosed.Visible = false;
                this.txtSearchMask.Visible = true;
                this.linkLabelClear.Visible = false;
                this.linkLabelSearch.Text = "Выбрать";
                this.linkLabelSearch.Visible = true;
                return;
            }
            this.linkLabelChoosed.Visible = true;
            this.linkLabelClear.Visible = !m_Required;
            this.txtSearchMask.Visible = false;

            // The link takes two rows only in multi-line mode, and then only when the field is
            // optional (so the clear link sits below it) or when its text is wider than its
            // current width.
            bool two_lines =
                (m_Required == false || this.linkLabelChoosed.Width < this.linkLabelChoosed.PreferredWidth)
                && multiLine;

            int linkLabelChoosedLeft, linkLabelChoosedWidth, linkLabelChoosedTop, linkLabelChoosedHeight;

            linkLabelChoosedTop = this.txtSearchMask.Location.Y;

            // With the designer positions, two rows give 24 - 0 + 20 = 44 pixels, from the top of
            // the search link to the bottom of the clear link. One row gives the box height of 20.
            linkLabelChoosedHeight = two_lines ?
                this.linkLabelClear.Location.Y - this.linkLabelSearch.Location.Y + this.linkLabelClear.Size.Height : this.txtSearchMask.Size.Height;

            if (m_nested_transaction == null)
            {
                //If m_nested_transaction=null then hide line 'добавить'
                this.labelChoosed.Visible = false;
                linkLabelChoosedLeft = this.labelChoosed.Location.X;
                linkLabelChoosedWidth = this.txtSearchMask.Size.Width;
            }
            else
            {
                // The add label takes the start of the box's row and is green when OrdinaryNew is
                // set, red otherwise. With the designer sizes the link then starts at 0 + 64 = 64
                // and is 184 - 64 = 120 wide.
                this.labelChoosed.Location = this.txtSearchMask.Location;
                this.labelChoosed.Visible = true;
                this.labelChoosed.ForeColor = m_OrdinaryNew ? Color.Green : Color.Red;

                linkLabelChoosedLeft = this.labelChoosed.Location.X + this.labelChoosed.Size.Width;
                // The remaining space in the line is used for linkLabelChoosed
                linkLabelChoosedWidth = this.txtSearchMask.Size.Width - this.labelChoosed.Size.Width;

            }

            this.linkLabelChoosed.Location = new Point(linkLabelChoosedLeft, linkLabelChoosedTop);
            this.linkLabelChoosed.Size = new Size(linkLabelChoosedWidth, linkLabelChoosedHeight);
            this.linkLabelChoosed.TextAlign = two_lines ? ContentAlignment.TopLeft : ContentAlignment.MiddleLeft;
            // In single-line optional mode the search link is hidden and the clear link moves up
            // to its row. The search link is shown again only when the selection returns to null
            // and the early branch above runs.
            if (multiLine || m_Required)
            {
                this.linkLabelSearch.Text = "Сменить";
            }
            else
            {
                this.linkLabelClear.Top = linkLabelSearch.Top;
                this.linkLabelSearch.Visible = false;
            }
        }

        private bool m_Required = false;
        public bool Required
        {
            set
            {
                m_Required = value;
            }
        }
        private bool m_OrdinaryNew = false;
        public bool OrdinaryNew
        {
            set
            {
                m_OrdinaryNew = value;
            }
        }
        private void linkLabelSearch_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ITransaction new_transaction = null;
            // Passes the box text unless the field is required, single-line and the box is hidden;
            // in that case the search starts from an empty mask. m_SelectedObject is written by
            // ref, bypassing the property setter, so UpdateData is called explicitly. Specifier
            // must be set before this link is clicked.
            if (m_Specifier.Search(this, 
                (this.multiLine || !this.m_Required || this.txtSearchMask.Visible) ? 
                  this.txtSearchMask.Text : string.Empty, this.m_root_transaction, ref m_SelectedObject, ref new_transaction))
            {
                // Only a successful search rolls back the earlier nested transaction, and the new
                // one, possibly null, replaces it.
                if(m_nested_transaction !=null)
                {
                    m_nested_transaction.Rollback();
                }
                m_nested_transaction = new_transaction;
                UpdateData();
                if (SelectedObjectChanged != null)
                {
                    SelectedObjectChanged(this, new EventArgs());
                }
            }
        }

        protected void linkLabelChoosed_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Edit gets no transaction in read-only mode; otherwise the nested transaction takes
            // precedence over the root one.
            m_Specifier.Edit(this, m_SelectedObject, 
                this.ReadOnly ? null : m_nested_transaction == null ? m_root_transaction : m_nested_transaction);
            UpdateData();
        }

        /// <summary>
        /// The condition given to the context is true when nothing is selected.
        /// </summary>
        public void ValidateRequired(ValidationContext vcontext, string message)
        {
            vcontext.ValidateIf(this.txtSearchMask,
                this.SelectedObject == null, message);
        }

        /// <summary>
        /// The condition is true when the box is showing and holds text that never became a
        /// selection.
        /// </summary>
        public void ValidateImperative(ValidationContext vcontext, string message)
        {
            vcontext.ValidateIf(this.txtSearchMask,
                this.txtSearchMask.Visible && this.txtSearchMask.Text != string.Empty, message);
        }

        /// <summary>
        /// okInvalid goes both to the context for the box and to SetInvalid, which tints the
        /// selected-object link and attaches message as its tip.
        /// </summary>
        public void ValidateIf(ValidationContext vcontext, bool okInvalid, string message)
        {
            vcontext.ValidateIf(this.txtSearchMask, okInvalid, message);
            SetInvalid(this.linkLabelChoosed, message, okInvalid);
        }

        /// <summary>
        /// RemoveAll clears every tip of _toolTip, which this class sets only on the
        /// selected-object link.
        /// </summary>
        private void SetInvalid(LinkLabel lnk, string message, bool isInvalid)
        {
            lnk.BackColor = isInvalid ? ValidationContext.GetBadValueColor() : System.Drawing.SystemColors.Window;
            if (isInvalid)
            {
                _toolTip.SetToolTip(lnk, message);
            }
            else
            {
                _toolTip.RemoveAll();
            }
        }


        /// <summary>
        /// The property setter already refreshes the layout. The nested transaction is left as it
        /// is.
        /// </summary>
        private void linkLabelClear_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.SelectedObject = null;
            UpdateData();
            if (SelectedObjectChanged != null)
            {
                SelectedObjectChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Also fires whenever UpdateData changes the box text, so handlers see programmatic
        /// selection changes as well.
        /// </summary>
        private void txtSearchMask_TextChanged(object sender, System.EventArgs e)
        {
            if (SelectedObjectChanged != null)
            {
                SelectedObjectChanged(this, new EventArgs());
            }
        }

        private void txtSearchMask_EnabledChanged(object sender, System.EventArgs e)
        {
            // The box is greyed when disabled, and the change is reported through the same path as
            // a text edit.
            Control control = (Control)sender;

            control.BackColor = control.Enabled ? SystemColors.Window : SystemColors.Control;
            txtSearchMask_TextChanged(null, null);
        }

        public event System.EventHandler SelectedObjectChanged;

        private bool _ReadOnly = false;
        /// <summary>
        /// The selected-object link stays enabled, so in read-only mode it can still be clicked,
        /// and Edit then receives a null transaction.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                _ReadOnly = value;
                this.linkLabelClear.Enabled = !_ReadOnly;
                this.linkLabelSearch.Enabled = !_ReadOnly;
                this.txtSearchMask.ReadOnly = _ReadOnly;
            }
            get
            {
                return _ReadOnly;
            }
        }

        /// <summary>
        /// Defaults to true, which allows the two-row display and keeps the search link visible
        /// after a selection.
        /// </summary>
        private bool multiLine = true;
        public bool MultiLine
        {
            set
            {
                multiLine = value;
            }
        }
    }
}
