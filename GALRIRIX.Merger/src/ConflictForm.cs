/*
 * A dialog that wraps a ConflictUC control. The caller passes in an object's field values or a
 * Conflict, and the control shows them. After OK or Cancel closes the dialog, the chosen Decision
 * and the merged object are read back. The data must be set after InitializeComponent, because the
 * control is created there.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Форма для диалога устранения конфликтра слияния объектов 
	/// </summary>
	public class ConflictForm : System.Windows.Forms.Form
	{	
		protected System.Windows.Forms.Button btnOk;
		protected ConflictUC ucConflict;
		protected System.Windows.Forms.Button btnParams;
		protected System.Windows.Forms.Button btnCancel;
		protected IObjectValues m_Fields;  					// объект

		/// <summary>
		/// Passes straight through to the control, so after the dialog closes it holds the user's
		/// choice.
		/// </summary>
		public ConflictDecision Decision
		{
			get
			{
				return ucConflict.Decision;
			}
			set
			{
				ucConflict.Decision = value;
			}
		}

		public object MergedObj
		{
			get
			{

				// Throws if no values were ever set, for example when the parameterless
				// constructor is used and SetValues is never called.
				return m_Fields.Merged;
			}
		}


		public ConflictForm(IObjectValues ovalues)
		{
			m_Fields =  ovalues;
			InitializeComponent();
			ucConflict.SetData(m_Fields);
		}

		public ConflictForm()
		{
			InitializeComponent();
		}

		public void SetValues(IObjectValues ovalues)
		{
			m_Fields = ovalues;
			ucConflict.SetData(m_Fields);
		}

		public void SetConflict(Conflict conflict)
		{
			m_Fields = conflict;
			// A Conflict also serves as the field values, and its stored decision preselects the
			// control's choice.
			Decision = conflict.Decision;
			ucConflict.SetData(m_Fields);
		}

		public void DefaultMerge()
		{
			ucConflict.DefaultMerge();
		}


		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		protected void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConflictForm));
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.ucConflict = new ConflictUC();
			this.btnParams = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOk.Location = new System.Drawing.Point(360, 374);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "ОК";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(448, 374);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Отмена";
			// 
			// ucConflict
			// 
			this.ucConflict.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucConflict.AutoScroll = true;
			this.ucConflict.AutoScrollMinSize = new System.Drawing.Size(392, 288);
			this.ucConflict.Decision = ConflictDecision.Merge;
			this.ucConflict.Location = new System.Drawing.Point(0, 0);
			this.ucConflict.Name = "ucConflict";
			this.ucConflict.Size = new System.Drawing.Size(536, 368);
			this.ucConflict.TabIndex = 0;
			// 
			// btnParams
			// 
			this.btnParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.btnParams.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnParams.Location = new System.Drawing.Point(8, 374);
			this.btnParams.Name = "btnParams";
			this.btnParams.Size = new System.Drawing.Size(80, 24);
			this.btnParams.TabIndex = 2;
			this.btnParams.Text = "Настройки…";
			this.btnParams.Click += new System.EventHandler(this.btnParams_Click);
			// 
			// ConflictForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(536, 406);
			this.Controls.Add(this.btnParams);
			this.Controls.Add(this.ucConflict);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(400, 360);
			this.Name = "ConflictForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Мастер слияния информации о контрагентах";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens the control's parameter editor. The dialog stays open because this button has no
		/// DialogResult.
		/// </summary>
		private void btnParams_Click(object sender, System.EventArgs e)
		{
			ucConflict.EditParameters();
		}
	}
}
