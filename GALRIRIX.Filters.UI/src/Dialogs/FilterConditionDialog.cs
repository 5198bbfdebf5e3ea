using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using GALRIRIX.Common;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.Dialogs
{
	/// <summary>
	/// Диалоговое окно создания и корректировки пользовательских условий фильтрации.
	/// </summary>
	public class FilterConditionDialog : System.Windows.Forms.Form, IFilterSpecificatorList
	{
		/// <summary>
		/// A view over m_Filter.FieldFilters. It returns null and ignores writes while no filter is
		/// set.
		/// </summary>
		private System.Collections.ArrayList m_FilterValues
		{
			get
			{
				return m_Filter == null ? null : m_Filter.FieldFilters;
			}
			set
			{
				if (m_Filter != null)
				{
					m_Filter.FieldFilters = value;
				}
			}
		}
		private System.Collections.ArrayList m_FilterNodeTags;

		private IWrapper m_ModifyFilterWrapper;

		private CustomFilterItem m_ModifyFilterItem;

		private ValidationContext m_Validator;
		
		private System.Windows.Forms.Label labelConditionSpecificator;
		private System.Windows.Forms.ComboBox cmbConditionSpecificator;
		internal System.Windows.Forms.Button buttonAddCondition;
		internal System.Windows.Forms.Panel pnlFilterValueEditor;
		private System.Windows.Forms.Label labelConditionEditor;
		internal System.Windows.Forms.Button buttonCancelModify;
		private System.Windows.Forms.RadioButton radioButtonFill;
		private System.Windows.Forms.RadioButton radioButtonNotFill;
		private System.ComponentModel.Container components = null;

		#region Properties

		private NamedCustomDBFilter m_Filter;
		/// <summary>
		/// Setting the filter also resets the tag list, which must stay aligned with the combo box
		/// items.
		/// </summary>
		internal NamedCustomDBFilter Filter
		{
			set
			{
				m_Filter = value; 
				
				this.m_FilterNodeTags = new System.Collections.ArrayList();
			}
		}

		private CustomFilterItem m_FilterItem;
		internal CustomFilterItem CurrentFilterItem
		{
			get { return m_FilterItem; }
		}

		#region Ignored NodeTags

		private System.Collections.ArrayList m_IngoredFilterNodeTags = new System.Collections.ArrayList();

		#endregion

		#endregion

		#region Constructors

		public FilterConditionDialog(NamedCustomDBFilter filter, int modifiedindex, object home, bool iscustomsettable)
		{
			InitializeComponent();

			this.m_Home = home;

			this.Filter = filter;

			this.m_Validator = new ValidationContext();
			
			// An index of -1 or less means a new condition. Otherwise the index must be within the
			// filter's FieldFilters.
			if (modifiedindex > -1)
			{
				this.m_ModifyFilterItem = (CustomFilterItem)this.m_FilterValues[modifiedindex];
			}

			// This must follow the assignment of m_ModifyFilterItem, because FillIgnoredFilterTags
			// uses its id to keep the edited parameter selectable.
			this.DialogLoad(filter);

			if (modifiedindex > -1)
			{
				this.ChangeCondition(modifiedindex);
			}
			else
			{
				// For a new condition the editor panel is still empty, so this only clears
				// m_IsChanging.
				this.AddCondition();
			}

			// When the filter is not custom-settable, the option to supply the value at run time
			// is unavailable.
			if (!iscustomsettable)
			{
				this.radioButtonNotFill.Enabled = false;
			}
		}

		#endregion
		
		#region Methods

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

		private void PrepareSpecificatorList()
		{
			this.FillIgnoredFilterTags();

			cmbConditionSpecificator.Items.Clear();

			if (m_Filter != null)
			{
				FilterItemsSpecs filterspecs = m_Filter.FieldSpecificators;

				if (filterspecs != null)
				{
					filterspecs.Fill(this);
				}
				else
				{
					string name = m_Filter.Name;
					string msg = string.Format("Пустой спецификатор фильтра \"{0}\"", name);
					// A filter without field specifications cannot be edited.
					throw new Exception(msg);
				}
			}
		}

		private void FillIgnoredFilterTags()
		{
			m_IngoredFilterNodeTags.Clear();

			if (m_Filter == null)
			{
				return;
			}

			string selecteditemid = this.m_ModifyFilterItem == null ? string.Empty : this.m_ModifyFilterItem.id;

			foreach (CustomFilterItem item in m_Filter.FieldFilters)
			{
				// Every existing condition's id is excluded except the one being modified, so a
				// parameter cannot be picked twice. For a new condition the selected id is empty,
				// so all existing ids are excluded.
				if (selecteditemid == string.Empty || item.id != selecteditemid)
				{
					m_IngoredFilterNodeTags.Add(item.id);
				}
			}
		}

		public void AddSpecNode(string text, NodeTag node_tag)
		{
			// A null tag is matched against the ignore list as the empty string and is shown in
			// brackets.
			if (this.m_IngoredFilterNodeTags.IndexOf(node_tag == null ? string.Empty : node_tag.id) == -1)
			{
				if (node_tag == null)
				{
					this.cmbConditionSpecificator.Items.Add("[" + text + "]");
				}
				else
				{
					this.cmbConditionSpecificator.Items.Add(text);
				}
				
				// A tag is appended for every item added, nulls included, so combo index i always
				// matches m_FilterNodeTags index i.
				this.m_FilterNodeTags.Add(node_tag);
			}
		}

		private NodeTag FindNodeTag(string id)
		{
			NodeTag node = null;

			foreach (NodeTag nt in this.m_FilterNodeTags)
			{
				if (nt != null && nt.id == id)
				{
					node = nt;
					break;
				}
			}

			return node;
		}

		private void RemoveEditor()
		{
			this.pnlFilterValueEditor.Controls.Clear();
		}

		private void LoadEditor(int modifyindex)
		{
			if (this.m_ModifyFilterItem.IsFilled)
			{
				this.radioButtonFill.Checked = true;
				this.radioButtonNotFill.Checked = false;
			}
			else
			{
				this.radioButtonFill.Checked = false;
				this.radioButtonNotFill.Checked = true;
			}

			NodeTag node = this.FindNodeTag(this.m_ModifyFilterItem.id);

			// IndexOf yields -1 when the id is not among the offered tags, which clears the
			// selection.
			this.cmbConditionSpecificator.SelectedIndex = node == null ? -1 : this.m_FilterNodeTags.IndexOf(node);

			this.m_ModifyFilterWrapper = node == null ? null : node.wrapper;

			IFieldValueEditor editor = this.m_ModifyFilterItem.Specification.CreateEditor(this.m_Home);

			if (editor != null)
			{
				editor.FilterItemSpec = this.m_ModifyFilterItem.Specification;
				// For a SubFilterItem, the editor works on its Original rather than on the wrapper
				// item.
				editor.FilterItem = !(this.m_ModifyFilterItem is SubFilterItem) ? 
					this.m_ModifyFilterItem : (this.m_ModifyFilterItem as SubFilterItem).Original;

				System.Windows.Forms.UserControl user = editor as System.Windows.Forms.UserControl;

				user.Dock = DockStyle.Fill;

				editor.FilterChanged += new OnModify(OnChangeFilterCondtion);

				this.RemoveEditor();
				
				this.pnlFilterValueEditor.Controls.Add(user);

				this.buttonCancelModify.Text = "Отменить изменение";
				this.buttonCancelModify.Enabled = true;

				this.labelConditionEditor.Enabled = true;
				
				this.labelConditionSpecificator.Enabled = true;
				this.cmbConditionSpecificator.Enabled = true;

				(editor as IValidateable).InitializeValidation(new EventHandler(this.Something_Changed));

				this.ValidateControls();
			}
		}

		private void AddCondition()
		{
			if (this.pnlFilterValueEditor.Controls.Count > 0)
			{
				IFieldValueEditor editor = this.pnlFilterValueEditor.Controls[0] as IFieldValueEditor;
				
				if (editor != null)
				{
					// Invalid values block saving with a warning and leave m_FilterItem as it was.
					if (!m_Validator.Validated)
					{
						Alert.Warning((IWin32Window)this, "Некоторые поля содержат некорректные значения.");
						this.DialogResult = DialogResult.None;
						return;
					}

					// A clone is stored, then wrapped by the chosen parameter's wrapper when it
					// has one.
					CustomFilterItem custom_filter_item = (CustomFilterItem)((ICloneable)editor.FilterItem).Clone();
					
					if (this.m_ModifyFilterWrapper != null)
					{
						custom_filter_item = (CustomFilterItem)this.m_ModifyFilterWrapper.Wrap(custom_filter_item);
					}

					custom_filter_item.IsFilled = radioButtonFill.Checked;

					m_FilterItem = custom_filter_item;
				}
			}

			this.m_IsChanging = false;
		}

		private void ChangeCondition(int modifiedindex)
		{
			this.m_IsChanging = true;

			LoadEditor(modifiedindex);
		}

		#endregion

		private void InitializeComponent()
		{
			this.labelConditionSpecificator = new System.Windows.Forms.Label();
			this.cmbConditionSpecificator = new System.Windows.Forms.ComboBox();
			this.buttonAddCondition = new System.Windows.Forms.Button();
			this.pnlFilterValueEditor = new System.Windows.Forms.Panel();
			this.labelConditionEditor = new System.Windows.Forms.Label();
			this.buttonCancelModify = new System.Windows.Forms.Button();
			this.radioButtonFill = new System.Windows.Forms.RadioButton();
			this.radioButtonNotFill = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// labelConditionSpecificator
			// 
			this.labelConditionSpecificator.AutoSize = true;
			this.labelConditionSpecificator.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelConditionSpecificator.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.labelConditionSpecificator.Location = new System.Drawing.Point(10, 10);
			this.labelConditionSpecificator.Name = "labelConditionSpecificator";
			this.labelConditionSpecificator.Size = new System.Drawing.Size(66, 17);
			this.labelConditionSpecificator.TabIndex = 8;
			this.labelConditionSpecificator.Text = "Параметр:";
			// 
			// cmbConditionSpecificator
			// 
			this.cmbConditionSpecificator.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cmbConditionSpecificator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbConditionSpecificator.Location = new System.Drawing.Point(90, 10);
			this.cmbConditionSpecificator.MaxDropDownItems = 16;
			this.cmbConditionSpecificator.Name = "cmbConditionSpecificator";
			this.cmbConditionSpecificator.Size = new System.Drawing.Size(390, 21);
			this.cmbConditionSpecificator.TabIndex = 0;
			this.cmbConditionSpecificator.SelectedIndexChanged += new System.EventHandler(this.cmbConditionSpecificator_SelectedIndexChanged);
			// 
			// buttonAddCondition
			// 
			this.buttonAddCondition.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonAddCondition.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonAddCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonAddCondition.Location = new System.Drawing.Point(126, 209);
			this.buttonAddCondition.Name = "buttonAddCondition";
			this.buttonAddCondition.Size = new System.Drawing.Size(170, 24);
			this.buttonAddCondition.TabIndex = 4;
			this.buttonAddCondition.Text = "Добавить условие";
			this.buttonAddCondition.Click += new System.EventHandler(this.buttonAddCondition_Click);
			// 
			// pnlFilterValueEditor
			// 
			this.pnlFilterValueEditor.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.pnlFilterValueEditor.Location = new System.Drawing.Point(40, 120);
			this.pnlFilterValueEditor.Name = "pnlFilterValueEditor";
			this.pnlFilterValueEditor.Size = new System.Drawing.Size(440, 80);
			this.pnlFilterValueEditor.TabIndex = 3;
			// 
			// labelConditionEditor
			// 
			this.labelConditionEditor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelConditionEditor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.labelConditionEditor.Location = new System.Drawing.Point(10, 50);
			this.labelConditionEditor.Name = "labelConditionEditor";
			this.labelConditionEditor.Size = new System.Drawing.Size(150, 20);
			this.labelConditionEditor.TabIndex = 10;
			this.labelConditionEditor.Text = "Условие и значение:";
			// 
			// buttonCancelModify
			// 
			this.buttonCancelModify.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonCancelModify.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancelModify.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancelModify.Location = new System.Drawing.Point(310, 209);
			this.buttonCancelModify.Name = "buttonCancelModify";
			this.buttonCancelModify.Size = new System.Drawing.Size(170, 24);
			this.buttonCancelModify.TabIndex = 5;
			this.buttonCancelModify.Text = "Отменить изменения";
			this.buttonCancelModify.Click += new System.EventHandler(this.buttonCancelModify_Click);
			// 
			// radioButtonFill
			// 
			this.radioButtonFill.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonFill.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.radioButtonFill.Location = new System.Drawing.Point(20, 96);
			this.radioButtonFill.Name = "radioButtonFill";
			this.radioButtonFill.Size = new System.Drawing.Size(186, 24);
			this.radioButtonFill.TabIndex = 2;
			this.radioButtonFill.TabStop = true;
			this.radioButtonFill.Text = "Указать точное значение";
			this.radioButtonFill.CheckedChanged += new System.EventHandler(this.radioButtonFill_CheckedChanged);
			// 
			// radioButtonNotFill
			// 
			this.radioButtonNotFill.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonNotFill.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.radioButtonNotFill.Location = new System.Drawing.Point(20, 72);
			this.radioButtonNotFill.Name = "radioButtonNotFill";
			this.radioButtonNotFill.Size = new System.Drawing.Size(210, 24);
			this.radioButtonNotFill.TabIndex = 1;
			this.radioButtonNotFill.TabStop = true;
			this.radioButtonNotFill.Text = "Указать при вызове фильтра";
			this.radioButtonNotFill.CheckedChanged += new System.EventHandler(this.radioButtonNotFill_CheckedChanged);
			// 
			// FilterConditionDialog
			// 
			this.AcceptButton = this.buttonAddCondition;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.buttonCancelModify;
			this.ClientSize = new System.Drawing.Size(492, 243);
			this.Controls.Add(this.labelConditionSpecificator);
			this.Controls.Add(this.cmbConditionSpecificator);
			this.Controls.Add(this.buttonAddCondition);
			this.Controls.Add(this.pnlFilterValueEditor);
			this.Controls.Add(this.labelConditionEditor);
			this.Controls.Add(this.buttonCancelModify);
			this.Controls.Add(this.radioButtonFill);
			this.Controls.Add(this.radioButtonNotFill);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FilterConditionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FilterConditionDialog";
			this.ResumeLayout(false);

		}

		#region Methods - Events

		public void DialogLoad(NamedCustomDBFilter filter)
		{
			this.cmbConditionSpecificator.SelectedIndex = -1;
			this.cmbConditionSpecificator.Enabled = true;

			this.buttonCancelModify.Enabled = false;
			this.buttonAddCondition.Enabled = false;

			this.Text = "Редактируемое условие";

			this.CheckRadioButtons(true);

			this.PrepareSpecificatorList();

			this.m_ModifyFilterWrapper = null;

			this.m_Validator.Initialize();
		}

		private void OnChangeFilterCondtion(bool arg)
		{
			this.buttonAddCondition.Enabled = true;
			this.buttonCancelModify.Enabled = true;
		}

		private void ValidateControls()
		{
			this.m_Validator.StartValidation();

			if (this.pnlFilterValueEditor.Controls.Count > 0)
			{
				IFieldValueEditor editor = this.pnlFilterValueEditor.Controls[0] as IFieldValueEditor;

				if (editor != null)
				{
					(editor as IValidateable).ValidateControls(this.m_Validator);
				}
			}
		}

		private void Something_Changed(object sender, EventArgs e)
		{
			this.ValidateControls();
		}

		private void radioButtonFill_CheckedChanged(object sender, System.EventArgs e)
		{
			this.pnlFilterValueEditor.Enabled = true;
		}

		private void radioButtonNotFill_CheckedChanged(object sender, System.EventArgs e)
		{
			this.pnlFilterValueEditor.Enabled = false;
		}

		private void CheckRadioButtons(bool check)
		{
			this.radioButtonFill.Checked = check;
			this.pnlFilterValueEditor.Enabled = check;
			this.radioButtonNotFill.Checked = !check;
		}

		#endregion

		#region  EventHandlers

		private void cmbConditionSpecificator_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The caption reflects the state before this selection: m_IsChanging is true when
			// modifying, or after any earlier selection.
			this.buttonAddCondition.Text = this.m_IsChanging ? "Сохранить изменения" : "Добавить условие";
			
			if (this.cmbConditionSpecificator.SelectedItem == null)
			{
				return;
			}

			this.buttonAddCondition.Enabled = true;
			
			this.buttonCancelModify.Enabled = true;
			
			RemoveEditor();
			
			// SelectedIndex indexes m_FilterNodeTags directly, relying on the alignment kept by
			// AddSpecNode.
			NodeTag node_tag = (NodeTag)this.m_FilterNodeTags[this.cmbConditionSpecificator.SelectedIndex];

			this.m_ModifyFilterWrapper = null;

			IFieldValueEditor editor = null;

			// Bracketed entries have a null tag, so no editor is created and the panel stays
			// empty.
			if (node_tag != null)
			{
				this.m_ModifyFilterWrapper = node_tag.wrapper;

				editor = node_tag.ItemSpec.CreateEditor(this.m_Home);

				if (editor != null)
				{
					editor.FilterItemSpec = node_tag.ItemSpec;
					editor.FilterItem = node_tag.ItemSpec.CreateField();

					System.Windows.Forms.UserControl user = editor as System.Windows.Forms.UserControl;

					user.Dock = DockStyle.Fill;

					pnlFilterValueEditor.Controls.Add(user);
					
					editor.FilterChanged += new OnModify(OnChangeFilterCondtion);

					(editor as IValidateable).InitializeValidation(new EventHandler(this.Something_Changed));

					this.ValidateControls();
				}
			}

			this.m_IsChanging = true;
		}

		private bool m_IsChanging;

		private object m_Home;

		private void buttonAddCondition_Click(object sender, System.EventArgs e)
		{
			this.AddCondition();

			// The button's DialogResult is OK; when no condition was produced and the dialog is
			// closing, the result becomes No instead.
			if (m_FilterItem == null && this.DialogResult != DialogResult.None)
			{
				this.DialogResult = DialogResult.No;
			}
		}

		private void buttonCancelModify_Click(object sender, System.EventArgs e)
		{
		}

		#endregion

	}
}
