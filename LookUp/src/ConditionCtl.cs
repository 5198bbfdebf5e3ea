/*
 * Builds a horizontal strip of link labels from a list of conditions, preceded by a "select all"
 * link, and marks the current choice by disabling its link. DataLoad creates each link through
 * CreateConditionLink, which first adds a prefix or separator label and docks both to the left.
 * Each link carries its callback in Tag. On a click, link_LinkClicked runs that callback,
 * re-enables every child control and then disables only the clicked link. Condition is the
 * read-only pair of title and callback that DataLoad consumes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Summary description for ConditionCtl.
	/// </summary>
	public class ConditionCtl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ConditionCtl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            //
            // ConditionCtl
            //
            this.Name = "ConditionCtl";
            this.Size = new System.Drawing.Size(456, 16);

        }
		#endregion

        /// <summary>
        /// Existing controls are not removed, so a second call appends another strip. The
        /// select-all link starts disabled, which makes it the active choice until another link is
        /// clicked. Every element of conditions must be a Condition, since the foreach casts each
        /// one.
        /// </summary>
        public void DataLoad(IList conditions, ActionSimpleDelegate handlerSelectAll)
        {
            this.SuspendLayout();
            LinkLabel link = null;

            link = CreateConditionLink(true);
            link.Text = "Все";
            link.Tag = handlerSelectAll;
            link.Enabled = false;

            foreach (Condition cond in conditions)
            {
                link = CreateConditionLink(false);
                link.Text = cond.Title;
                link.Tag = cond.Click;
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Left-docked controls are laid out in reverse z-order. BringToFront therefore places each
        /// new separator and link to the right of everything added before it, and SendToBack keeps
        /// the prefix label leftmost. The font is copied from ParentForm, so the control must
        /// already sit on a form when DataLoad runs.
        /// </summary>
        private LinkLabel CreateConditionLink(bool isSelectAll)
        {
            Label dlgLabel = new Label();
            dlgLabel.AutoSize = true;
            dlgLabel.Dock = DockStyle.Left;
            this.Controls.Add(dlgLabel);
            if (isSelectAll)
            {
                dlgLabel.Text = "Показать:   ";
                dlgLabel.SendToBack();
            }
            else
            {
                dlgLabel.Text = " | ";
                dlgLabel.BringToFront();
            }
            
            LinkLabel link = new LinkLabel();
            link.AutoSize = true;
            Font font = ParentForm.Font;
            link.Font = new Font(font.FontFamily, font.Size);
            link.Dock = DockStyle.Left;
            link.LinkClicked += new LinkLabelLinkClickedEventHandler(link_LinkClicked);
            this.Controls.Add(link);
            link.BringToFront();
            link.Enabled = true;
            return link;
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Tag must hold an ActionSimpleDelegate, as DataLoad sets it. The callback runs before
            // the enabled states change, and separator labels are re-enabled too because the loop
            // covers every child.
            Control link = (Control)sender;
            ((ActionSimpleDelegate)link.Tag)();
            this.SuspendLayout();
            foreach (Control c in this.Controls)
            {
                c.Enabled = true;
            }
            link.Enabled = false;
            this.ResumeLayout(false);
        }
	}
    public class Condition
    {
        private string _title = String.Empty;
        private ActionSimpleDelegate _click;

        public Condition(string title, ActionSimpleDelegate click)
        {
            _title = title;
            _click = click;
        }

        public string Title
        {
            get { return _title; }
        }

        public ActionSimpleDelegate Click
        {
            get { return _click; }
        }
    }
}
