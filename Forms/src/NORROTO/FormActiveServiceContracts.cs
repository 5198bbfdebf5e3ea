/*
 * Dialog that lists service contracts in an ActiveService tree and lets the user edit them one at
 * a time in FormServiceContract. It collects, in the public listChangedContracts, those contracts
 * whose blocked state now differs from when the dialog was loaded. DataLoad must run before
 * editing. It keeps copies of the incoming contracts as a baseline, while the tree holds the
 * originals that DataSave changes. The Save button stays disabled until an edit is confirmed, and
 * it closes the dialog with DialogResult.OK so the caller can read the list.
 */
namespace NORROTO
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using NORROTO.NHiber;

    public class FormActiveServiceContracts : System.Windows.Forms.Form
    {
        private FormServiceContract.OpenClient delegateOpenClient;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Copies of the contracts as they were passed to DataLoad. Edited contracts are compared
        /// against them by isBlocked to decide what counts as changed.
        /// </summary>
        private System.Collections.ArrayList listServiceContract = new System.Collections.ArrayList();
        private ActiveService activeService;
        private System.Windows.Forms.Button btnOk;

        public System.Collections.ArrayList listChangedContracts = new System.Collections.ArrayList();

        public FormActiveServiceContracts()
        {
            FormHelper.FixFormIcon(this);
            InitializeComponent();

            btnOk.Enabled = false;
            // The same handler is passed for both edit callbacks of the tree control.
            activeService.SetEditServices(EditServiceContract, EditServiceContract);
        }

        public void SetOpenClientDelegate(FormServiceContract.OpenClient d) { delegateOpenClient = d; }

        public void DataLoad(System.Collections.IList services)
        {
            foreach (IServiceContract s in services)
            {
                NORROTO.NHiber.ServiceContract sCopy = new NORROTO.NHiber.ServiceContract();
                NORROTO.NHiber.Util.ServiceContract.CopyFromTo(s, sCopy);
                listServiceContract.Add(sCopy);
            }

            activeService.FillTree(services, true);
        }

        private void EditServiceContract(object sender, EventArgs e)
        {
            if (activeService.CurrentService == null)
                return;

            FormServiceContract f = new FormServiceContract();
            f.SetOpenClientDelegate(delegateOpenClient);
            f.DataLoad(activeService.CurrentService);
            // Changes are written back, recorded and signalled only when the inner dialog returns
            // OK. Cancelling leaves the contract and the Save button as they were.
            if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                f.DataSave(activeService.CurrentService);
                AddInListChagedContracts(activeService.CurrentService);
                activeService.ChangedActivationOfService();
                Something_Changed();
            }
        }

        /// <summary>
        /// Keeps at most one entry per ServiceBox id. Any earlier entry is dropped first, and the
        /// contract is added again only if its isBlocked differs from the baseline copy. So
        /// blocking and then unblocking the same service leaves it out of the list.
        /// </summary>
        private void AddInListChagedContracts(IServiceContract service)
        {
            IServiceContract foundService = null;
            foreach (IServiceContract s in listChangedContracts)
            {
                if (s.ServiceBox.id_ServiceBox == service.ServiceBox.id_ServiceBox)
                {
                    foundService = s;
                    break;
                }
            }

            if (foundService != null)
            {
                listChangedContracts.Remove(foundService);
            }

            #region - если сервис поменяло состояние (активен-не активен), то добавим его в список изменненых.

            foreach (IServiceContract s in listServiceContract)
            {
                if (s.ServiceBox.id_ServiceBox == service.ServiceBox.id_ServiceBox
                    && s.isBlocked != service.isBlocked)
                {
                    listChangedContracts.Add(service);
                    break;
                }
            }

            #endregion
        }

        private void Something_Changed()
        {
            btnOk.Enabled = true;
        }

        #region Windows Form Designer implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.activeService = new NORROTO.ActiveService();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // activeService
            // 
            this.activeService.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.activeService.CurrentService = null;
            this.activeService.Location = new System.Drawing.Point(12, 12);
            this.activeService.Name = "activeService";
            this.activeService.Size = new System.Drawing.Size(378, 258);
            this.activeService.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(300, 276);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Сохранить";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // FormActiveServiceContracts
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 311);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.activeService);
            this.MinimumSize = new System.Drawing.Size(418, 349);
            this.Name = "FormActiveServiceContracts";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Редактирование подключенных сервисов";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
