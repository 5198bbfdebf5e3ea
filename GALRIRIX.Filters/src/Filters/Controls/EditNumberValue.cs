/*
 * Edits a numeric filter with a compare-variant combo and one or two value boxes. The NFISpec
 * sub-format (Integer, Decimal or Currency) decides how text is parsed, formatted and validated.
 * The FilterItem getter builds a new NumberFieldFilter from the controls each time. The setter
 * fills the controls from the given filter, or from a default one when given null. Every edit
 * raises FilterChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Common;
using log4net;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Common;

namespace GALRIRIX.Filters.Controls
{
	/// <summary>
	/// Summary description for EditNumberValue.
	/// </summary>
	public class EditNumberValue : System.Windows.Forms.UserControl, GALRIRIX.Filters.Interface.IFieldValueEditor, GALRIRIX.Common.IValidateable
	{
		private GALRIRIX.Filters.Interface.FilterItemSpec _metainfo;
		public event GALRIRIX.Filters.Interface.OnModify FilterChanged;
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.TextBox txtValue;
		internal System.Windows.Forms.TextBox txtValue2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxCompareVariants;


		public EditNumberValue()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// FilterItem casts SelectedIndex to CompareNumberVariants, so entries must follow
			// Enum.GetValues order.
			foreach(CompareNumberVariants vrts in Enum.GetValues(typeof(CompareNumberVariants)))
			{
				comboBoxCompareVariants.Items.Add(GALRIRIX.Common.DataMap.CompareVariant.GetName(vrts));
			}
			comboBoxCompareVariants.TabStop = false;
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
			this.txtValue = new System.Windows.Forms.TextBox();
			this.txtValue2 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// comboBoxCompareVariants
			// 
			this.comboBoxCompareVariants.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCompareVariants.Location = new System.Drawing.Point(10, 10);
			this.comboBoxCompareVariants.Name = "comboBoxCompareVariants";
			this.comboBoxCompareVariants.Size = new System.Drawing.Size(190, 21);
			this.comboBoxCompareVariants.TabIndex = 1;
			this.comboBoxCompareVariants.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompareVariants_SelectedIndexChanged);
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(220, 10);
			this.txtValue.MaxLength = 30;
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(90, 21);
			this.txtValue.TabIndex = 2;
			this.txtValue.Text = "";
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// 
			// txtValue2
			// 
			this.txtValue2.Location = new System.Drawing.Point(340, 10);
			this.txtValue2.MaxLength = 30;
			this.txtValue2.Name = "txtValue2";
			this.txtValue2.Size = new System.Drawing.Size(90, 21);
			this.txtValue2.TabIndex = 3;
			this.txtValue2.Text = "";
			this.txtValue2.TextChanged += new System.EventHandler(this.txtValue2_TextChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new System.Drawing.Point(204, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(20, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "с";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label2.Location = new System.Drawing.Point(320, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(20, 21);
			this.label2.TabIndex = 10;
			this.label2.Text = "по";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// EditNumberValue
			// 
			this.Controls.Add(this.txtValue2);
			this.Controls.Add(this.txtValue);
			this.Controls.Add(this.comboBoxCompareVariants);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "EditNumberValue";
			this.Size = new System.Drawing.Size(470, 40);
			this.ResumeLayout(false);

		}
		#endregion

		private void comboBoxCompareVariants_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the entry at index 5 shows the second value box and both labels.
			bool vsbl = comboBoxCompareVariants.SelectedIndex == 5;
			txtValue2.Visible = label1.Visible = label2.Visible = vsbl;
			if (FilterChanged != null) FilterChanged (true);
		}

		private void txtValue_TextChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null) FilterChanged (true);
		}

		private void txtValue2_TextChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null) FilterChanged (true);
		}

		/// <summary>
		/// Casts the stored spec, so FilterItemSpec must hold an NFISpec before FilterItem or
		/// ValidateControls is used.
		/// </summary>
		private NFISpec.NFISubFormat GetSubFormat()
		{
			return ((NFISpec)_metainfo).SubFormat;
		}

		public IFilterItem FilterItem
		{
			get 
			{
				// Both values are always parsed, even when the second box is hidden.
				NumberFieldFilter item = new NumberFieldFilter ((NFISpec)_metainfo, true);
				item.CompareNumberVariant = (CompareNumberVariants)comboBoxCompareVariants.SelectedIndex;
				switch (GetSubFormat())
				{
					case NFISpec.NFISubFormat.Integer:
						// The text is parsed as an integer and then widened to decimal, so "42"
						// becomes 42m.
						item.ValueToCompareWith = (decimal) GALRIRIX.Common.StringUtil.ParseInt (txtValue.Text);
						item.Value2ToCompareWith = (decimal) GALRIRIX.Common.StringUtil.ParseInt (txtValue2.Text.Trim() );
						break;
					case NFISpec.NFISubFormat.Decimal:
						// decimal.Parse uses the current culture and throws FormatException on
						// empty or unreadable text.
						item.ValueToCompareWith = decimal.Parse (txtValue.Text);
						item.Value2ToCompareWith = decimal.Parse (txtValue2.Text.Trim());
						break;
					case NFISpec.NFISubFormat.Currency:
						item.ValueToCompareWith = GALRIRIX.Common.StringUtil.ParseCurrency(txtValue.Text);
						item.Value2ToCompareWith = GALRIRIX.Common.StringUtil.ParseCurrency (txtValue2.Text.Trim() );
						break;
				}
				return item;		
			}
			set 
			{
				// Null input yields a default filter built from the spec, so the controls are
				// still reset.
				NumberFieldFilter item = value != null ? (NumberFieldFilter) value : new NumberFieldFilter ((NFISpec)_metainfo, true);
				comboBoxCompareVariants.SelectedIndex = (int)item.CompareNumberVariant;
				switch (GetSubFormat())
				{
					case NFISpec.NFISubFormat.Integer:
						// Integer and Decimal both show the decimal's own ToString, so 5m shows as
						// "5".
						txtValue.Text = item.ValueToCompareWith.ToString();
						txtValue2.Text = item.Value2ToCompareWith.ToString();
						break;
					case NFISpec.NFISubFormat.Decimal:
						txtValue.Text = item.ValueToCompareWith.ToString();
						txtValue2.Text = item.Value2ToCompareWith.ToString();
						break;
					case NFISpec.NFISubFormat.Currency:
						// Currency values go through FormatCurrency, matching the ParseCurrency
						// call in the getter.
						txtValue.Text = GALRIRIX.Common.StringUtil.FormatCurrency (item.ValueToCompareWith);
						txtValue2.Text = GALRIRIX.Common.StringUtil.FormatCurrency (item.Value2ToCompareWith);
						break;
				}
				value = item;
			}
		}

		public FilterItemSpec FilterItemSpec
		{
			set {_metainfo = value;}	
			get {return _metainfo;}	
		}

		public int ControlHeight
		{
			get{ return 70;} 		
		}

		// Валидация

		public void InitializeValidation(System.EventHandler handler)
		{
			txtValue.TextChanged += handler;
			txtValue2.TextChanged += handler;
		}

		public void ValidateControls(GALRIRIX.Common.ValidationContext context)
		{
			// Both boxes are marked required, whatever variant is selected.
			context.ValidateRequired (txtValue);
			context.ValidateRequired (txtValue2);
			switch (GetSubFormat ())
			{
				case NFISpec.NFISubFormat.Integer:

					context.ValidateInteger (txtValue );
					// Any failure so far, including a required check, sets tab order with txtValue
					// first.
					bool orderChanged = !context.Validated;
					if (orderChanged) SetTabControl (true);
					context.ValidateInteger (txtValue2);
					// Only a failure limited to the second box puts txtValue2 first.
					if (!context.Validated && !orderChanged) SetTabControl (false);
					break; 
				case NFISpec.NFISubFormat.Decimal:
					context.ValidateDecimal (txtValue);
					orderChanged = !context.Validated;
					if (orderChanged) SetTabControl (true);
					context.ValidateDecimal (txtValue2);
					if (!context.Validated && !orderChanged) SetTabControl (false);
					break;
				case NFISpec.NFISubFormat.Currency:
					context.ValidateCurrency (txtValue);
					orderChanged = !context.Validated;
					if (orderChanged) SetTabControl (true);
					context.ValidateCurrency (txtValue2);
					if (!context.Validated && !orderChanged) SetTabControl (false);
					break;
			}
		}

		private void SetTabControl (bool order)
		{
			// order true gives txtValue 1 and txtValue2 2; false swaps them.
			txtValue.TabIndex = order ? 1 : 2;
			txtValue2.TabIndex = order ? 2 : 1;
		}
	}
}
