/*
 * Edits a string filter with a compare-variant combo and a single text box. The FilterItem setter
 * keeps the given IStringFilter and shows its values. The getter writes the controls back into
 * that same object. Combo and text changes raise FilterChanged. Validation adds nothing here.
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
	/// Summary description for EditStringValue.
	/// </summary>
	public class EditStringValue : System.Windows.Forms.UserControl, GALRIRIX.Filters.Interface.IFieldValueEditor, GALRIRIX.Common.IValidateable
	{
		private GALRIRIX.Filters.Interface.FilterItemSpec _metainfo;
		public event GALRIRIX.Filters.Interface.OnModify FilterChanged;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox comboBoxCompareVariants;
		internal System.Windows.Forms.TextBox txtValue;
		private IStringFilter item;

		public EditStringValue() : this(true)
		{
		}

		/// <summary>
		/// When false, the EndWith variant is left out of the combo.
		/// </summary>
		private bool _visibleCompareVariantEndWith = true;
		
		public EditStringValue(bool visibleCompareVariantEndWith)
		{
			_visibleCompareVariantEndWith = visibleCompareVariantEndWith;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			foreach(CompareStringVariants vrts in Enum.GetValues(typeof(CompareStringVariants)))
			{
				// Entries are added in Enum.GetValues order, skipping EndWith when that option is
				// off.
				if (_visibleCompareVariantEndWith || vrts != CompareStringVariants.EndWith)
				{
					comboBoxCompareVariants.Items.Add(GALRIRIX.Common.DataMap.CompareVariant.GetName(vrts));
				}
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
			this.txtValue = new System.Windows.Forms.TextBox();
			this.comboBoxCompareVariants = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// txtValue
			// 
			this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtValue.Location = new System.Drawing.Point(168, 10);
			this.txtValue.MaxLength = 255;
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(292, 21);
			this.txtValue.TabIndex = 1;
			this.txtValue.Text = "";
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// 
			// comboBoxCompareVariants
			// 
			this.comboBoxCompareVariants.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCompareVariants.Location = new System.Drawing.Point(10, 10);
			this.comboBoxCompareVariants.Name = "comboBoxCompareVariants";
			this.comboBoxCompareVariants.Size = new System.Drawing.Size(150, 21);
			this.comboBoxCompareVariants.TabIndex = 0;
			this.comboBoxCompareVariants.SelectedIndexChanged += new System.EventHandler(this.lstCompareVariants_SelectedIndexChanged);
			// 
			// EditStringValue
			// 
			this.Controls.Add(this.comboBoxCompareVariants);
			this.Controls.Add(this.txtValue);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "EditStringValue";
			this.Size = new System.Drawing.Size(470, 40);
			this.ResumeLayout(false);

		}
		#endregion

		private void lstCompareVariants_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null) FilterChanged (true);
		}

		private void txtValue_TextChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null) FilterChanged (true);
		}

		public IFilterItem FilterItem
		{
			get 
			{
				// With no filter set, null is returned and the controls are not read.
				if (item != null)
				{
					item.CompareStringVariant = (CompareStringVariants)comboBoxCompareVariants.SelectedIndex;
					item.ValueToCompareWith = txtValue.Text;
				}
				return (IFilterItem)item; 
			}
			set 
			{
				// The cast throws InvalidCastException if value is a non-null object that is not
				// an IStringFilter.
				item = (IStringFilter) value;
				if (item != null)
				{
					comboBoxCompareVariants.SelectedIndex = (int)item.CompareStringVariant;
					txtValue.Text = item.ValueToCompareWith;
				}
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

		/// <summary>
		/// Any text is accepted, so no handler is attached and no check is made.
		/// </summary>
		public void InitializeValidation (System.EventHandler handler)
		{
		}

		public void ValidateControls(GALRIRIX.Common.ValidationContext context)
		{
		}
	}
}
