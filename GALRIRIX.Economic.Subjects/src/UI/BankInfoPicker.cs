/*
 * Copies BIK, KS and RKC between an IBankInfo and three text boxes: DataLoad fills the boxes,
 * DataSave writes their text back as is. Any edit in any box raises both ChangeEvent, which has no
 * arguments, and ChangedEvent, which takes a sender and arguments, so an owner can subscribe to
 * either form. ValidateControls checks only the BIK and KS formats, and ReadOnly switches all
 * three boxes at once.
 */
using System;
using GALRIRIX.Common;
using GALRIRIX.Common.UI;

namespace GALRIRIX.Economic.Subjects.UI
{
    public class BankInfoPicker : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label lBIK;
        private System.Windows.Forms.Label lKS;
        private System.Windows.Forms.Label lRKC;
        private System.Windows.Forms.TextBox txtBIK;
        private System.Windows.Forms.TextBox txtKS;
        private System.Windows.Forms.TextBox txtRKC;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public BankInfoPicker()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }


        /// <summary>
        /// Setting Text raises TextChanged when the value differs, so loading can fire both change
        /// events.
        /// </summary>
        public void DataLoad(IBankInfo b)
        {
            txtBIK.Text = b.BIK;
            txtKS.Text = b.KS;
            txtRKC.Text = b.RKC;
        }

        /// <summary>
        /// Writes the raw text with no format check; run ValidateControls first when the format
        /// matters.
        /// </summary>
        public void DataSave(IBankInfo b)
        {
            b.BIK = txtBIK.Text;
            b.KS = txtKS.Text;
            b.RKC = txtRKC.Text;

        }

        public bool ReadOnly
        {
            set
            {
                txtBIK.ReadOnly = value;
                txtKS.ReadOnly = value;
                txtRKC.ReadOnly = value;
            }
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lBIK = new System.Windows.Forms.Label();
            this.lKS = new System.Windows.Forms.Label();
            this.lRKC = new System.Windows.Forms.Label();
            this.txtBIK = new System.Windows.Forms.TextBox();
            this.txtKS = new System.Windows.Forms.TextBox();
            this.txtRKC = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lBIK
            // 
            this.lBIK.Location = new System.Drawing.Point(4, 4);
            this.lBIK.Name = "lBIK";
            this.lBIK.Size = new System.Drawing.Size(88, 20);
            this.lBIK.TabIndex = 0;
            this.lBIK.Text = "БИК:";
            this.lBIK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lKS
            // 
            this.lKS.Location = new System.Drawing.Point(164, 4);
            this.lKS.Name = "lKS";
            this.lKS.Size = new System.Drawing.Size(24, 20);
            this.lKS.TabIndex = 1;
            this.lKS.Text = "К/c:";
            this.lKS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lRKC
            // 
            this.lRKC.Location = new System.Drawing.Point(4, 28);
            this.lRKC.Name = "lRKC";
            this.lRKC.Size = new System.Drawing.Size(88, 20);
            this.lRKC.TabIndex = 2;
            this.lRKC.Text = "Название РКЦ:";
            this.lRKC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtBIK
            // 
            this.txtBIK.Location = new System.Drawing.Point(96, 4);
            this.txtBIK.Name = "txtBIK";
            this.txtBIK.Size = new System.Drawing.Size(64, 20);
            this.txtBIK.TabIndex = 3;
            this.txtBIK.TextChanged += new System.EventHandler(this.txtBIK_TextChanged);
            // 
            // txtKS
            // 
            this.txtKS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKS.Location = new System.Drawing.Point(192, 4);
            this.txtKS.Name = "txtKS";
            this.txtKS.Size = new System.Drawing.Size(128, 20);
            this.txtKS.TabIndex = 4;
            this.txtKS.TextChanged += new System.EventHandler(this.txtKS_TextChanged);
            // 
            // txtRKC
            // 
            this.txtRKC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRKC.Location = new System.Drawing.Point(96, 28);
            this.txtRKC.Name = "txtRKC";
            this.txtRKC.Size = new System.Drawing.Size(224, 20);
            this.txtRKC.TabIndex = 5;
            this.txtRKC.TextChanged += new System.EventHandler(this.txtRKC_TextChanged);
            // 
            // BankInfoPicker
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(324, 52);
            this.Controls.Add(this.txtRKC);
            this.Controls.Add(this.txtKS);
            this.Controls.Add(this.txtBIK);
            this.Controls.Add(this.lRKC);
            this.Controls.Add(this.lKS);
            this.Controls.Add(this.lBIK);
            this.Name = "BankInfoPicker";
            this.Size = new System.Drawing.Size(324, 52);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        public event ChangeHandler ChangeEvent;
        public event ChangedHandler ChangedEvent;

        private void OnChange()
        {
            if (ChangeEvent != null)
                ChangeEvent();
        }
        /// <summary>
        /// Forwards as ChangedEvent with null sender and null arguments, not the ones it received.
        /// </summary>
        private void OnChange(object sender, EventArgs e)
        {
            if (ChangedEvent != null)
                ChangedEvent(null, null);
        }

        public delegate void ChangeHandler();
        public delegate void ChangedHandler(object sender, EventArgs e);
        private void txtBIK_TextChanged(object sender, System.EventArgs e)
        {
            OnChange();
            OnChange(sender, e);
        }

        private void txtKS_TextChanged(object sender, System.EventArgs e)
        {
            OnChange();
            OnChange(sender, e);
        }

        private void txtRKC_TextChanged(object sender, System.EventArgs e)
        {
            OnChange();
            OnChange(sender, e);
        }

        /// <summary>
        /// BIK must be exactly nine digits and KS exactly twenty, with nothing else in the box:
        /// "12345678" fails the BIK pattern, and so does empty text. RKC is not checked.
        /// </summary>
        public void ValidateControls(GALRIRIX.Common.ValidationContext m_Validator)
        {
            m_Validator.ValidateRegEx(txtBIK, @"^\d{9}$", "Некорректный БИК");
            m_Validator.ValidateRegEx(txtKS, @"^\d{20}$", "Некорректный Корреспондентский счет");
        }

    }
}
