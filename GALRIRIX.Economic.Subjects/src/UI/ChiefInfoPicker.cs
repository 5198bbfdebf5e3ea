/*
 * Provides a user control for a chief's full name and position: an embedded FIOPicker handles the
 * name fields and a text box holds the position. DataLoad and DataSave hand the same IChiefInfo to
 * the FIOPicker, cast to INaturalPersonName on load, and then copy Position to or from the text
 * box.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects.UI
{
	public class ChiefInfoPicker : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lNames;
		private System.Windows.Forms.TextBox txtDirectorPos;
		private System.Windows.Forms.Label lPosition;
		private FIOPicker fioPicker;
		private System.ComponentModel.Container components = null;

		public ChiefInfoPicker() {
			InitializeComponent();	// required by Windows.Forms Designer
		}
		
	//	interface methods
		public void DataLoad(IChiefInfo ci) {
			fioPicker.DataLoad((INaturalPersonName)ci);
			txtDirectorPos.Text = ci.Position;
		}

		public void DataSave(IChiefInfo ci) {
			fioPicker.DataSave(ci);
			ci.Position = txtDirectorPos.Text;
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.lNames = new System.Windows.Forms.Label();
			this.txtDirectorPos = new System.Windows.Forms.TextBox();
			this.lPosition = new System.Windows.Forms.Label();

			this.fioPicker = new GALRIRIX.Economic.Subjects.UI.FIOPicker();

			this.SuspendLayout();
			// 
			// lNames
			// 
			this.lNames.Location = new System.Drawing.Point(4, 4);
			this.lNames.Name = "lNames";
			this.lNames.Size = new System.Drawing.Size(127, 20);
			this.lNames.TabIndex = 10;
			this.lNames.Text = "Руководитель - Ф.И.О.:";
			this.lNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDirectorPos
			// 
			this.txtDirectorPos.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.txtDirectorPos.Location = new System.Drawing.Point(132, 28);
			this.txtDirectorPos.MaxLength = 250;
			this.txtDirectorPos.Name = "txtDirectorPos";
			this.txtDirectorPos.Size = new System.Drawing.Size(227, 20);
			this.txtDirectorPos.TabIndex = 1;
			// 
			// lPosition
			// 
			this.lPosition.Location = new System.Drawing.Point(64, 28);
			this.lPosition.Name = "lPosition";
			this.lPosition.Size = new System.Drawing.Size(66, 20);
			this.lPosition.TabIndex = 14;
			this.lPosition.Text = "Должность:";
			this.lPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// fioPicker
			this.fioPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.fioPicker.AutoScroll = true;
			this.fioPicker.AutoScrollMinSize = new System.Drawing.Size(228, 24);
			this.fioPicker.Location = new System.Drawing.Point(132, 4);
			this.fioPicker.Name = "fioPicker";
			this.fioPicker.Size = new System.Drawing.Size(230, 24);
			this.fioPicker.TabIndex = 0;

			// 
			// ChiefInfoPicker
			// 

			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(360, 52);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.fioPicker,
																																	this.lNames,
																																	this.txtDirectorPos,
																																	this.lPosition});
			this.Name = "ChiefInfoPicker";
			this.Size = new System.Drawing.Size(366, 52);

			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
