/*
 * Edits a date filter: a compare-variant combo, one or two date text boxes, and a checkbox per
 * date. The FilterItem setter copies an IDateTimeFilter into the controls and keeps a reference to
 * it. The getter writes the controls back into that same object. Combo, text and checkbox changes
 * raise FilterChanged so the host can react. ValidateControls checks both boxes and reorders their
 * tab indexes to match the failing input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Common;
using log4net;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
namespace GALRIRIX.Filters.Controls
{
	/// <summary>
	/// Summary description for EditDateValue.
	/// </summary>
	public class EditDateValue : System.Windows.Forms.UserControl, GALRIRIX.Filters.Interface.IFieldValueEditor, GALRIRIX.Common.IValidateable
	{
		/// <summary>
		/// Spec supplied by the host; it is only stored and returned through FilterItemSpec and is
		/// not read elsewhere here.
		/// </summary>
		private GALRIRIX.Filters.Interface.FilterItemSpec _metainfo;
		public event GALRIRIX.Filters.Interface.OnModify FilterChanged;
		private System.ComponentModel.IContainer components;
		internal GALRIRIX.Common.Controls.DatePicker pkrDate1;
		internal System.Windows.Forms.TextBox txtDate1;
		internal GALRIRIX.Common.Controls.DatePicker pkrDate2;
		internal System.Windows.Forms.TextBox txtDate2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkBoxDate1Current;
		private System.Windows.Forms.CheckBox checkBoxDate2Current;
		private System.Windows.Forms.ComboBox comboBoxCompareVariants;
		/// <summary>
		/// Filter received through the FilterItem setter; it stays null until then, and the getter
		/// updates it in place rather than building a new one.
		/// </summary>
		private IDateTimeFilter item;

		public EditDateValue()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// FilterItem casts SelectedIndex to and from CompareDateVariants, so the entries must
			// stay in the order Enum.GetValues returns them.
			comboBoxCompareVariants.Items.Clear();
			foreach(CompareDateVariants vrts in Enum.GetValues(typeof(CompareDateVariants)))
			{
				comboBoxCompareVariants.Items.Add(GALRIRIX.Common.DataMap.CompareVariant.GetName(vrts));
			}
			comboBoxCompareVariants.TabStop = false;
			// Setting index 0 runs both SelectedIndexChanged handlers, so the second-date controls
			// start hidden.
			comboBoxCompareVariants.SelectedIndex = 0;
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
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxCompareVariants = new System.Windows.Forms.ComboBox();
			this.pkrDate1 = new GALRIRIX.Common.Controls.DatePicker();
			this.txtDate1 = new System.Windows.Forms.TextBox();
			this.pkrDate2 = new GALRIRIX.Common.Controls.DatePicker();
			this.txtDate2 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBoxDate1Current = new System.Windows.Forms.CheckBox();
			this.checkBoxDate2Current = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// comboBoxCompareVariants
			// 
			this.comboBoxCompareVariants.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCompareVariants.Location = new System.Drawing.Point(10, 10);
			this.comboBoxCompareVariants.Name = "comboBoxCompareVariants";
			this.comboBoxCompareVariants.Size = new System.Drawing.Size(226, 21);
			this.comboBoxCompareVariants.TabIndex = 1;
			this.comboBoxCompareVariants.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompareVariants_TabIndexChanged);
			this.comboBoxCompareVariants.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompareVariants_SelectedIndexChanged);
			// 
			// pkrDate1
			// 
			this.pkrDate1.Location = new System.Drawing.Point(344, 12);
			this.pkrDate1.Name = "pkrDate1";
			this.pkrDate1.Size = new System.Drawing.Size(16, 16);
			this.pkrDate1.TabIndex = 9;
			this.pkrDate1.TabStop = false;
			// 
			// txtDate1
			// 
			this.txtDate1.Location = new System.Drawing.Point(256, 10);
			this.txtDate1.MaxLength = 15;
			this.txtDate1.Name = "txtDate1";
			this.txtDate1.Size = new System.Drawing.Size(84, 21);
			this.txtDate1.TabIndex = 1;
			this.txtDate1.Text = "";
			this.txtDate1.TextChanged += new System.EventHandler(this.txtDate1_TextChanged);
			// 
			// pkrDate2
			// 
			this.pkrDate2.Location = new System.Drawing.Point(344, 38);
			this.pkrDate2.Name = "pkrDate2";
			this.pkrDate2.Size = new System.Drawing.Size(16, 16);
			this.pkrDate2.TabIndex = 11;
			this.pkrDate2.TabStop = false;
			// 
			// txtDate2
			// 
			this.txtDate2.Location = new System.Drawing.Point(256, 36);
			this.txtDate2.MaxLength = 15;
			this.txtDate2.Name = "txtDate2";
			this.txtDate2.Size = new System.Drawing.Size(84, 21);
			this.txtDate2.TabIndex = 2;
			this.txtDate2.Text = "";
			this.txtDate2.TextChanged += new System.EventHandler(this.txtDate2_TextChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new System.Drawing.Point(244, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 23);
			this.label1.TabIndex = 12;
			this.label1.Text = "с";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label2.Location = new System.Drawing.Point(236, 38);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(28, 21);
			this.label2.TabIndex = 13;
			this.label2.Text = "по";
			// 
			// checkBoxDate1Current
			// 
			this.checkBoxDate1Current.Location = new System.Drawing.Point(368, 11);
			this.checkBoxDate1Current.Name = "checkBoxDate1Current";
			this.checkBoxDate1Current.Size = new System.Drawing.Size(80, 21);
			this.checkBoxDate1Current.TabIndex = 3;
			this.checkBoxDate1Current.Text = "текущая";
			this.checkBoxDate1Current.CheckedChanged += new System.EventHandler(this.checkBoxDate1Current_CheckedChanged);
			// 
			// checkBoxDate2Current
			// 
			this.checkBoxDate2Current.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.checkBoxDate2Current.Location = new System.Drawing.Point(368, 37);
			this.checkBoxDate2Current.Name = "checkBoxDate2Current";
			this.checkBoxDate2Current.Size = new System.Drawing.Size(80, 20);
			this.checkBoxDate2Current.TabIndex = 4;
			this.checkBoxDate2Current.Text = "текущая";
			this.checkBoxDate2Current.CheckedChanged += new System.EventHandler(this.checkBoxDate2Current_CheckedChanged);
			// 
			// EditDateValue
			// 
			this.Controls.Add(this.checkBoxDate2Current);
			this.Controls.Add(this.checkBoxDate1Current);
			this.Controls.Add(this.pkrDate2);
			this.Controls.Add(this.txtDate2);
			this.Controls.Add(this.pkrDate1);
			this.Controls.Add(this.txtDate1);
			this.Controls.Add(this.comboBoxCompareVariants);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "EditDateValue";
			this.Size = new System.Drawing.Size(480, 68);
			this.ResumeLayout(false);

		}
		#endregion

		private void comboBoxCompareVariants_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the entry at index 3 shows the second date, both labels and the second
			// checkbox; every other choice hides them.
			bool vsbl = comboBoxCompareVariants.SelectedIndex == 3;
			pkrDate2.Visible = txtDate2.Visible = label1.Visible = label2.Visible = checkBoxDate2Current.Visible = vsbl;
		}

		private void comboBoxCompareVariants_TabIndexChanged(object sender, System.EventArgs e)
		{
			// This handler is attached to SelectedIndexChanged, not TabIndexChanged, and it is the
			// one that notifies the host of a combo change.
			if (FilterChanged != null) FilterChanged (true);
		}

		private void txtDate1_TextChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null) FilterChanged (true);
		}

		private void txtDate2_TextChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null) FilterChanged (true);
		}

		public IFilterItem FilterItem
		{
			get 
			{
				// With no filter set, nothing is written and null is returned.
				if (item != null)
				{
					item.CompareDateVariant = (CompareDateVariants)comboBoxCompareVariants.SelectedIndex;
					item.Date1 = GALRIRIX.Common.StringUtil.ParseDate (txtDate1.Text, true);
					item.Date2 = GALRIRIX.Common.StringUtil.ParseDate (txtDate2.Text, true);
					item.Date1IsCurrent = checkBoxDate1Current.Checked;
					item.Date2IsCurrent = checkBoxDate2Current.Checked;
				}
				return (IFilterItem)item; 
			}
			set 
			{
				item = (IDateTimeFilter) value;
				if (item != null)
				{
					comboBoxCompareVariants.SelectedIndex = (int)item.CompareDateVariant;
					// DateTime.MinValue means no date and is shown as an empty box.
					txtDate1.Text = (item.Date1 == DateTime.MinValue ? string.Empty : GALRIRIX.Common.StringUtil.FormatDate(item.Date1) );
					txtDate2.Text = (item.Date2 == DateTime.MinValue ? string.Empty : GALRIRIX.Common.StringUtil.FormatDate(item.Date2) );
					// The setter shows the second date only for the Interval variant and leaves
					// the labels as they are.
					bool vsbl = item.CompareDateVariant == CompareDateVariants.Interval;
					txtDate2.Visible = pkrDate2.Visible = checkBoxDate2Current.Visible = vsbl;
					checkBoxDate1Current.CheckState = item.Date1IsCurrent ? CheckState.Checked : CheckState.Unchecked;
					checkBoxDate2Current.CheckState = item.Date2IsCurrent ? CheckState.Checked : CheckState.Unchecked;
				}
			}		}

		public FilterItemSpec FilterItemSpec
		{
			set {_metainfo = value;}	
			get {return _metainfo;}	
		}
		
		public int ControlHeight
		{
			get{ return 90;} 		
		}

		public void InitializeValidation (System.EventHandler handler)
		{
			txtDate1.TextChanged += handler;
			txtDate2.TextChanged += handler;
		}

		public void ValidateControls(GALRIRIX.Common.ValidationContext context)
		{
			context.ValidateRequired (txtDate1);
			context.ValidateRequired (txtDate2);
			context.ValidateDate (txtDate1);
			// Reads the context state after both required checks and the first date check, so a
			// failure in any of them counts.
			bool orderChanged = !context.Validated;
			if (orderChanged) SetTabControl (true);
			context.ValidateDate (txtDate2);
			// SetTabControl(false) runs only when the first check passed and a later one failed,
			// which moves focus order to the second box.
			if (!context.Validated && !orderChanged) SetTabControl (false); 			
		}

		private void SetTabControl (bool order)
		{
			// For example, order true gives txtDate1 1 and txtDate2 2; order false swaps them to 2
			// and 1.
			txtDate1.TabIndex = order ? 1 : 2;
			txtDate2.TabIndex = order ? 2 : 1;
		}

		private void checkBoxDate1Current_CheckedChanged(object sender, System.EventArgs e)
		{
			// A checked "current" box disables its date text while the stored text is kept.
			txtDate1.Enabled = !checkBoxDate1Current.Checked;
			if (FilterChanged != null) FilterChanged (true);
		}

		private void checkBoxDate2Current_CheckedChanged(object sender, System.EventArgs e)
		{
			txtDate2.Enabled = !checkBoxDate2Current.Checked;
			if (FilterChanged != null) FilterChanged (true);
		}
	}
}
