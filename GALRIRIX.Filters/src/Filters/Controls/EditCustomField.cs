/*
 * Edits a search criterion on a custom field: one combo picks the field from a lookup list, a
 * second combo picks the string comparison, and a text box holds the value. The home object given
 * to the constructor is passed to the lookup spec to build the field list. FilterItemSpec must be
 * set before FilterItem is assigned, because the setter reads the lookup spec. The getter writes
 * the current UI state back into the same ICustomFieldFilter object it was given, and any change
 * in the three controls raises FilterChanged(true).
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Filters.Common.Zip;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Controls
{
	/// <summary>
	/// Поиск по специальному полю. Вместо выпадающего списка системных значений используется выпадающий список из таблицы смапленных объектов.
	/// </summary>
	public class EditCustomField:System.Windows.Forms.UserControl, IFieldValueEditor
	{
		/// <summary>
		/// Спецификация.
		/// </summary>
		CustomFieldSpec _metainfo;

		#region IFieldValueEditor Members
		/// <summary>
		/// Событие "критерий поиска был изменен".
		/// </summary>
		public event OnModify FilterChanged;

		/// <summary>
		/// Домашний объект. Смапленный.
		/// </summary>
		object home;

		/// <summary>
		/// Создает элемент управления для поиска по специальному полю.
		/// </summary>
		/// <param name="home"></param>
		public EditCustomField(object home)
		{
			this.home = home;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Names are added in the order Enum.GetValues returns them, which is ascending value
			// order. The getter and setter convert SelectedIndex to and from the enum by a cast,
			// so the two agree only while the enum values run 0, 1, 2 and so on.
			foreach(GALRIRIX.Filters.Common.CompareStringVariants st in Enum.GetValues(typeof(GALRIRIX.Filters.Common.CompareStringVariants)))
			{
				comboBoxCompareVariants.Items.Add(CompareVariant.GetName(st));
			}
			comboBoxCompareVariants.TabStop = false;
			comboBoxCompareVariants.SelectedIndex = 0;
			comboBoxName.TabStop = false;
		}

		private ICustomFieldFilter item;
		/// <summary>
		/// Сам критерий поиска.
		/// </summary>
		public IFilterItem FilterItem
		{

			get
			{
				// With no item assigned, the getter returns null and reads nothing from the
				// controls.
				if(item != null)
				{
					item.CompareStringVariant = (GALRIRIX.Filters.Common.CompareStringVariants)comboBoxCompareVariants.SelectedIndex;
					item.ValueToCompareWith = txtValue.Text;

					LookupItem li = (LookupItem)comboBoxName.SelectedItem;
					// The "(любое)" entry has a null Id, so choosing it clears both CustomFieldId
					// and Title.
					if(li == null || li.Id == null)
					{
						item.CustomFieldId = null;
						item.Title = null;
					}
					else
					{
						object member = _metainfo.LookupSpec.GetMemberToSelect(li.Id);
						// Guid members are wrapped in CloneableGuid and every other member in
						// CloneableObject, so a set id is always one of these two wrappers.
						if (typeof(Guid).IsAssignableFrom(member.GetType())) //Тип известен, оборачиваем подходящим образом
						{
							item.CustomFieldId = new CloneableGuid((Guid)member);
						}
						else
						{
							item.CustomFieldId = new CloneableObject(member); 
						}
						item.Title = li.Text;
					}
				}
				return (IFilterItem)item;
			}
			set
			{
				item = (ICustomFieldFilter)value;
				if(item!= null)
				{
					comboBoxCompareVariants.SelectedIndex = (int)item.CompareStringVariant;
					txtValue.Text = item.ValueToCompareWith;


					IList si = _metainfo.LookupSpec.PrepareListForCombo(home);

					// The "(любое)" entry is added first and selected, and it stays selected
					// unless a later entry matches.
					LookupItem liAny = new LookupItem(null, "(любое)");
					comboBoxName.Items.Add(liAny);
					comboBoxName.SelectedItem = liAny;
					object memberToShow;
					foreach(object minfo in si)
					{
						memberToShow = _metainfo.LookupSpec.GetMemberToShowInList(minfo);
						LookupItem added = new LookupItem(minfo, memberToShow.ToString());
						comboBoxName.Items.Add(added);
						// Entries are matched by display text against the stored Title, and only
						// the first match is taken: with titles A, B, B and Title B, the first B
						// is selected. A null CustomFieldId leaves "(любое)" selected.
						if(item.CustomFieldId != null && comboBoxName.SelectedItem == liAny && added.Text == item.Title)
						{
							comboBoxName.SelectedItem = added;
						}
					}
				}
			}
		}

		/// <summary>
		/// Holds one combo entry. Id keeps the raw list element from PrepareListForCombo, which the
		/// getter passes to GetMemberToSelect, and ToString returns Text so the combo shows it.
		/// </summary>
		internal class LookupItem
		{
			internal object Id;
			internal string Text;
			public LookupItem(object id, string text)
			{
				Id = id;
				Text = text;
			}

			public override string ToString()
			{
				return Text;
			}
		}

		/// <summary>
		/// Критерий поиска.
		/// </summary>
		public FilterItemSpec FilterItemSpec
		{
			get { return _metainfo; }
			set
			{
				_metainfo = (CustomFieldSpec)value;
			}
		}

		/// <summary>
		/// Рекомендуемая высота.
		/// </summary>
		public int ControlHeight
		{
			get
			{
				return 100;
			}
		}
		#endregion

		#region IValidateable Members

		/// <summary>
		/// Не актуально.
		/// </summary>
		public void InitializeValidation(EventHandler handler)
		{
		}

		/// <summary>
		/// Не актуально.
		/// </summary>
		public void ValidateControls(ValidationContext context)
		{
		}

		#endregion

		#region Создание элемента управления
		internal System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.ComboBox comboBoxCompareVariants;
		private System.Windows.Forms.ComboBox comboBoxName;
		private System.ComponentModel.Container components = null;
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
		private void InitializeComponent()
		{
			this.txtValue = new System.Windows.Forms.TextBox();
			this.comboBoxCompareVariants = new System.Windows.Forms.ComboBox();
			this.comboBoxName = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// txtValue
			// 
			this.txtValue.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtValue.Location = new System.Drawing.Point(214, 40);
			this.txtValue.MaxLength = 255;
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(244, 21);
			this.txtValue.TabIndex = 2;
			this.txtValue.Text = "";
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// 
			// comboBoxCompareVariants
			// 
			this.comboBoxCompareVariants.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.comboBoxCompareVariants.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCompareVariants.Location = new System.Drawing.Point(10, 40);
			this.comboBoxCompareVariants.Name = "comboBoxCompareVariants";
			this.comboBoxCompareVariants.Size = new System.Drawing.Size(202, 21);
			this.comboBoxCompareVariants.TabIndex = 1;
			this.comboBoxCompareVariants.SelectedIndexChanged += new System.EventHandler(this.listCompareVariants_SelectedValueChanged);
			// 
			// comboBoxName
			// 
			this.comboBoxName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.comboBoxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxName.Location = new System.Drawing.Point(10, 10);
			this.comboBoxName.Name = "comboBoxName";
			this.comboBoxName.Size = new System.Drawing.Size(448, 21);
			this.comboBoxName.TabIndex = 0;
			this.comboBoxName.SelectedIndexChanged += new System.EventHandler(this.comboBoxName_SelectedValueChanged);
			// 
			// EditCustomField
			// 
			this.Controls.Add(this.comboBoxName);
			this.Controls.Add(this.comboBoxCompareVariants);
			this.Controls.Add(this.txtValue);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "EditCustomField";
			this.Size = new System.Drawing.Size(470, 72);
			this.ResumeLayout(false);

		}
		#endregion 
		
		private void comboBoxName_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null)
			{
				FilterChanged(true);
			}
		}

		private void listCompareVariants_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null)
			{
				FilterChanged(true);
			}
		}

		private void txtValue_TextChanged(object sender, System.EventArgs e)
		{
			if (FilterChanged != null)
			{
				FilterChanged(true);
			}
		}
	}
}
