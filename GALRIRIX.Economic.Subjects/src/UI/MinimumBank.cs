/*
 * Edits an IBank through two child pickers: the legal name picker gets the bank itself as a legal
 * person, and BankInfoPicker gets its BankInfo. DataLoad and DataSave pass the same bank to both.
 * ReadOnly is forwarded to both children, so neither can be edited separately.
 */
using GALRIRIX.Common;
using GALRIRIX.Common.UI;

namespace GALRIRIX.Economic.Subjects.UI
{
    public class MinimumBank : System.Windows.Forms.UserControl 
    {
        private LegalNamePicker legalNamePicker;
        private BankInfoPicker bankInfoPicker;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public MinimumBank()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Runs after InitializeComponent, which sets isToVisible to true, so the value in
            // effect is false.
            legalNamePicker.isToVisible = false;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public bool ReadOnly
        {
            set
            {
                legalNamePicker.ReadOnly = value;
                bankInfoPicker.ReadOnly = value;
            }
        }

        public void DataLoad(IBank bank)
        {
            // The reference cast throws InvalidCastException if the bank does not implement
            // ILegalPerson.
            legalNamePicker.DataLoad((ILegalPerson)bank);
            bankInfoPicker.DataLoad(bank.BankInfo);
        }

        public void DataSave(IBank bank)
        {
            legalNamePicker.DataSave(bank);
            bankInfoPicker.DataSave(bank.BankInfo);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.legalNamePicker = new LegalNamePicker();
            this.bankInfoPicker = new BankInfoPicker();
            this.SuspendLayout();
            // 
            // legalNamePicker
            // 
            this.legalNamePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.legalNamePicker.AutoScroll = true;
            this.legalNamePicker.isToVisible = true;
            this.legalNamePicker.Location = new System.Drawing.Point(8, 8);
            this.legalNamePicker.Name = "legalNamePicker";
            this.legalNamePicker.Size = new System.Drawing.Size(324, 72);
            this.legalNamePicker.TabIndex = 0;
            // 
            // bankInfoPicker
            // 
            this.bankInfoPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.bankInfoPicker.AutoScroll = true;
            this.bankInfoPicker.AutoScrollMinSize = new System.Drawing.Size(324, 52);
            this.bankInfoPicker.Location = new System.Drawing.Point(8, 72);
            this.bankInfoPicker.Name = "bankInfoPicker";
            this.bankInfoPicker.Size = new System.Drawing.Size(324, 52);
            this.bankInfoPicker.TabIndex = 1;
            // 
            // MinimumBank
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(336, 128);
            this.Controls.Add(this.bankInfoPicker);
            this.Controls.Add(this.legalNamePicker);
            this.Name = "MinimumBank";
            this.Size = new System.Drawing.Size(336, 128);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
