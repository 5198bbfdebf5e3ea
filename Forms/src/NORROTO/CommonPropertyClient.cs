/*
 * A user control that derives from TypedSimpleNamePicker and adds no behaviour of its own: it only
 * sets designer layout (font-based scaling, a 391 by 111 size) and disposes its component
 * container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALRIRIX.Common;
using GALRIRIX.Economic.Subjects.UI;

using NORROTO.NHiber;


namespace NORROTO
{
    public class CommonPropertyClient : TypedSimpleNamePicker
	{
        private System.ComponentModel.IContainer components;

        public CommonPropertyClient()
		{
			InitializeComponent();
		}

        protected override void Dispose( bool disposing )
		{
            if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CommonPropertyClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CommonPropertyClient";
            this.Size = new System.Drawing.Size(391, 111);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
