/*
 * Edits one numbering configuration: a template, the last issued number and the time of the last
 * numbering. DataLoad fills the boxes from an INumberingSettings, and DataSave writes the template
 * and number back. The time is only displayed and is never saved. Callers should run
 * ValidateControls before DataSave, because DataSave parses the number with int.Parse and throws
 * on any text that is not an integer. Both DataLoad and DataSave replace a null or empty template
 * with %NN%.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Common.Controls;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Реализует интерфейс комонента  "Формуляр нумерации"
	/// </summary>
	public class NumberingSettings : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblTemplate;
		private System.Windows.Forms.Label lblLastNumber;
		private System.Windows.Forms.TextBox txtTemplate;
		private System.Windows.Forms.TextBox txtLastNumber;
		private System.Windows.Forms.Label lDate;
		private System.Windows.Forms.TextBox txtDate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NumberingSettings()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// These defaults show until DataLoad runs: number 0 and template %NN%.
			txtLastNumber.Text = "0";
			txtTemplate.Text = @"%NN%";
		}

		public void SetCurrentDateTime(DateTime d)
		{
			LastGenerationTime = d;
		}

		private DateTime LastGenerationTime
		{
			set
			{
				// DateTime.MinValue counts as no numbering yet and leaves the box empty; any other
				// value is shown with DateTime.ToString in the current culture's default format.
				txtDate.Text = value == DateTime.MinValue ? "" : value.ToString();
			}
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
		public bool IsInconimg
		{
			set
			{
				// Only the label text changes; loading, saving and validation are the same whether
				// the editor is for incoming or outgoing numbers.
				lblLastNumber.Text = value ? @"Последний входящий номер:" : @"Последний исходящий номер:";
			}
		}

		public void DataLoad(INumberingSettings ns)
		{
			txtTemplate.Text = (ns.Template != null && ns.Template != "") ? ns.Template : @"%NN%";
			txtLastNumber.Text = ns.LastNumber.ToString();
			LastGenerationTime = ns.LastGenerationTime;
		}
		public void DataSave(INumberingSettings ns)
		{
			// The template is stored before the number is parsed, so if int.Parse throws, the new
			// template has already been written to ns.
			ns.Template = (txtTemplate.Text != null && txtTemplate.Text != "") ? txtTemplate.Text : @"%NN%";
			string s = txtLastNumber.Text.Trim();
			// Leading and trailing spaces are trimmed first, so " 12 " saves as 12; text such as
			// "12a", or an empty box, makes int.Parse throw a FormatException.
			ns.LastNumber = int.Parse(s);
		}
		public bool ReadOnly
		{
			set 
			{
				// The date box is left out because the designer makes it read-only permanently.
				txtTemplate.ReadOnly = value;
				txtLastNumber.ReadOnly = value;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTemplate = new System.Windows.Forms.Label();
			this.lblLastNumber = new System.Windows.Forms.Label();
			this.txtTemplate = new System.Windows.Forms.TextBox();
			this.txtLastNumber = new System.Windows.Forms.TextBox();
			this.lDate = new System.Windows.Forms.Label();
			this.txtDate = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblTemplate
			// 
			this.lblTemplate.Location = new System.Drawing.Point(0, 5);
			this.lblTemplate.Name = "lblTemplate";
			this.lblTemplate.Size = new System.Drawing.Size(172, 16);
			this.lblTemplate.TabIndex = 0;
			this.lblTemplate.Text = "Шаблон для генерации номера:";
			this.lblTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLastNumber
			// 
			this.lblLastNumber.Location = new System.Drawing.Point(0, 32);
			this.lblLastNumber.Name = "lblLastNumber";
			this.lblLastNumber.Size = new System.Drawing.Size(160, 16);
			this.lblLastNumber.TabIndex = 1;
			this.lblLastNumber.Text = "Текущий порядковый номер:";
			this.lblLastNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTemplate
            // 
            this.txtTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTemplate.Location = new System.Drawing.Point(172, 3);
			this.txtTemplate.Name = "txtTemplate";
			this.txtTemplate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtTemplate.Size = new System.Drawing.Size(130, 20);
			this.txtTemplate.TabIndex = 3;
			this.txtTemplate.Click += new System.EventHandler(this.txtTemplate_Click);
			this.txtTemplate.Enter += new System.EventHandler(this.txtTemplate_Enter);
			// 
			// txtLastNumber
			// 
			this.txtLastNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastNumber.Location = new System.Drawing.Point(172, 30);
			this.txtLastNumber.Name = "txtLastNumber";
			this.txtLastNumber.Size = new System.Drawing.Size(130, 20);
			this.txtLastNumber.TabIndex = 4;
			this.txtLastNumber.Click += new System.EventHandler(this.txtLastNumber_Click);
			this.txtLastNumber.Enter += new System.EventHandler(this.txtLastNumber_Enter);
			// 
			// lDate
			// 
			this.lDate.AutoSize = true;
			this.lDate.Location = new System.Drawing.Point(0, 63);
			this.lDate.Name = "lDate";
			this.lDate.Size = new System.Drawing.Size(158, 13);
			this.lDate.TabIndex = 5;
			this.lDate.Text = "Время последней нумерации:";
			// 
			// txtDate
			// 
			this.txtDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDate.Location = new System.Drawing.Point(172, 60);
			this.txtDate.Name = "txtDate";
			this.txtDate.ReadOnly = true;
			this.txtDate.Size = new System.Drawing.Size(130, 20);
			this.txtDate.TabIndex = 6;
			// 
			// NumberingSettings
			// 
			this.Controls.Add(this.txtDate);
			this.Controls.Add(this.lDate);
			this.Controls.Add(this.txtLastNumber);
			this.Controls.Add(this.txtTemplate);
			this.Controls.Add(this.lblLastNumber);
			this.Controls.Add(this.lblTemplate);
			this.Name = "NumberingSettings";
			this.Size = new System.Drawing.Size(304, 84);
			this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		private void txtTemplate_Enter(object sender, System.EventArgs e)
		{
			txtTemplate.SelectAll();
		}

		private void txtLastNumber_Enter(object sender, System.EventArgs e)
		{
			txtLastNumber.SelectAll();
		}

		/// <summary>
		/// Click selects all as well as Enter, so the whole text is selected both when focus
		/// arrives by keyboard and when the box is clicked.
		/// </summary>
		private void txtLastNumber_Click(object sender, System.EventArgs e)
		{
			txtLastNumber.SelectAll();
		}

		private void txtTemplate_Click(object sender, System.EventArgs e)
		{
			txtTemplate.SelectAll();
		}

		public void ValidateControls(ValidationContext validator)
		{
			// Checks that the fields are filled in and that the number is an integer DataSave can
			// parse.
			validator.ValidateRequired(txtTemplate);
            validator.ValidateRequired(txtLastNumber);
            validator.ValidateInteger(txtLastNumber);
		}

		public void InitializeValidation(EventHandler handler)
		{
            // The handler fires on every edit of the two editable boxes; the read-only date box is
            // not wired.
            txtTemplate.TextChanged += handler;
            txtLastNumber.TextChanged += handler;
		}
	}
}
