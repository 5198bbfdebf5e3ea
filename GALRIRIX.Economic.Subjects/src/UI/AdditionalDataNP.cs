/*
 * Edits a natural person's extra data: birth details in a BornPicker, a passport in a
 * PassportPicker inside a group box, and text boxes for INN, organization, position and basis.
 * DataLoad and DataSave copy values between these controls and an IAdditionalDataNaturalPerson.
 * The INN, basis and job fields are touched only when the object also implements IRussianTaxInfo,
 * IUnder or IJob. InitializeValidation ties one change handler to the editable fields, and
 * ValidateControls passes validation on to the INN box and both pickers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Economic.Subjects.UI;
using GALRIRIX.Economic.Subjects.Merger;
namespace GALRIRIX.Economic.Subjects.UI
{
	public class AdditionalDataNP : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		
		private BornPicker bornPicker;
		private System.Windows.Forms.Label lblINN;
		private System.Windows.Forms.TextBox txtInn;
		private System.Windows.Forms.Label lblOrganization;
		private System.Windows.Forms.Label lblOfficialCapacity;
		private System.Windows.Forms.TextBox txtOrganization;
		private System.Windows.Forms.TextBox txtOfficialCapacity;
		private System.Windows.Forms.Label lblUnder;
		private System.Windows.Forms.TextBox txtUnder;
		private System.Windows.Forms.GroupBox gbPassport;
		private PassportPicker passportPicker;

		public AdditionalDataNP()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Each call subscribes the handler again, so calling this twice makes every change raise
        /// it twice.
        /// </summary>
        public void InitializeValidation(EventHandler handler)
        {
            txtInn.TextChanged += handler;
            txtOfficialCapacity.TextChanged += handler;
            txtOrganization.TextChanged += handler;
            txtUnder.TextChanged += handler;
            passportPicker.InitializeValidation(handler);
            // BornPicker uses its own delegate type, so the handler is wrapped through its Invoke
            // method, which needs ChangedHandler to take the same (object, EventArgs) parameters.
            bornPicker.ChangedEvent += new BornPicker.ChangedHandler(handler.Invoke);
        }

        /// <summary>
        /// Заполнение данного компонента данными из объекта
        /// </summary>
        /// <param name="d">Источник данных</param>
        public void DataLoad(IAdditionalDataNaturalPerson d)
        {
            bornPicker.DataLoad(d);
            passportPicker.DataLoad(d.Passport);
            // Fields whose interface the object lacks are left as they are, not cleared. An object
            // with IJob but without IRussianTaxInfo fills organization and position, while txtInn
            // keeps any earlier text.
            if (d is IRussianTaxInfo)
            {
                txtInn.Text = ((IRussianTaxInfo)d).INN;
            }
            if (d is IUnder)
            {
                txtUnder.Text = ((IUnder)d).Under;
            }
            if (d is IJob)
            {
                txtOrganization.Text = ((IJob)d).Organization;
                txtOfficialCapacity.Text = ((IJob)d).Position;
            }
        }

        /// <summary>
        /// Заполнение объекта данными из данного компонента
        /// </summary>
        /// <param name="d">Приёмник данных</param>
        public void DataSave(IAdditionalDataNaturalPerson d)
        {
            bornPicker.DataSave(d);
            // The passport values are written into the object's existing Passport instance rather
            // than a new one.
            passportPicker.DataSave(d.Passport);
            if (d is IRussianTaxInfo)
            {
                ((IRussianTaxInfo)d).INN = txtInn.Text;
            }
            if (d is IUnder)
            {
                ((IUnder)d).Under = txtUnder.Text;
            }
            if (d is IJob)
            {
                ((IJob)d).Organization = txtOrganization.Text;
                ((IJob)d).Position = txtOfficialCapacity.Text;
            }            
        }


        /// <summary>
        /// Включение/выключение режима редактирования
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                // The chained assignment gives all four boxes the same value. The pickers are not
                // touched, so birth and passport fields stay editable.
                txtInn.ReadOnly =
                txtOfficialCapacity.ReadOnly =
                txtOrganization.ReadOnly =
                txtUnder.ReadOnly = value;
            }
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

		#region Дизайнер генерируемый код
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblINN = new System.Windows.Forms.Label();
            this.txtInn = new System.Windows.Forms.TextBox();
            this.lblOrganization = new System.Windows.Forms.Label();
            this.lblOfficialCapacity = new System.Windows.Forms.Label();
            this.txtOrganization = new System.Windows.Forms.TextBox();
            this.txtOfficialCapacity = new System.Windows.Forms.TextBox();
            this.lblUnder = new System.Windows.Forms.Label();
            this.txtUnder = new System.Windows.Forms.TextBox();
            this.gbPassport = new System.Windows.Forms.GroupBox();
            this.passportPicker = new GALRIRIX.Economic.Subjects.UI.PassportPicker();
            this.bornPicker = new GALRIRIX.Economic.Subjects.UI.BornPicker();
            this.gbPassport.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblINN
            // 
            this.lblINN.AutoSize = true;
            this.lblINN.Location = new System.Drawing.Point(6, 161);
            this.lblINN.Name = "lblINN";
            this.lblINN.Size = new System.Drawing.Size(34, 13);
            this.lblINN.TabIndex = 2;
            this.lblINN.Text = "ИНН:";
            // 
            // txtInn
            // 
            this.txtInn.Location = new System.Drawing.Point(106, 158);
            this.txtInn.MaxLength = 12;
            this.txtInn.Name = "txtInn";
            this.txtInn.Size = new System.Drawing.Size(112, 20);
            this.txtInn.TabIndex = 3;
            // 
            // lblOrganization
            // 
            this.lblOrganization.AutoSize = true;
            this.lblOrganization.Location = new System.Drawing.Point(7, 187);
            this.lblOrganization.Name = "lblOrganization";
            this.lblOrganization.Size = new System.Drawing.Size(77, 13);
            this.lblOrganization.TabIndex = 4;
            this.lblOrganization.Text = "Организация:";
            // 
            // lblOfficialCapacity
            // 
            this.lblOfficialCapacity.AutoSize = true;
            this.lblOfficialCapacity.Location = new System.Drawing.Point(7, 213);
            this.lblOfficialCapacity.Name = "lblOfficialCapacity";
            this.lblOfficialCapacity.Size = new System.Drawing.Size(68, 13);
            this.lblOfficialCapacity.TabIndex = 5;
            this.lblOfficialCapacity.Text = "Должность:";
            // 
            // txtOrganization
            // 
            this.txtOrganization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOrganization.Location = new System.Drawing.Point(106, 184);
            this.txtOrganization.Name = "txtOrganization";
            this.txtOrganization.Size = new System.Drawing.Size(364, 20);
            this.txtOrganization.TabIndex = 6;
            // 
            // txtOfficialCapacity
            // 
            this.txtOfficialCapacity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOfficialCapacity.Location = new System.Drawing.Point(106, 210);
            this.txtOfficialCapacity.Name = "txtOfficialCapacity";
            this.txtOfficialCapacity.Size = new System.Drawing.Size(364, 20);
            this.txtOfficialCapacity.TabIndex = 7;
            // 
            // lblUnder
            // 
            this.lblUnder.AutoSize = true;
            this.lblUnder.Location = new System.Drawing.Point(7, 239);
            this.lblUnder.Name = "lblUnder";
            this.lblUnder.Size = new System.Drawing.Size(66, 13);
            this.lblUnder.TabIndex = 9;
            this.lblUnder.Text = "Основания:";
            // 
            // txtUnder
            // 
            this.txtUnder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUnder.Location = new System.Drawing.Point(106, 236);
            this.txtUnder.Name = "txtUnder";
            this.txtUnder.Size = new System.Drawing.Size(364, 20);
            this.txtUnder.TabIndex = 10;
            // 
            // gbPassport
            // 
            this.gbPassport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPassport.Controls.Add(this.passportPicker);
            this.gbPassport.Location = new System.Drawing.Point(3, 66);
            this.gbPassport.Name = "gbPassport";
            this.gbPassport.Size = new System.Drawing.Size(471, 78);
            this.gbPassport.TabIndex = 1;
            this.gbPassport.TabStop = false;
            this.gbPassport.Text = "Паспорт";
            // 
            // passportPicker
            // 
            this.passportPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.passportPicker.AutoScroll = true;
            this.passportPicker.AutoScrollMinSize = new System.Drawing.Size(420, 52);
            this.passportPicker.DateOfIssuance = new System.DateTime(((long)(0)));
            this.passportPicker.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.passportPicker.Location = new System.Drawing.Point(8, 23);
            this.passportPicker.Name = "passportPicker";
            this.passportPicker.Number = "";
            this.passportPicker.Series = "";
            this.passportPicker.Size = new System.Drawing.Size(459, 52);
            this.passportPicker.TabIndex = 2;
            this.passportPicker.WhoIssued = "";
            // 
            // bornPicker
            // 
            this.bornPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bornPicker.AutoScroll = true;
            this.bornPicker.AutoScrollMinSize = new System.Drawing.Size(204, 52);
            this.bornPicker.Location = new System.Drawing.Point(2, 3);
            this.bornPicker.Name = "bornPicker";
            this.bornPicker.Size = new System.Drawing.Size(472, 52);
            this.bornPicker.TabIndex = 0;
            // 
            // AdditionalDataNP
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(477, 434);
            this.Controls.Add(this.gbPassport);
            this.Controls.Add(this.txtUnder);
            this.Controls.Add(this.lblUnder);
            this.Controls.Add(this.txtOfficialCapacity);
            this.Controls.Add(this.txtOrganization);
            this.Controls.Add(this.lblOfficialCapacity);
            this.Controls.Add(this.lblOrganization);
            this.Controls.Add(this.txtInn);
            this.Controls.Add(this.lblINN);
            this.Controls.Add(this.bornPicker);
            this.Name = "AdditionalDataNP";
            this.Size = new System.Drawing.Size(477, 434);
            this.gbPassport.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

        #region Implementation Validable
        public void ValidateControls(ValidationContext validator)
        {
            // Of the text boxes, only the INN box is checked here.
            validator.ValidateINN(txtInn);
            passportPicker.ValidateControls(validator);
            bornPicker.ValidateControls(validator);
        }
        #endregion
    }
}
