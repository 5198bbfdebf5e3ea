/*
 * A dialog that gathers a report's subject, service contract, report type, correction number,
 * reporting period and attachments, then writes them into a letter. Choosing a subject in lookupTo
 * loads that client's contracts through delegateGetServiceBox into cbServiceReport. Choosing a
 * contract fills the form name. The period, sub-period and year controls recompute startPeriod and
 * endPeriod through ReportPeriod. Change events run ValidateControls, which enables OK, and
 * DataSave then copies everything into an ILetter that must also be an IReport. The delegate must
 * be set before a subject is chosen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NORROTO;
using GALRIRIX.Common;

namespace GALRIRIX.ServiceReport.UI
{
	public partial class Properties : System.Windows.Forms.Form
	{
		public delegate IGroup GetGroupServiceBoxIn(string id_Client, string id_Service);
		public delegate IList GetServiceBox(string id_Client);

		public GALRIRIX.Common.UI.LookUpNest lookupToSubject {
			get { return lookupTo; }
		}
        /// <summary>
        /// Both are filled by FixedDatesOfReportPeriod and read by DataSave; both are null when the
        /// period is "нет".
        /// </summary>
        DateTime? startPeriod = null;
        DateTime? endPeriod = null;
		public NORROTO.ILetter letter;

		internal GetServiceBox delegateGetServiceBox;
		internal GetGroupServiceBoxIn delegateGetGroupServiceBoxIn;

		public Properties()
		{
			InitializeComponent();
            InitControls();
            InitValidation();
            attachmentsList.isAttachWithoutNote = true;
			// OK stays disabled until a change event runs ValidateControls and it passes.
			btnOk.Enabled = false;
		}

		public void InitControls()
		{
            // The designer already wired the SelectedIndexChanged handlers, so the selections
            // below fire them. When cbPeriod's handler runs, cbYear is still empty. The later
            // cbYear selection recomputes the dates with a real year.
            cbReportType.Items.AddRange(ReportType.GetTypes());
            cbPeriod.Items.AddRange(ReportPeriod.GetPeriods());

            cbReportType.SelectedIndex = 0;
            cbPeriod.SelectedIndex = 1;

            int year = System.DateTime.Now.Year;
            // For current year Y the list is Y+1, Y, Y-1, Y-2, so index 1 below selects Y.
            string[] years = { (year + 1).ToString(), year.ToString(), (year - 1).ToString(), (year - 2).ToString()};
            cbYear.Items.AddRange(years);

            cbYear.SelectedItem = cbYear.Items[1];
		}

		public void InitValidation()
		{
			// These handlers are attached after InitControls, so the initial selections there do
			// not trigger validation.
			cbServiceReport.SelectedValueChanged += new EventHandler(Something_Changed);
			cbReportType.SelectedIndexChanged += new EventHandler(Something_Changed);
			txtCorrectionNumber.TextChanged += new EventHandler(Something_Changed);

			m_Validator = new ValidationContext();
			m_Validator.Initialize();
		}
		protected ValidationContext m_Validator;

		protected void SetDelegateGetServiceBox(GetServiceBox d)
		{
			delegateGetServiceBox = d;
		}
		protected void SetDelegateGetGroupServiceBoxIn(GetGroupServiceBoxIn d)
		{
			delegateGetGroupServiceBoxIn = d;
		}
		protected void SetButtonOKClick(EventHandler handler)
		{
			btnOk.Click += handler;
		}

		public void DataSave(ILetter l, IHomeBase _home)
		{
			// The contracts were added to the combo in list order, so SelectedIndex addresses the
			// matching contract in the Tag list.
			IList list = cbServiceReport.Tag as IList;
			IServiceContract serviceContract = list[cbServiceReport.SelectedIndex] as IServiceContract;

			l.Subject = serviceContract.ServiceBox.Name;
			l.Content = txtContent.Text;
			l.id_MethodOfDelivery = "o";

            // The cast throws unless the letter object also implements IReport.
            IReport report = (IReport)l;
            report.ServiceBox = serviceContract.ServiceBox;
            report.ReportFormName = txtReportFormName.Text;
            report.ReportIntervalStartDate = this.startPeriod;
            report.ReportIntervalFinishDate = this.endPeriod;
            // "Первичный" gives 0. Otherwise an empty correction number gives 1, and text "3"
            // gives 3. ValidateControls flags non-numeric text only when the type is not
            // "Первичный".
            report.ReportType = cbReportType.Text == "Первичный" ? 0 : string.IsNullOrEmpty(txtCorrectionNumber.Text) ? 1 : int.Parse(txtCorrectionNumber.Text);
                

			// Existing attachments are dropped. Each entry from the control is copied field by
			// field into a new attachment created by l.AddAttachment.
			l.Attachments.Clear();
			IList<IAttachment> attachments = new List<IAttachment>();
			attachmentsList.DataSave(attachments);
			foreach(IAttachment att in attachments)
			{
				IAttachment attachment = l.AddAttachment();
				attachment.Name = att.Name;
				attachment.FileName = att.FileName;
				attachment.Note = att.Note;
			}
		}

		private void lookupTo_SelectedObjectChanged(object sender, EventArgs e)
		{
			// When no member is selected, the combo stays empty but Tag keeps the previous list.
			cbServiceReport.Items.Clear();
			IEconomicMember member = lookupTo.SelectedObject as IEconomicMember;
			if (member != null)
			{
				IList list = delegateGetServiceBox(member.id_Client);
				foreach (IServiceContract servise in list)
				{
					cbServiceReport.Items.Add(servise.ServiceBox.Name);
				}
				cbServiceReport.Tag = list;
			}
		}

		private void Something_Changed(object sender, EventArgs e)
		{
			ValidateControls();
		}

		protected void ValidateControls()
		{
			m_Validator.StartValidation();
            m_Validator.ValidateIf(this.cbServiceReport, this.cbServiceReport.SelectedItem == null, "Вариант отчета не выбран");
            m_Validator.ValidateDate(this.txtSubPeriod);
            int correctionNumber;
            // The correction number is checked only for non-primary types and only when it is
            // non-empty.
            m_Validator.ValidateIf(this.txtCorrectionNumber, this.cbReportType.Text != "Первичный" && !string.IsNullOrEmpty(this.txtCorrectionNumber.Text) && !int.TryParse(this.txtCorrectionNumber.Text, out correctionNumber), "Номер корректировки должен быть числом");
			btnOk.Enabled = m_Validator.Validated;
		}

        private void cbReportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblCorrectionNumber.Visible = txtCorrectionNumber.Visible = cbReportType.Text == "Корректирующий";
        }

        private void cbPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "Декада" and "Сутки" use the text box with the date picker. "нет" and "Год" show no
            // sub-period. Every other period uses cbSubPeriod.
            lblSubReriod.Visible = cbPeriod.Text != "нет" && cbPeriod.Text != "Год";
            txtSubPeriod.Visible = dpSubPeriod.Visible = cbPeriod.Text == "Декада" || cbPeriod.Text == "Сутки";
            cbSubPeriod.Visible = (cbPeriod.Text != "Декада" && cbPeriod.Text != "Сутки" && cbPeriod.Text != "нет" && cbPeriod.Text != "Год");

            lblSubReriod.Text = string.Format("{0}:", ReportPeriod.GetReadablePeriod(cbPeriod.Text));

            cbSubPeriod.Items.Clear();
            cbSubPeriod.Items.AddRange(ReportPeriod.GetSubPeriod(cbPeriod.Text));
            // The first sub-period is preselected, which fires cbSubPeriod's handler and
            // recomputes the dates.
            cbSubPeriod.SelectedItem = cbSubPeriod.Items != null && cbSubPeriod.Items.Count> 0 ? cbSubPeriod.Items[0] : null;

            // The year is disabled for "нет", "Декада" and "Сутки".
            cbYear.Enabled = cbPeriod.Text != "нет" && cbPeriod.Text != "Декада" && cbPeriod.Text != "Сутки";

            FixedDatesOfReportPeriod();
        }

        private void cbYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            FixedDatesOfReportPeriod();
        }

        private void cbSubPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            FixedDatesOfReportPeriod();
        }

        private void txtSubPeriod_TextChanged(object sender, EventArgs e)
        {
            // Dates are recomputed first. Then validation runs, because ValidateControls also
            // checks this text box.
            this.FixedDatesOfReportPeriod();
            this.Something_Changed(sender, e);
        }

        private void FixedDatesOfReportPeriod() 
        {
            // With no period, the range label and both dates are cleared and ReportPeriod is not
            // consulted.
            if (cbPeriod.Text == "нет")
            {
                lblSPeriod.Text = string.Empty;
                
                this.startPeriod = this.endPeriod = null;
                return;
            }

            string subPeriod = (cbPeriod.Text == "Декада" || cbPeriod.Text == "Сутки") ? txtSubPeriod.Text : cbSubPeriod.Text;
            // Both fields are updated through ref. If either comes back null, the label is cleared
            // instead of showing a range.
            ReportPeriod.GetDatesOfReportPeriod(cbPeriod.Text, subPeriod, cbYear.Text, ref startPeriod, ref endPeriod);

            if (startPeriod != null && endPeriod != null)
                lblSPeriod.Text = string.Format("{0} - {1}", ((DateTime)startPeriod).ToShortDateString(), ((DateTime)endPeriod).ToShortDateString());
            else
                lblSPeriod.Text = string.Empty;
        }

        private void cbServiceReport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tag is null until a subject's contracts have been loaded.
            if (cbServiceReport.Tag != null)
            {
                IList list = cbServiceReport.Tag as IList;
                IServiceContract serviceContract = list[cbServiceReport.SelectedIndex] as IServiceContract;
                txtReportFormName.Text = serviceContract.ServiceBox.FormName;
            }
        }
	}
}
