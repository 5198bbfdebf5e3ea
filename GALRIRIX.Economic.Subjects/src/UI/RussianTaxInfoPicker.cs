/*
 * A user control that edits a subject's Russian tax codes. Each code has a text box, and the OKFS
 * and OKOPF codes each also have a drop-down list kept in step with their box.
 * Init_OKFS_OKOPF_lists must run before any code box changes, because the boxes' TextChanged
 * handlers and the Check methods iterate the stored lists. DataLoad fills the boxes from an
 * IRussianTaxInfo and adapts the form to natural or legal persons, and DataSave writes the boxes
 * back. InitializeValidation and ValidateControls connect the boxes to an external
 * ValidationContext.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects.UI
{
	public class RussianTaxInfoPicker : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox cbOkfs;
		private System.Windows.Forms.TextBox txtOkopf;
		private System.Windows.Forms.ComboBox cbOkopf;
		private System.Windows.Forms.TextBox txtOkfs;
		private System.Windows.Forms.TextBox txtKpp;
		private System.Windows.Forms.TextBox txtInn;
		private System.Windows.Forms.TextBox txtOgrn;
		private System.Windows.Forms.TextBox txtOkpo;
		private System.Windows.Forms.TextBox txtOkved;
		private System.Windows.Forms.Label lOKFS;
		private System.Windows.Forms.Label lOKOPF;
		private System.Windows.Forms.Label lKPP;
		private System.Windows.Forms.Label lINN;
		private System.Windows.Forms.Label lOGRN;
		private System.Windows.Forms.Label lOKPO;
		private System.Windows.Forms.Label lOKVED;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// When true, ValidateControls also requires the INN box to be non-empty.
		/// </summary>
		public bool RequireINN = false;
		/// <summary>
		/// Kept for lookups in the TextChanged handlers and the Check methods; they stay null until
		/// Init_OKFS_OKOPF_lists is called.
		/// </summary>
		private IEnumerable okfs_list;
		private IEnumerable okopf_list;

		public RussianTaxInfoPicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The leading empty string gives each list a blank choice that clears the code box. Items
		/// are not cleared first, so a second call appends duplicates.
		/// </summary>
		public void Init_OKFS_OKOPF_lists(IEnumerable okfs_list, IEnumerable okopf_list)
		{
			this.okfs_list = okfs_list;
			this.okopf_list = okopf_list;

			cbOkfs.Items.Add(string.Empty);
			foreach(IOwnershipForm ownership in okfs_list)
			{
				cbOkfs.Items.Add(ownership);
				cbOkfs.DisplayMember = "Name";
			}
			cbOkopf.Items.Add(string.Empty);
			foreach(IOrganizationalForm organization in okopf_list)
			{
				cbOkopf.Items.Add(organization);
				cbOkopf.DisplayMember = "Name";
			}
		}

		public void DataLoad(IRussianTaxInfo tax_info)
		{
			// Setting the OKFS and OKOPF boxes fires their TextChanged handlers, which select the
			// matching list items, so the lists must already be initialized.
			txtInn.Text = tax_info.INN;
			txtOkfs.Text = tax_info.OKFS;
			txtOkpo.Text = tax_info.OKPO;
			txtOkved.Text = tax_info.OKVED;
			txtOkopf.Text = tax_info.OKOPF;

			// OGRN's length limit follows the person kind: 15 for OGRNIP, 13 for OGRN. An object
			// implementing both interfaces runs both branches, and the legal-person values end up
			// in the boxes.
			IRussianTaxInfoNaturalPerson naturalPerson = tax_info as IRussianTaxInfoNaturalPerson;
			if(naturalPerson != null)
			{
				txtOgrn.Text = naturalPerson.OGRNIP;
				txtOgrn.MaxLength = 15;
				txtKpp.ReadOnly = true;
				txtOkfs.ReadOnly = true;
				txtOkopf.ReadOnly = true;
				cbOkfs.Enabled = false;
				cbOkopf.Enabled = false;
			}

			IRussianTaxInfoLegalPerson legalPerson = tax_info as IRussianTaxInfoLegalPerson;
			if(legalPerson != null)
			{
				txtOgrn.Text = legalPerson.OGRN;
				txtOgrn.MaxLength = 13;
				txtKpp.Text = legalPerson.KPP;
			}
		}

		/// <summary>
		/// Mirrors DataLoad: the common codes go first, then OGRNIP or OGRN and KPP, depending on
		/// which interfaces tax_info implements.
		/// </summary>
		public void DataSave(IRussianTaxInfo tax_info)
		{
			tax_info.INN = txtInn.Text;
			tax_info.OKFS = txtOkfs.Text;
			tax_info.OKPO = txtOkpo.Text;
			tax_info.OKVED = txtOkved.Text;
			tax_info.OKOPF = txtOkopf.Text;

			IRussianTaxInfoNaturalPerson naturalPerson = tax_info as IRussianTaxInfoNaturalPerson;
			if(naturalPerson != null)
			{
				naturalPerson.OGRNIP = txtOgrn.Text;
			}

			IRussianTaxInfoLegalPerson legalPerson = tax_info as IRussianTaxInfoLegalPerson;
			if(legalPerson != null)
			{
				legalPerson.OGRN = txtOgrn.Text;
				legalPerson.KPP = txtKpp.Text;
			}
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbOkfs = new System.Windows.Forms.ComboBox();
			this.txtOkopf = new System.Windows.Forms.TextBox();
			this.cbOkopf = new System.Windows.Forms.ComboBox();
			this.txtOkfs = new System.Windows.Forms.TextBox();
			this.lOKFS = new System.Windows.Forms.Label();
			this.lOKOPF = new System.Windows.Forms.Label();
			this.txtKpp = new System.Windows.Forms.TextBox();
			this.lKPP = new System.Windows.Forms.Label();
			this.txtInn = new System.Windows.Forms.TextBox();
			this.lINN = new System.Windows.Forms.Label();
			this.txtOgrn = new System.Windows.Forms.TextBox();
			this.lOGRN = new System.Windows.Forms.Label();
			this.txtOkpo = new System.Windows.Forms.TextBox();
			this.lOKPO = new System.Windows.Forms.Label();
			this.lOKVED = new System.Windows.Forms.Label();
			this.txtOkved = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// cbOkfs
			// 
			this.cbOkfs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbOkfs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOkfs.Location = new System.Drawing.Point(92, 88);
			this.cbOkfs.Name = "cbOkfs";
			this.cbOkfs.Size = new System.Drawing.Size(236, 21);
			this.cbOkfs.TabIndex = 36;
			this.cbOkfs.SelectedIndexChanged += new System.EventHandler(this.cbOkfs_SelectedIndexChanged);
			// 
			// txtOkopf
			// 
			this.txtOkopf.Location = new System.Drawing.Point(60, 116);
			this.txtOkopf.MaxLength = 2;
			this.txtOkopf.Name = "txtOkopf";
			this.txtOkopf.Size = new System.Drawing.Size(30, 20);
			this.txtOkopf.TabIndex = 37;
			this.txtOkopf.Text = "";
			this.txtOkopf.TextChanged += new System.EventHandler(this.txtOkopf_TextChanged);
			// 
			// cbOkopf
			// 
			this.cbOkopf.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbOkopf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOkopf.Location = new System.Drawing.Point(92, 116);
			this.cbOkopf.Name = "cbOkopf";
			this.cbOkopf.Size = new System.Drawing.Size(236, 21);
			this.cbOkopf.TabIndex = 38;
			this.cbOkopf.SelectedIndexChanged += new System.EventHandler(this.cbOkopf_SelectedIndexChanged);
			// 
			// txtOkfs
			// 
			this.txtOkfs.Location = new System.Drawing.Point(60, 88);
			this.txtOkfs.MaxLength = 2;
			this.txtOkfs.Name = "txtOkfs";
			this.txtOkfs.Size = new System.Drawing.Size(30, 20);
			this.txtOkfs.TabIndex = 35;
			this.txtOkfs.Text = "";
			this.txtOkfs.TextChanged += new System.EventHandler(this.txtOkfs_TextChanged);
			// 
			// lOKFS
			// 
			this.lOKFS.Location = new System.Drawing.Point(4, 88);
			this.lOKFS.Name = "lOKFS";
			this.lOKFS.Size = new System.Drawing.Size(41, 20);
			this.lOKFS.TabIndex = 41;
			this.lOKFS.Text = "ОКФС:";
			this.lOKFS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lOKOPF
			// 
			this.lOKOPF.Location = new System.Drawing.Point(4, 116);
			this.lOKOPF.Name = "lOKOPF";
			this.lOKOPF.Size = new System.Drawing.Size(50, 20);
			this.lOKOPF.TabIndex = 43;
			this.lOKOPF.Text = "ОКОПФ:";
			this.lOKOPF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtKpp
			// 
			this.txtKpp.Location = new System.Drawing.Point(228, 4);
			this.txtKpp.MaxLength = 9;
			this.txtKpp.Name = "txtKpp";
			this.txtKpp.TabIndex = 31;
			this.txtKpp.Text = "";
			// 
			// lKPP
			// 
			this.lKPP.Location = new System.Drawing.Point(172, 4);
			this.lKPP.Name = "lKPP";
			this.lKPP.Size = new System.Drawing.Size(31, 20);
			this.lKPP.TabIndex = 40;
			this.lKPP.Text = "КПП:";
			this.lKPP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtInn
			// 
			this.txtInn.Location = new System.Drawing.Point(60, 4);
			this.txtInn.MaxLength = 12;
			this.txtInn.Name = "txtInn";
			this.txtInn.TabIndex = 30;
			this.txtInn.Text = "";
			// 
			// lINN
			// 
			this.lINN.Location = new System.Drawing.Point(4, 4);
			this.lINN.Name = "lINN";
			this.lINN.Size = new System.Drawing.Size(32, 20);
			this.lINN.TabIndex = 39;
			this.lINN.Text = "ИНН:";
			this.lINN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtOgrn
			// 
			this.txtOgrn.Location = new System.Drawing.Point(60, 32);
			this.txtOgrn.MaxLength = 13;
			this.txtOgrn.Name = "txtOgrn";
			this.txtOgrn.TabIndex = 32;
			this.txtOgrn.Text = "";
			// 
			// lOGRN
			// 
			this.lOGRN.Location = new System.Drawing.Point(4, 32);
			this.lOGRN.Name = "lOGRN";
			this.lOGRN.Size = new System.Drawing.Size(38, 20);
			this.lOGRN.TabIndex = 42;
			this.lOGRN.Text = "ОГРН:";
			this.lOGRN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtOkpo
			// 
			this.txtOkpo.Location = new System.Drawing.Point(228, 32);
			this.txtOkpo.MaxLength = 8;
			this.txtOkpo.Name = "txtOkpo";
			this.txtOkpo.TabIndex = 33;
			this.txtOkpo.Text = "";
			// 
			// lOKPO
			// 
			this.lOKPO.Location = new System.Drawing.Point(172, 32);
			this.lOKPO.Name = "lOKPO";
			this.lOKPO.Size = new System.Drawing.Size(41, 20);
			this.lOKPO.TabIndex = 44;
			this.lOKPO.Text = "ОКПО:";
			this.lOKPO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lOKVED
			// 
			this.lOKVED.Location = new System.Drawing.Point(4, 60);
			this.lOKVED.Name = "lOKVED";
			this.lOKVED.Size = new System.Drawing.Size(48, 20);
			this.lOKVED.TabIndex = 45;
			this.lOKVED.Text = "ОКВЭД:";
			this.lOKVED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtOkved
			// 
			this.txtOkved.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtOkved.Location = new System.Drawing.Point(60, 60);
			this.txtOkved.MaxLength = 250;
			this.txtOkved.Name = "txtOkved";
			this.txtOkved.Size = new System.Drawing.Size(268, 20);
			this.txtOkved.TabIndex = 34;
			this.txtOkved.Text = "";
			// 
			// RussianTaxInfoPicker
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(332, 140);
			this.Controls.Add(this.cbOkfs);
			this.Controls.Add(this.txtOkopf);
			this.Controls.Add(this.cbOkopf);
			this.Controls.Add(this.txtOkfs);
			this.Controls.Add(this.lOKFS);
			this.Controls.Add(this.lOKOPF);
			this.Controls.Add(this.txtKpp);
			this.Controls.Add(this.lKPP);
			this.Controls.Add(this.txtInn);
			this.Controls.Add(this.lINN);
			this.Controls.Add(this.txtOgrn);
			this.Controls.Add(this.lOGRN);
			this.Controls.Add(this.txtOkpo);
			this.Controls.Add(this.lOKPO);
			this.Controls.Add(this.lOKVED);
			this.Controls.Add(this.txtOkved);
			this.Name = "RussianTaxInfoPicker";
			this.Size = new System.Drawing.Size(332, 140);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// SelectedItem is null after txtOkfs_TextChanged sets SelectedIndex to -1; returning here
		/// keeps that from wiping the text just typed. The blank item clears the box, and any other
		/// item copies its code, which in turn fires txtOkfs_TextChanged.
		/// </summary>
		private void cbOkfs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			object item = cbOkfs.SelectedItem;
			if(item == null)
				return;
			txtOkfs.Text = (item as string == string.Empty) ? "" : ((IOwnershipForm)item).OKFS;
		}

		private void cbOkopf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			object item = cbOkopf.SelectedItem;
			if(item == null)
				return;
			txtOkopf.Text = (item as string == string.Empty) ? "" : ((IOrganizationalForm)item).OKOPF;
		}

		/// <summary>
		/// On the first list entry whose code matches, the entry's Name is assigned to the
		/// drop-down's Text to select it; with no match the selection is cleared.
		/// </summary>
		private void txtOkfs_TextChanged(object sender, System.EventArgs e)
		{
			string okfs = txtOkfs.Text;
			foreach(IOwnershipForm ownF in okfs_list)
			{
				if(ownF.OKFS == okfs)
				{
					cbOkfs.Text = ownF.Name;
					return;
				}
			}
			cbOkfs.SelectedIndex = -1;
		}

		/// <summary>
		/// Same lookup as txtOkfs_TextChanged, for the OKOPF box and list.
		/// </summary>
		private void txtOkopf_TextChanged(object sender, System.EventArgs e)
		{
			string okpof = txtOkopf.Text;
			foreach(IOrganizationalForm orgF in okopf_list)
			{
				if(orgF.OKOPF == okpof)
				{
					cbOkopf.Text = orgF.Name;
					return;
				}
			}
			cbOkopf.SelectedIndex = -1;
		}

		/// <summary>
		/// The handler runs on edits to INN, OGRN and both code pairs; KPP, OKPO and OKVED do not
		/// trigger it.
		/// </summary>
		public void InitializeValidation(EventHandler handler)
		{
			txtInn.TextChanged += handler;
			txtOgrn.TextChanged += handler;

			cbOkopf.TextChanged += handler;
			txtOkopf.TextChanged += handler;
			cbOkfs.TextChanged += handler;
			txtOkfs.TextChanged += handler;
		}

		public void ValidateControls(ValidationContext m_Validator)
		{
			m_Validator.ValidateINN(txtInn);
			if (RequireINN)
				m_Validator.ValidateRequired(txtInn);
			m_Validator.ValidateOGRN(txtOgrn);
			string mess = "Неверный код";
			// Both the box and its list are flagged with the same "invalid code" message, so the
			// error appears on each.
			m_Validator.ValidateIf(txtOkopf, !CheckOkopf(), mess);
			m_Validator.ValidateIf(cbOkopf, !CheckOkopf(), mess);
			m_Validator.ValidateIf(txtOkfs, !CheckOkfs(), mess);
			m_Validator.ValidateIf(cbOkfs, !CheckOkfs(), mess);
		}

		/// <summary>
		/// Valid when the list's text equals the box's text, as when both are empty, or when the
		/// box holds a code present in the list.
		/// </summary>
		private bool CheckOkopf()
		{
			if(cbOkopf.Text == txtOkopf.Text)
				return true;
			foreach(IOrganizationalForm orgF in okopf_list)
			{
				if(orgF.OKOPF == txtOkopf.Text)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same rule as CheckOkopf, for the OKFS box and list.
		/// </summary>
		private bool CheckOkfs()
		{
			if(cbOkfs.Text == txtOkfs.Text)
				return true;
			foreach(IOwnershipForm ownerF in okfs_list)
			{
				if(ownerF.OKFS == txtOkfs.Text)
				{
					return true;
				}
			}
			return false;
		}
	}
}
