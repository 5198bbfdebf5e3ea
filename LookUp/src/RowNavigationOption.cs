/*
 * Modal dialog in which the user sets a row portion: its size, its starting position, and whether
 * the size should follow the window. Values pass in and out through the IRowNavigationOption
 * properties, which convert between the one-based text shown and the zero-based position used in
 * code. Ticking the fit checkbox makes the size box read-only.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.BLL;

namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Summary description for RowNavigationOption.
	/// </summary>
	public class RowNavigationOption : Form, IRowNavigationOption
	{
		private TextBox txtPosition;
		private TextBox txtPortionSize;
		private Label lPosition;
		private Label lPortionSize;
		private CheckBox сbFitToScreen;
		private Button btnOk;
		private Button btnCancel;
		private Label lTitle;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RowNavigationOption()
		{
			InitializeComponent();
		}

		#region IRowNavigationOption Members

		public int Position
		{
			get 
			{
				// The box shows one-based numbers, so text "1" gives position 0; non-numeric text
				// makes int.Parse throw.
				return int.Parse(txtPosition.Text) - 1;
			}

			set 
			{
				txtPosition.Text = (value + 1).ToString();
			}
		}

		public int PortionSize
		{
			get 
			{
				return int.Parse(txtPortionSize.Text);
			}

			set 
			{
				txtPortionSize.Text = value.ToString();
			}
		}

		public bool FitPortionSizeToWindow
		{
			get 
			{
				return сbFitToScreen.Checked;
			}

			set 
			{
				сbFitToScreen.Checked = value;
				{
					// Set here too because CheckedChanged only fires when the value actually
					// changes, so an unchanged assignment would skip the handler.
					txtPortionSize.ReadOnly = сbFitToScreen.Checked;
				}
			}
		}


		#endregion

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
		private void InitializeComponent()
		{
			this.txtPosition = new System.Windows.Forms.TextBox();
			this.txtPortionSize = new System.Windows.Forms.TextBox();
			this.lPosition = new System.Windows.Forms.Label();
			this.lPortionSize = new System.Windows.Forms.Label();
			this.сbFitToScreen = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtPosition
			// 
			this.txtPosition.Location = new System.Drawing.Point(180, 56);
			this.txtPosition.Name = "txtPosition";
			this.txtPosition.TabIndex = 0;
			this.txtPosition.Text = "";
			// 
			// txtPortionSize
			// 
			this.txtPortionSize.Location = new System.Drawing.Point(180, 32);
			this.txtPortionSize.Name = "txtPortionSize";
			this.txtPortionSize.TabIndex = 1;
			this.txtPortionSize.Text = "";
			// 
			// lPosition
			// 
			this.lPosition.Location = new System.Drawing.Point(68, 56);
			this.lPosition.Name = "lPosition";
			this.lPosition.Size = new System.Drawing.Size(108, 20);
			this.lPosition.TabIndex = 2;
			this.lPosition.Text = "начиная с позиции:";
			this.lPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lPortionSize
			// 
			this.lPortionSize.Location = new System.Drawing.Point(68, 32);
			this.lPortionSize.Name = "lPortionSize";
			this.lPortionSize.Size = new System.Drawing.Size(108, 20);
			this.lPortionSize.TabIndex = 3;
			this.lPortionSize.Text = "размером:";
			this.lPortionSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// сbFitToScreen
			// 
			this.сbFitToScreen.Location = new System.Drawing.Point(8, 84);
			this.сbFitToScreen.Name = "сbFitToScreen";
			this.сbFitToScreen.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.сbFitToScreen.Size = new System.Drawing.Size(272, 20);
			this.сbFitToScreen.TabIndex = 4;
			this.сbFitToScreen.Text = "Подстраивать размер порции под размер окна";
			this.сbFitToScreen.CheckedChanged += new System.EventHandler(this.сbFitToScreen_CheckedChanged);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOk.Location = new System.Drawing.Point(120, 116);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "ОК";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(205, 116);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Отмена";
			// 
			// lTitle
			// 
			this.lTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lTitle.Location = new System.Drawing.Point(8, 8);
			this.lTitle.Name = "lTitle";
			this.lTitle.Size = new System.Drawing.Size(104, 20);
			this.lTitle.TabIndex = 7;
			this.lTitle.Text = "Выбирать порцию";
			this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RowNavigationOption
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(288, 148);
			this.Controls.Add(this.lTitle);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.сbFitToScreen);
			this.Controls.Add(this.lPortionSize);
			this.Controls.Add(this.lPosition);
			this.Controls.Add(this.txtPortionSize);
			this.Controls.Add(this.txtPosition);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.Name = "RowNavigationOption";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Параметры порции";
			this.ResumeLayout(false);

		}
		/// <summary>
		/// The designer gives btnOk a DialogResult of Cancel, so OK has to be set here before
		/// closing.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void сbFitToScreen_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txtPortionSize.ReadOnly = сbFitToScreen.Checked;
		}

	}
}
