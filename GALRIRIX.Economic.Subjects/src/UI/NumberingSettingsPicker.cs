/*
 * Combines two numbering editors, one for incoming and one for outgoing correspondence, under a
 * read-only list of template variables with their descriptions. Each public member forwards to
 * both children, incoming first. DataLoad and DataSave map to IncomingNumberingSettings and
 * OutcomingNumberingSettings of one IFullNumberingSettings, while read-only state, validation and
 * change wiring apply to both children. The variable tokens sit in borderless read-only boxes that
 * select all their text on click or focus. The constructor must call InitializeComponent before
 * touching the children, since that is where they are created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Common.Controls;

namespace GALRIRIX.Economic.Subjects.UI
{
	public class NumberingSettingsPicker : System.Windows.Forms.UserControl
	{
		private NumberingSettings numberSettingsIncoming;
		private NumberingSettings numberSettingsOriginal;
		private System.Windows.Forms.Label lblIncoming;
		private System.Windows.Forms.Label lblOriginal;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lFormat1;
		private System.Windows.Forms.Label lFormat2;
		private System.Windows.Forms.Label lFormat3;
		private System.Windows.Forms.Label lFormat4;
		private System.Windows.Forms.Label lFormat5;
		private System.Windows.Forms.Label lFormat6;
		private System.Windows.Forms.Label lFormatTitle;
		private System.Windows.Forms.TextBox txtFormat6;
		private System.Windows.Forms.TextBox txtFormat5;
		private System.Windows.Forms.TextBox txtFormat4;
		private System.Windows.Forms.TextBox txtFormat3;
		private System.Windows.Forms.TextBox txtFormat2;
		private System.Windows.Forms.TextBox txtFormat1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NumberingSettingsPicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Both editors share one timestamp so they show the same moment. DataLoad later
			// replaces it with the stored time, which shows as empty if that time is
			// DateTime.MinValue.
			DateTime now = DateTime.Now;
			numberSettingsIncoming.SetCurrentDateTime(now);
			numberSettingsOriginal.SetCurrentDateTime(now);
			// This sets label text only: true gives the incoming wording, false the outgoing
			// wording.
			numberSettingsIncoming.IsInconimg = true;
			numberSettingsOriginal.IsInconimg = false;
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

		public void DataLoad(IFullNumberingSettings ns)
		{
			numberSettingsIncoming.DataLoad(ns.IncomingNumberingSettings);
			numberSettingsOriginal.DataLoad(ns.OutcomingNumberingSettings);
		}
		public void DataSave(IFullNumberingSettings ns)
		{
			// Incoming is saved first. If its number fails int.Parse, the exception stops here:
			// the outgoing settings are not written, while the incoming template has already been
			// stored.
			numberSettingsIncoming.DataSave(ns.IncomingNumberingSettings);
			numberSettingsOriginal.DataSave(ns.OutcomingNumberingSettings);
		}
		public bool ReadOnly
		{
			set 
			{
				// In each child only the template and number boxes change; the date boxes stay
				// read-only either way.
				numberSettingsIncoming.ReadOnly = value;
				numberSettingsOriginal.ReadOnly = value;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblIncoming = new System.Windows.Forms.Label();
			this.lblOriginal = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtFormat6 = new System.Windows.Forms.TextBox();
			this.txtFormat5 = new System.Windows.Forms.TextBox();
			this.txtFormat4 = new System.Windows.Forms.TextBox();
			this.txtFormat3 = new System.Windows.Forms.TextBox();
			this.txtFormat2 = new System.Windows.Forms.TextBox();
			this.txtFormat1 = new System.Windows.Forms.TextBox();
			this.lFormatTitle = new System.Windows.Forms.Label();
			this.lFormat6 = new System.Windows.Forms.Label();
			this.lFormat5 = new System.Windows.Forms.Label();
			this.lFormat4 = new System.Windows.Forms.Label();
			this.lFormat3 = new System.Windows.Forms.Label();
			this.lFormat2 = new System.Windows.Forms.Label();
			this.lFormat1 = new System.Windows.Forms.Label();
			this.numberSettingsOriginal = new GALRIRIX.Economic.Subjects.UI.NumberingSettings();
			this.numberSettingsIncoming = new GALRIRIX.Economic.Subjects.UI.NumberingSettings();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblIncoming
			// 
			this.lblIncoming.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblIncoming.Location = new System.Drawing.Point(0, 146);
			this.lblIncoming.Name = "lblIncoming";
			this.lblIncoming.Size = new System.Drawing.Size(266, 16);
			this.lblIncoming.TabIndex = 0;
			this.lblIncoming.Text = "Входящая корреспонденция";
			// 
			// lblOriginal
			// 
			this.lblOriginal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblOriginal.Location = new System.Drawing.Point(0, 269);
			this.lblOriginal.Name = "lblOriginal";
			this.lblOriginal.Size = new System.Drawing.Size(184, 16);
			this.lblOriginal.TabIndex = 2;
			this.lblOriginal.Text = "Исходящая корреспонденция";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.txtFormat6);
			this.panel1.Controls.Add(this.txtFormat5);
			this.panel1.Controls.Add(this.txtFormat4);
			this.panel1.Controls.Add(this.txtFormat3);
			this.panel1.Controls.Add(this.txtFormat2);
			this.panel1.Controls.Add(this.txtFormat1);
			this.panel1.Controls.Add(this.lFormatTitle);
			this.panel1.Controls.Add(this.lFormat6);
			this.panel1.Controls.Add(this.lFormat5);
			this.panel1.Controls.Add(this.lFormat4);
			this.panel1.Controls.Add(this.lFormat3);
			this.panel1.Controls.Add(this.lFormat2);
			this.panel1.Controls.Add(this.lFormat1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(371, 143);
			this.panel1.TabIndex = 3;
			// 
			// txtFormat6
			// 
			this.txtFormat6.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtFormat6.Location = new System.Drawing.Point(27, 109);
			this.txtFormat6.Name = "txtFormat6";
			this.txtFormat6.ReadOnly = true;
			this.txtFormat6.Size = new System.Drawing.Size(37, 13);
			this.txtFormat6.TabIndex = 11;
			this.txtFormat6.Text = "%NN%";
			this.txtFormat6.Click += new System.EventHandler(this.txtFormat6_Click);
			this.txtFormat6.Enter += new System.EventHandler(this.txtFormat6_Enter);
			// 
			// txtFormat5
			// 
			this.txtFormat5.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtFormat5.Location = new System.Drawing.Point(27, 91);
			this.txtFormat5.Name = "txtFormat5";
			this.txtFormat5.ReadOnly = true;
			this.txtFormat5.Size = new System.Drawing.Size(37, 13);
			this.txtFormat5.TabIndex = 10;
			this.txtFormat5.Text = "%ny%";
			this.txtFormat5.Click += new System.EventHandler(this.txtFormat5_Click);
			this.txtFormat5.Enter += new System.EventHandler(this.txtFormat5_Enter);
			// 
			// txtFormat4
			// 
			this.txtFormat4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtFormat4.Location = new System.Drawing.Point(27, 73);
			this.txtFormat4.Name = "txtFormat4";
			this.txtFormat4.ReadOnly = true;
			this.txtFormat4.Size = new System.Drawing.Size(37, 13);
			this.txtFormat4.TabIndex = 9;
			this.txtFormat4.Text = "%ng%";
			this.txtFormat4.Click += new System.EventHandler(this.txtFormat4_Click);
			this.txtFormat4.Enter += new System.EventHandler(this.txtFormat4_Enter);
			// 
			// txtFormat3
			// 
			this.txtFormat3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtFormat3.Location = new System.Drawing.Point(27, 55);
			this.txtFormat3.Name = "txtFormat3";
			this.txtFormat3.ReadOnly = true;
			this.txtFormat3.Size = new System.Drawing.Size(37, 13);
			this.txtFormat3.TabIndex = 8;
			this.txtFormat3.Text = "%s%";
			this.txtFormat3.Click += new System.EventHandler(this.txtFormat3_Click);
			this.txtFormat3.Enter += new System.EventHandler(this.txtFormat3_Enter);
			// 
			// txtFormat2
			// 
			this.txtFormat2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtFormat2.Location = new System.Drawing.Point(27, 37);
			this.txtFormat2.Name = "txtFormat2";
			this.txtFormat2.ReadOnly = true;
			this.txtFormat2.Size = new System.Drawing.Size(37, 13);
			this.txtFormat2.TabIndex = 7;
			this.txtFormat2.Text = "%Y%";
			this.txtFormat2.Click += new System.EventHandler(this.txtFormat2_Click);
			this.txtFormat2.Enter += new System.EventHandler(this.txtFormat2_Enter);
			// 
			// txtFormat1
			// 
			this.txtFormat1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtFormat1.Location = new System.Drawing.Point(27, 19);
			this.txtFormat1.Name = "txtFormat1";
			this.txtFormat1.ReadOnly = true;
			this.txtFormat1.Size = new System.Drawing.Size(37, 13);
			this.txtFormat1.TabIndex = 4;
			this.txtFormat1.Text = "%y%";
			this.txtFormat1.Click += new System.EventHandler(this.txtFormat1_Click);
			this.txtFormat1.Enter += new System.EventHandler(this.txtFormat1_Enter);
			// 
			// lFormatTitle
			// 
			this.lFormatTitle.Location = new System.Drawing.Point(0, 0);
			this.lFormatTitle.Name = "lFormatTitle";
			this.lFormatTitle.Size = new System.Drawing.Size(339, 16);
			this.lFormatTitle.TabIndex = 6;
			this.lFormatTitle.Text = "Переменные для генерации номера:";
			// 
			// lFormat6
			// 
			this.lFormat6.Location = new System.Drawing.Point(64, 110);
			this.lFormat6.Name = "lFormat6";
			this.lFormat6.Size = new System.Drawing.Size(304, 33);
			this.lFormat6.TabIndex = 5;
			this.lFormat6.Text = "— номер записи в рамках всей программы. ";
			// 
			// lFormat5
			// 
			this.lFormat5.Location = new System.Drawing.Point(64, 92);
			this.lFormat5.Name = "lFormat5";
			this.lFormat5.Size = new System.Drawing.Size(316, 16);
			this.lFormat5.TabIndex = 4;
			this.lFormat5.Text = "— номер записи для данного отправителя с начала года; ";
			// 
			// lFormat4
			// 
			this.lFormat4.Location = new System.Drawing.Point(64, 74);
			this.lFormat4.Name = "lFormat4";
			this.lFormat4.Size = new System.Drawing.Size(359, 16);
			this.lFormat4.TabIndex = 3;
			this.lFormat4.Text = "— номер записи для данного отправителя;";
			// 
			// lFormat3
			// 
			this.lFormat3.Location = new System.Drawing.Point(64, 56);
			this.lFormat3.Name = "lFormat3";
			this.lFormat3.Size = new System.Drawing.Size(284, 16);
			this.lFormat3.TabIndex = 2;
			this.lFormat3.Text = "— способ отправления, факсом \"ФК\" или почтой \"К\"; ";
			// 
			// lFormat2
			// 
			this.lFormat2.Location = new System.Drawing.Point(64, 38);
			this.lFormat2.Name = "lFormat2";
			this.lFormat2.Size = new System.Drawing.Size(275, 16);
			this.lFormat2.TabIndex = 1;
			this.lFormat2.Text = "— год в формате \"2001\", \"2002\", ... \"2011\"; ";
			// 
			// lFormat1
			// 
			this.lFormat1.Location = new System.Drawing.Point(64, 20);
			this.lFormat1.Name = "lFormat1";
			this.lFormat1.Size = new System.Drawing.Size(275, 16);
			this.lFormat1.TabIndex = 0;
			this.lFormat1.Text = "— год в формате \"01\", \"02\", ... \"10\", \"11\", \"12\"; ";
			// 
			// numberSettingsOriginal
			// 
			this.numberSettingsOriginal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numberSettingsOriginal.Location = new System.Drawing.Point(21, 289);
			this.numberSettingsOriginal.Name = "numberSettingsOriginal";
			this.numberSettingsOriginal.Size = new System.Drawing.Size(327, 88);
			this.numberSettingsOriginal.TabIndex = 1;
			// 
			// numberSettingsIncoming
			// 
			this.numberSettingsIncoming.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numberSettingsIncoming.Location = new System.Drawing.Point(21, 166);
			this.numberSettingsIncoming.Name = "numberSettingsIncoming";
			this.numberSettingsIncoming.Size = new System.Drawing.Size(327, 88);
			this.numberSettingsIncoming.TabIndex = 0;
			// 
			// NumberingSettingsPicker
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblOriginal);
			this.Controls.Add(this.lblIncoming);
			this.Controls.Add(this.numberSettingsOriginal);
			this.Controls.Add(this.numberSettingsIncoming);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "NumberingSettingsPicker";
			this.Size = new System.Drawing.Size(372, 386);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each token box selects all its text on focus and on click, so a click takes the whole
		/// token, such as %NN%, instead of placing a caret inside it.
		/// </summary>
		private void txtFormat6_Enter(object sender, System.EventArgs e)
		{
			txtFormat6.SelectAll();
		}

		private void txtFormat6_Click(object sender, System.EventArgs e)
		{
			txtFormat6.SelectAll();
		}

		private void txtFormat5_Click(object sender, System.EventArgs e)
		{
			txtFormat5.SelectAll();
		}

		private void txtFormat4_Click(object sender, System.EventArgs e)
		{
			txtFormat4.SelectAll();
		}

		private void txtFormat3_Click(object sender, System.EventArgs e)
		{
			txtFormat3.SelectAll();
		}

		private void txtFormat2_Click(object sender, System.EventArgs e)
		{
			txtFormat2.SelectAll();
		}

		private void txtFormat1_Click(object sender, System.EventArgs e)
		{
			txtFormat1.SelectAll();
		}

		private void txtFormat5_Enter(object sender, System.EventArgs e)
		{
			txtFormat5.SelectAll();		
		}

		private void txtFormat4_Enter(object sender, System.EventArgs e)
		{
			txtFormat4.SelectAll();
		}

		private void txtFormat3_Enter(object sender, System.EventArgs e)
		{
			txtFormat3.SelectAll();
		}

		private void txtFormat2_Enter(object sender, System.EventArgs e)
		{
			txtFormat2.SelectAll();
		}

		private void txtFormat1_Enter(object sender, System.EventArgs e)
		{
			txtFormat1.SelectAll();
		}

		public void ValidateControls(ValidationContext validator)
		{
			// Both children report into the same ValidationContext, so errors from the incoming
			// and outgoing fields are collected together.
			numberSettingsIncoming.ValidateControls(validator);
            numberSettingsOriginal.ValidateControls(validator);
		}

		public void InitializeValidation(EventHandler handler)
		{
            // The same handler is attached to the template and number boxes of both children, four
            // TextChanged events in all.
            numberSettingsIncoming.InitializeValidation(handler);
            numberSettingsOriginal.InitializeValidation(handler);
		}
	}
}
