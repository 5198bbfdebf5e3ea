/*
 * Edits a passport's series, number, date of issue and issuer in four text boxes. The control
 * itself implements INaturalPersonPassportInfo through properties that read and write those boxes.
 * Because of that, DataLoad and DataSave both go through NaturalPersonPassportInfoUtil.CopyFromTo,
 * with this control as target or source. Any text change in the four boxes raises ChangeEvent,
 * including changes made by DataLoad or the property setters. Validation covers series, number and
 * date only.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Common.Controls;
namespace GALRIRIX.Economic.Subjects.UI
{
	public class PassportPicker : System.Windows.Forms.UserControl , INaturalPersonPassportInfo
	{
		#region Delegates

		public delegate void ChangeHandler();
		public event ChangeHandler ChangeEvent;
		#endregion
		private GALRIRIX.Common.Controls.DatePicker datePicker;
		private System.Windows.Forms.TextBox txtPspSeria;
		private System.Windows.Forms.Label lSeries;
		private System.Windows.Forms.Label lNumber;
		private System.Windows.Forms.TextBox txtPspNo;
		private System.Windows.Forms.TextBox txtPspVydan;
		private System.Windows.Forms.Label lGiven;
		private System.Windows.Forms.TextBox txtPspDate;
		private System.Windows.Forms.Label lDate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#region Constructor
		public PassportPicker()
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
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.datePicker = new GALRIRIX.Common.Controls.DatePicker();
			this.txtPspSeria = new System.Windows.Forms.TextBox();
			this.lSeries = new System.Windows.Forms.Label();
			this.lNumber = new System.Windows.Forms.Label();
			this.txtPspNo = new System.Windows.Forms.TextBox();
			this.txtPspVydan = new System.Windows.Forms.TextBox();
			this.lGiven = new System.Windows.Forms.Label();
			this.txtPspDate = new System.Windows.Forms.TextBox();
			this.lDate = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// datePicker
			// 
			this.datePicker.Location = new System.Drawing.Point(400, 0);
			this.datePicker.Name = "datePicker";
			this.datePicker.Size = new System.Drawing.Size(16, 16);
			this.datePicker.TabIndex = 17;
			// 
			// txtPspSeria
			// 
			this.txtPspSeria.Location = new System.Drawing.Point(52, 0);
			this.txtPspSeria.MaxLength = 4;
			this.txtPspSeria.Name = "txtPspSeria";
			this.txtPspSeria.Size = new System.Drawing.Size(52, 21);
			this.txtPspSeria.TabIndex = 0;
			this.txtPspSeria.Text = "";
			this.txtPspSeria.TextChanged += new System.EventHandler(this.txtPspSeria_TextChanged);
			// 
			// lSeries
			// 
			this.lSeries.Location = new System.Drawing.Point(4, 0);
			this.lSeries.Name = "lSeries";
			this.lSeries.Size = new System.Drawing.Size(40, 21);
			this.lSeries.TabIndex = 11;
			this.lSeries.Text = "Серия:";
			this.lSeries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lNumber
			// 
			this.lNumber.Location = new System.Drawing.Point(116, 0);
			this.lNumber.Name = "lNumber";
			this.lNumber.Size = new System.Drawing.Size(21, 21);
			this.lNumber.TabIndex = 13;
			this.lNumber.Text = "№:";
			this.lNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPspNo
			// 
			this.txtPspNo.Location = new System.Drawing.Point(140, 0);
			this.txtPspNo.MaxLength = 6;
			this.txtPspNo.Name = "txtPspNo";
			this.txtPspNo.Size = new System.Drawing.Size(76, 21);
			this.txtPspNo.TabIndex = 1;
			this.txtPspNo.Text = "";
			this.txtPspNo.TextChanged += new System.EventHandler(this.txtPspNo_TextChanged);
			// 
			// txtPspVydan
			// 
			this.txtPspVydan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPspVydan.Location = new System.Drawing.Point(52, 24);
			this.txtPspVydan.Name = "txtPspVydan";
			this.txtPspVydan.Size = new System.Drawing.Size(364, 21);
			this.txtPspVydan.TabIndex = 3;
			this.txtPspVydan.Text = "";
			this.txtPspVydan.TextChanged += new System.EventHandler(this.txtPspVydan_TextChanged);
			// 
			// lGiven
			// 
			this.lGiven.Location = new System.Drawing.Point(4, 24);
			this.lGiven.Name = "lGiven";
			this.lGiven.Size = new System.Drawing.Size(44, 21);
			this.lGiven.TabIndex = 18;
			this.lGiven.Text = "Выдан:";
			this.lGiven.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPspDate
			// 
			this.txtPspDate.Location = new System.Drawing.Point(308, 0);
			this.txtPspDate.Name = "txtPspDate";
			this.txtPspDate.Size = new System.Drawing.Size(88, 21);
			this.txtPspDate.TabIndex = 2;
			this.txtPspDate.Text = "";
			this.txtPspDate.TextChanged += new System.EventHandler(this.txtPspDate_TextChanged);
			// 
			// lDate
			// 
			this.lDate.Location = new System.Drawing.Point(224, 0);
			this.lDate.Name = "lDate";
			this.lDate.Size = new System.Drawing.Size(75, 21);
			this.lDate.TabIndex = 15;
			this.lDate.Text = "Дата выдачи:";
			this.lDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PassportPicker
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(420, 52);
			this.Controls.Add(this.datePicker);
			this.Controls.Add(this.txtPspSeria);
			this.Controls.Add(this.lSeries);
			this.Controls.Add(this.lNumber);
			this.Controls.Add(this.txtPspNo);
			this.Controls.Add(this.txtPspVydan);
			this.Controls.Add(this.lGiven);
			this.Controls.Add(this.txtPspDate);
			this.Controls.Add(this.lDate);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "PassportPicker";
			this.Size = new System.Drawing.Size(420, 52);
			this.ResumeLayout(false);
		}
		#endregion
		#region Event Handlers
		private void OnChange()
		{
			// With no subscribers ChangeEvent is null, so the check avoids a
			// NullReferenceException.
			if (ChangeEvent != null)
			{
				ChangeEvent();
			}
		}
		private void txtPspSeria_TextChanged(object sender, System.EventArgs e)
		{
			OnChange();		
		}

		private void txtPspNo_TextChanged(object sender, System.EventArgs e)
		{
			OnChange();		
		}

		private void txtPspDate_TextChanged(object sender, System.EventArgs e)
		{
			OnChange();		
		}

		private void txtPspVydan_TextChanged(object sender, System.EventArgs e)
		{
			OnChange();		
		}

		#endregion

		#region Passport properties
		public string Series 
		{
			get { return txtPspSeria.Text; }
			set { txtPspSeria.Text = value; }
		}
		public string Number 
		{
			get { return txtPspNo.Text; }
			set { txtPspNo.Text = value; }
		}
		public DateTime DateOfIssuance 
		{
			// The date is not stored separately: each read parses the current box text with
			// StringUtil.ParseDate, and each write formats through StringUtil.FormatDate.
			get { return GALRIRIX.Common.StringUtil.ParseDate(txtPspDate.Text); }
			set { txtPspDate.Text = GALRIRIX.Common.StringUtil.FormatDate(value); }
		}
		public string WhoIssued 
		{
			get { return txtPspVydan.Text; }
			set { txtPspVydan.Text = value; }
		}
		#endregion

		#region Validation
		public void InitializeValidation(EventHandler handler)
		{
			// The issuer box is not wired, which matches ValidateControls checking only series,
			// number and date.
			txtPspSeria.TextChanged += handler;
			txtPspNo.TextChanged += handler;
			txtPspDate.TextChanged += handler;
		}
		public void ValidateControls(GALRIRIX.Common.ValidationContext validator)
		{
			validator.ValidatePassportSeries(txtPspSeria);
			validator.ValidatePassportNumber(txtPspNo);
			validator.ValidateDate(txtPspDate);
		}
		#endregion
		#region Data members
		public void DataLoad(INaturalPersonPassportInfo p)
		{
			// The property setters change the box text, so loading raises ChangeEvent and any
			// attached validation handler.
			NaturalPersonPassportInfoUtil.CopyFromTo(p,this);
		}

		public void DataSave(INaturalPersonPassportInfo p)
		{
            NaturalPersonPassportInfoUtil.CopyFromTo(this,p);
		}
		#endregion
	}
}
