namespace GALRIRIX.Economic.Subjects.UI
{
    partial class AdditionalDataLP
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtUnder = new System.Windows.Forms.TextBox();
            this.lblUnder = new System.Windows.Forms.Label();
            this.gbBank = new System.Windows.Forms.GroupBox();
            this.txtNameBank = new System.Windows.Forms.TextBox();
            this.lblNameBank = new System.Windows.Forms.Label();
            this.txtRS = new System.Windows.Forms.TextBox();
            this.lblRS = new System.Windows.Forms.Label();
            this.bankInfoPicker = new GALRIRIX.Economic.Subjects.UI.BankInfoPicker();
            this.chiefInfoPicker = new GALRIRIX.Economic.Subjects.UI.ChiefInfoPicker();
            this.russianTaxInfoPicker = new GALRIRIX.Economic.Subjects.UI.RussianTaxInfoPicker();
            this.gbBank.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtUnder
            // 
            this.txtUnder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUnder.Location = new System.Drawing.Point(132, 349);
            this.txtUnder.Name = "txtUnder";
            this.txtUnder.Size = new System.Drawing.Size(337, 20);
            this.txtUnder.TabIndex = 10;
            // 
            // lblUnder
            // 
            this.lblUnder.AutoSize = true;
            this.lblUnder.Location = new System.Drawing.Point(64, 352);
            this.lblUnder.Name = "lblUnder";
            this.lblUnder.Size = new System.Drawing.Size(66, 13);
            this.lblUnder.TabIndex = 9;
            this.lblUnder.Text = "Основания:";
            // 
            // gbBank
            // 
            this.gbBank.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbBank.Controls.Add(this.txtNameBank);
            this.gbBank.Controls.Add(this.lblNameBank);
            this.gbBank.Controls.Add(this.bankInfoPicker);
            this.gbBank.Controls.Add(this.txtRS);
            this.gbBank.Controls.Add(this.lblRS);
            this.gbBank.Location = new System.Drawing.Point(3, 158);
            this.gbBank.Name = "gbBank";
            this.gbBank.Size = new System.Drawing.Size(471, 127);
            this.gbBank.TabIndex = 2;
            this.gbBank.TabStop = false;
            this.gbBank.Text = "Банковские реквизиты";
            // 
            // txtNameBank
            // 
            this.txtNameBank.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNameBank.Location = new System.Drawing.Point(108, 48);
            this.txtNameBank.Name = "txtNameBank";
            this.txtNameBank.Size = new System.Drawing.Size(353, 20);
            this.txtNameBank.TabIndex = 6;
            // 
            // lblNameBank
            // 
            this.lblNameBank.AutoSize = true;
            this.lblNameBank.Location = new System.Drawing.Point(15, 51);
            this.lblNameBank.Name = "lblNameBank";
            this.lblNameBank.Size = new System.Drawing.Size(60, 13);
            this.lblNameBank.TabIndex = 5;
            this.lblNameBank.Text = "Название:";
            // 
            // txtRS
            // 
            this.txtRS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRS.Location = new System.Drawing.Point(108, 22);
            this.txtRS.Name = "txtRS";
            this.txtRS.Size = new System.Drawing.Size(353, 20);
            this.txtRS.TabIndex = 4;
            // 
            // lblRS
            // 
            this.lblRS.AutoSize = true;
            this.lblRS.Location = new System.Drawing.Point(15, 25);
            this.lblRS.Name = "lblRS";
            this.lblRS.Size = new System.Drawing.Size(90, 13);
            this.lblRS.TabIndex = 3;
            this.lblRS.Text = "Расчетный счет:";
            // 
            // bankInfoPicker
            // 
            this.bankInfoPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bankInfoPicker.AutoScroll = true;
            this.bankInfoPicker.AutoScrollMinSize = new System.Drawing.Size(324, 52);
            this.bankInfoPicker.Location = new System.Drawing.Point(11, 70);
            this.bankInfoPicker.Name = "bankInfoPicker";
            this.bankInfoPicker.Size = new System.Drawing.Size(454, 52);
            this.bankInfoPicker.TabIndex = 7;
            // 
            // chiefInfoPicker
            // 
            this.chiefInfoPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chiefInfoPicker.AutoScroll = true;
            this.chiefInfoPicker.AutoScrollMinSize = new System.Drawing.Size(360, 52);
            this.chiefInfoPicker.Location = new System.Drawing.Point(1, 296);
            this.chiefInfoPicker.Name = "chiefInfoPicker";
            this.chiefInfoPicker.Size = new System.Drawing.Size(474, 52);
            this.chiefInfoPicker.TabIndex = 8;
            // 
            // russianTaxInfoPicker
            // 
            this.russianTaxInfoPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.russianTaxInfoPicker.AutoScroll = true;
            this.russianTaxInfoPicker.AutoScrollMinSize = new System.Drawing.Size(332, 140);
            this.russianTaxInfoPicker.Location = new System.Drawing.Point(1, 7);
            this.russianTaxInfoPicker.Name = "russianTaxInfoPicker";
            this.russianTaxInfoPicker.Size = new System.Drawing.Size(472, 140);
            this.russianTaxInfoPicker.TabIndex = 1;
            // 
            // AdditionalDataLP
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(477, 434);
            this.Controls.Add(this.gbBank);
            this.Controls.Add(this.txtUnder);
            this.Controls.Add(this.lblUnder);
            this.Controls.Add(this.chiefInfoPicker);
            this.Controls.Add(this.russianTaxInfoPicker);
            this.Name = "AdditionalDataLP";
            this.Size = new System.Drawing.Size(477, 434);
            this.gbBank.ResumeLayout(false);
            this.gbBank.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ChiefInfoPicker chiefInfoPicker;
        private RussianTaxInfoPicker russianTaxInfoPicker;
        private System.Windows.Forms.TextBox txtUnder;
        private System.Windows.Forms.Label lblUnder;
        private System.Windows.Forms.GroupBox gbBank;
        private System.Windows.Forms.TextBox txtNameBank;
        private System.Windows.Forms.Label lblNameBank;
        private BankInfoPicker bankInfoPicker;
        private System.Windows.Forms.TextBox txtRS;
        private System.Windows.Forms.Label lblRS;
    }
}
