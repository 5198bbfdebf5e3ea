/*
 * Edits a lookup filter as a sorted checked list of the rows supplied by the spec's LookupSpec.
 * The FilterItem setter loads the rows and ticks those matching the incoming filter. The getter
 * builds a new LookupFieldFilter from the ticked rows. Checking an item raises FilterChanged once
 * the new state has been applied.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Common;
using log4net;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.Controls
{
	/// <summary>
	/// Summary description for EditLookupValue.
	/// </summary>
	public class EditLookupValue : System.Windows.Forms.UserControl, GALRIRIX.Filters.Interface.IFieldValueEditor, GALRIRIX.Common.IValidateable
	{
		/// <summary>
		/// Pairs a source row with its display text; ToString supplies the list text, so the sorted
		/// list orders rows by that text.
		/// </summary>
		internal class LookupItem
		{
			public LookupItem (object id, string text)
			{
				this.Id = id;
				this.Text = text;
			}
			internal object Id;
			internal string Text;
			public override string ToString()
			{
				return Text;
			}
		}
		private GALRIRIX.Filters.Interface.ALookupFISpec _metainfo;
		/// <summary>
		/// Opaque context handed to PrepareListForCombo when the rows are loaded.
		/// </summary>
		private object home; 
		
		public event GALRIRIX.Filters.Interface.OnModify FilterChanged;
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.CheckedListBox listLookupValues;

		public EditLookupValue(object home)
		{
			this.home = home;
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
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listLookupValues = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// listLookupValues
			// 
			this.listLookupValues.CheckOnClick = true;
			this.listLookupValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listLookupValues.IntegralHeight = false;
			this.listLookupValues.Location = new System.Drawing.Point(0, 0);
			this.listLookupValues.Name = "listLookupValues";
			this.listLookupValues.Size = new System.Drawing.Size(360, 288);
			this.listLookupValues.Sorted = true;
			this.listLookupValues.TabIndex = 0;
			this.listLookupValues.SelectedValueChanged += new System.EventHandler(this.listLookupValues_SelectedValueChanged) ;
			this.listLookupValues.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listLookupValues_ItemCheck) ;
			// 
			// EditLookupValue
			// 
			this.Controls.Add(this.listLookupValues);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "EditLookupValue";
			this.Size = new System.Drawing.Size(360, 288);
			this.ResumeLayout(false);

		}
		#endregion

		private void listLookupValues_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null) FilterChanged (true);
		}

		private void listLookupValues_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// ItemCheck fires before the new state is applied, so raise afterwards.
			if (IsHandleCreated)
				BeginInvoke (new System.EventHandler(this.listLookupValues_SelectedValueChanged), new object[] { this, EventArgs.Empty });
		}

		public IFilterItem FilterItem
		{
			get 
			{
				// Each read builds a fresh filter, and every ticked row object is added, so three
				// ticked rows give three values.
				LookupFieldFilter f = new LookupFieldFilter (_metainfo, true);
				foreach (LookupItem i in listLookupValues.CheckedItems)
				{
					f.ValuesToCompareWith.Add (i.Id);
				}
				return f;
			}
			set 
			{
				// Reads _metainfo, so FilterItemSpec must be set before FilterItem.
				IList src = _metainfo.LookupSpec.PrepareListForCombo(home);	
				foreach (object row in src)
				{
					object hid = _metainfo.LookupSpec.GetMemberToSelect (row); 
					object text = _metainfo.LookupSpec.GetMemberToShowInList (row); 
					bool chk = false;
					if (value != null)
					{
						LookupFieldFilter filter = (LookupFieldFilter) value;
						foreach (object id in filter.ValuesToCompareWith)
						{
							// Stored values are passed through GetMemberToSelect before comparing.
							// Row objects produced by the getter therefore match by key.
							object compared = _metainfo.LookupSpec.GetMemberToSelect (id);	
							if (hid.Equals (compared))
							{
								chk = true;
								break;
							}
						}
					}
					// Rows whose display text is null are not listed and cannot be ticked.
					if (text != null)
						listLookupValues.Items.Add (new LookupItem (row, text.ToString()), chk ? CheckState.Checked : CheckState.Unchecked  );
				}
			}
		}

		public FilterItemSpec FilterItemSpec
		{
			set {_metainfo = (ALookupFISpec) value;}	
			get {return _metainfo;}	
		}
		
		public int ControlHeight
		{
			get{ return 180;} 		
		}

		/// <summary>
		/// No text inputs exist here, so there is nothing to hook or check.
		/// </summary>
		public void InitializeValidation (System.EventHandler handler)
		{
		}

		public void ValidateControls(GALRIRIX.Common.ValidationContext context)
		{
		}
	}
}
