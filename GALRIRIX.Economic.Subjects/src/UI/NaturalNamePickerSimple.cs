/*
 * Stacks three unlabeled text boxes, 24 pixels apart, for last, first and middle name. The
 * constructor hands them to a NaturalNameControls instance, which then does all loading, saving
 * and read-only switching. The picker itself only forwards calls to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Поля фамилии, имени и отчества физического лица (без подписей); загрузку и сохранение
	/// выполняет NaturalNameControls.
	/// </summary>
	public class NaturalNamePickerSimple : System.Windows.Forms.UserControl, INaturalNameControls
	{
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.TextBox txtFirstName;
		private System.Windows.Forms.TextBox txtMiddleName;

		public NaturalNameControls m_NaturalNameControls = new NaturalNameControls();

		public NaturalNamePickerSimple()
		{
			InitializeComponent();
			// Must run after InitializeComponent, which creates the boxes. The boxes are passed as
			// first, middle, last, not in their on-screen order.
			m_NaturalNameControls.Init(this.txtFirstName, this.txtMiddleName, this.txtLastName);
		}

		public bool ReadOnly
		{
			set { m_NaturalNameControls.ReadOnly = value; }
		}

		public void DataLoad(INaturalPerson np)		{ m_NaturalNameControls.DataLoad(np); }
		public void DataLoad(ISubject em)			{ m_NaturalNameControls.DataLoad(em); }
		public void DataSave(INaturalPerson np)		{ m_NaturalNameControls.DataSave(np); }

		/// <summary>
		/// Each box is anchored left and right so its 33-pixel design width stretches with the
		/// control. Input is capped at 100 characters.
		/// </summary>
		private TextBox CreateBox(string name, int y, int tabIndex)
		{
			TextBox txt = new TextBox();
			txt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txt.Location = new Point(0, y);
			txt.MaxLength = 100;
			txt.Name = name;
			txt.Size = new Size(33, 20);
			txt.TabIndex = tabIndex;
			return txt;
		}

		private void InitializeComponent()
		{
			this.txtLastName = CreateBox("txtLastName", 0, 27);
			this.txtFirstName = CreateBox("txtFirstName", 24, 28);
			this.txtMiddleName = CreateBox("txtMiddleName", 48, 29);
			this.SuspendLayout();
			this.AutoScroll = true;
			this.AutoScrollMinSize = new Size(36, 68);
			this.Controls.Add(this.txtMiddleName);
			this.Controls.Add(this.txtFirstName);
			this.Controls.Add(this.txtLastName);
			this.Name = "NaturalNamePickerSimple";
			this.Size = new Size(36, 72);
			this.ResumeLayout(false);
		}
	}
}
