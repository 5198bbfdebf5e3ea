/*
 * Edits one filter condition: either a new one, or the existing one at a given index of the
 * filter's condition list. The result is returned through CurrentFilterItem. On construction the
 * dialog collects the ids of the filter's other conditions and lets the filter's specificator set
 * fill the combo box through AddSpecNode, skipping those ids. Choosing a specifier, or loading an
 * existing condition, places that specifier's value editor in the panel and wires it to
 * validation. Pressing the add button clones the edited item, rewraps it when the specifier has a
 * wrapper, and stamps the fill choice on it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using GALRIRIX.Filters.Interface;
using GALRIRIX.Common;

namespace NORROTO
{
	/// <summary>
	/// Окно редактирования условия фильтра
	/// </summary>
	public class FilterConditionDialog : Form,IFilterSpecificatorList
	{
		#region Форма
		private System.Windows.Forms.Label labelConditionSpecificator;
		private System.Windows.Forms.ComboBox cmbConditionSpecificator;
		internal System.Windows.Forms.Button buttonAddCondition;
		internal System.Windows.Forms.Panel pnlFilterValueEditor;

		private System.Windows.Forms.Label labelConditionEditor;
		internal System.Windows.Forms.Button buttonCancelModify;
		private System.Windows.Forms.RadioButton radioButtonFill;
		private System.Windows.Forms.RadioButton radioButtonNotFill;

		private System.ComponentModel.IContainer components = null;
		#endregion

		/// <summary>
		/// Перечень условий фильтра
		/// </summary>
		private ArrayList FilterValues
		{
			get
			{
				// Returns null only when no filter is set, so the constructor's indexing with a
				// non-negative index relies on a filter being present.
				if (this.filter != null)
					return ((CustomDBFilter)filter).FieldFilters;
				return null;
			}
			set
			{
				if (filter != null)
					((CustomDBFilter)filter).FieldFilters = value;
			}
		}
		/// <summary>
		/// Настраиваемый фильтр
		/// </summary>
		internal NamedCustomDBFilter Filter
		{
			set 
			{
				filter = value;
				// Starting a fresh list keeps filterNodeTags parallel to the combo box items,
				// which AddSpecNode fills in the same order, so index i of one matches item i of
				// the other.
				this.filterNodeTags = new ArrayList();
			}
		}
		/// <summary>
		/// Перечень тэгов для спецификаторов
		/// </summary>
		ArrayList filterNodeTags;
		/// <summary>
		/// Wrapper of the selected specifier; AddCondition applies it to the cloned item, so a
		/// condition edited through its unwrapped Original is wrapped again on save.
		/// </summary>
		IWrapper modifyFilterWrapper;
		/// <summary>
		/// Condition being edited; null when adding, in which case FillIgnoredFilterTags hides the
		/// specifier of every existing condition.
		/// </summary>
		CustomFilterItem modifyFilterItem;
		/// <summary>
		/// Restarted by ValidateControls; AddCondition builds no item unless it reports Validated.
		/// </summary>
		ValidationContext validator;

		NamedCustomDBFilter filter;

		bool isChanging;

		//Хост, на котором создается фильтр (Окно настройки, дэшбордлет, репорт процессор и т.п.) 
		object home;

		/// <summary>
		/// Результат работы диалога
		/// </summary>
		public CustomFilterItem CurrentFilterItem
		{
			get
			{
				// Stays null until AddCondition builds an item from a validated editor; the click
				// handler turns that null into DialogResult.No.
				return filterItem;					
			}
		}
		/// <summary>
		/// Условие фильтра
		/// </summary>
		CustomFilterItem filterItem;
		/// <summary>
		/// Ids of conditions already in the filter, except the one being edited; AddSpecNode skips
		/// any specifier whose id is listed here.
		/// </summary>
		private ArrayList ingoredFilterNodeTags=new ArrayList();
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="filter">фильтр</param>
		/// <param name="modifiedindex">индекс изменяемого условия</param>
		/// <param name="home">Хост, на котором создается фильтр (Окно настройки, дэшбордлет, репорт процессор и т.п.)</param>
		/// <param name="iscustomsettable">Возможность устанавливать фильтр при его вызове</param>
		public FilterConditionDialog(NamedCustomDBFilter filter,int modifiedindex,object home,bool iscustomsettable)
		{
			InitializeComponent();  
			FormHelper.FixFormIcon(this);
			this.home=home;
			this.Filter = filter;
			this.validator = new ValidationContext();
			// The edited item is read before DialogLoad because FillIgnoredFilterTags uses its id
			// to keep that condition's own specifier selectable.
			if(modifiedindex>-1)
				modifyFilterItem= (GALRIRIX.Filters.Interface.CustomFilterItem)this.FilterValues[modifiedindex];
			this.DialogLoad(filter);
			// In add mode the panel is still empty at this point, so AddCondition only clears
			// isChanging.
			if(modifiedindex>-1)
			{
				this.ChangeCondition(modifiedindex);
			}
			else
				this.AddCondition();
			if(!iscustomsettable)
			{
				this.radioButtonNotFill.Enabled=false;
			}
		}
		/// <summary>
		/// Подготовка условий фильтрации для спецификатора фильтров
		/// </summary>
		private void PrepareSpecificatorList()
		{
			// Ignored ids are computed first so the callbacks from Fill into AddSpecNode can be
			// checked against them.
			this.FillIgnoredFilterTags();
			this.cmbConditionSpecificator.Items.Clear();
			if (filter != null)
			{
				FilterItemsSpecs fis = ((CustomDBFilter)(this.filter)).FieldSpecificators;
				// Fill calls back into AddSpecNode through IFilterSpecificatorList; a filter
				// without specificators raises an exception naming the filter.
				if (fis != null)
					fis.Fill(this);
				else
				{
					string name=filter.Name;
					string msg = String.Format("Пустой спецификатор фильтра \"{0}\"",name);
					throw new Exception(msg);
				}
			}
		}
		private void FillIgnoredFilterTags()
		{
			ingoredFilterNodeTags.Clear();
			// Example: for conditions A, B and C while editing B, the ignored list becomes {A, C};
			// when adding, it becomes {A, B, C}.
			string id=modifyFilterItem==null?String.Empty:this.modifyFilterItem.id;
			foreach(CustomFilterItem fi in ((CustomDBFilter)(this.filter)).FieldFilters)
			{
				if(id==String.Empty || fi.id!=id)
					ingoredFilterNodeTags.Add(fi.id);
			}
		}
		/// <summary>
		/// Добавление спецификатора условия, если условие с ним ещё не задано
		/// </summary>
		/// <param name="text">Текст спецификатора</param>
		/// <param name="node_tag">Содержащий его объект</param>
		public void AddSpecNode(string text, NodeTag node_tag)
		{
			// A null tag is checked under String.Empty and shown in square brackets; text and tag
			// are appended together so the indices of both lists stay equal.
			if(ingoredFilterNodeTags.IndexOf(node_tag==null?String.Empty:node_tag.id)==-1)
			{
				if(node_tag==null)
					cmbConditionSpecificator.Items.Add("["+text+"]");
				else
					cmbConditionSpecificator.Items.Add(text);
				filterNodeTags.Add(node_tag);
			}
		}
		/// <summary>
		/// Нахождение тэга условия фильтрации по его идентификатору
		/// </summary>
		/// <param name="id">идентификатор</param>
		/// <returns></returns>
		private NodeTag FindNodeTag(string id)
		{
			NodeTag rv = null;
			// Linear search that skips null tags and returns the first with a matching id, or null
			// when that specifier was not offered.
			foreach (NodeTag nt in filterNodeTags)
			{
				if (nt != null && nt.id == id)
				{
					rv = nt;
					break;
				}
			}
			return rv;
		}
		/// <summary>
		/// удаление редактора условия
		/// </summary>
		private void RemoveEditor()
		{
			this.pnlFilterValueEditor.Controls.Clear();
		}
		/// <summary>
		/// Загрузка редактора условия
		/// </summary>
		private void LoadEditor(int modifyindex)
		{
			if (modifyFilterItem.IsFilled)
			{
				this.radioButtonFill.Checked = true;
				this.radioButtonNotFill.Checked = false;
			}
			else
			{
				this.radioButtonFill.Checked = false;
				this.radioButtonNotFill.Checked = true;
			}
			
			NodeTag nt = FindNodeTag(modifyFilterItem.id);
			
			// Setting SelectedIndex raises the selection handler, which puts a blank editor in the
			// panel; the code below replaces it with an editor on the existing item, so this line
			// must come first.
			this.cmbConditionSpecificator.SelectedIndex = nt == null ? -1 : filterNodeTags.IndexOf(nt);
			// Assigned after the selection because the selection handler also writes
			// modifyFilterWrapper.
			this.modifyFilterWrapper = nt == null ? null : nt.wrapper;
			

			IFieldValueEditor fve = modifyFilterItem.Specification.CreateEditor(home);

			if (fve != null)
			{
				fve.FilterItemSpec = modifyFilterItem.Specification;
				// A SubFilterItem is edited through its Original; AddCondition later wraps the
				// clone with modifyFilterWrapper.
				fve.FilterItem = 
					(modifyFilterItem is SubFilterItem) ? ((SubFilterItem)modifyFilterItem).Original : modifyFilterItem;
				UserControl uc = fve as UserControl;
				uc.Dock = DockStyle.Fill;
				fve.FilterChanged += new OnModify(OnChangeFilterCondtion);
				// Clearing removes the blank editor added by the selection handler, leaving this
				// editor as Controls[0], which AddCondition and ValidateControls read.
				this.RemoveEditor();
				this.pnlFilterValueEditor.Controls.Add(uc);
				this.buttonCancelModify.Enabled = true;
				this.labelConditionEditor.Enabled = true;
				this.labelConditionSpecificator.Enabled = true;
				this.cmbConditionSpecificator.Enabled = true;
				(fve as IValidateable).InitializeValidation(new EventHandler(Something_Changed));
				// A first validation pass sets the validator's state before the user changes
				// anything.
				this.ValidateControls();
			}
		}
		/// <summary>
		/// Добавление условия фильтрации
		/// </summary>
		private void AddCondition()
		{
			IFieldValueEditor fve = null;
			if (this.pnlFilterValueEditor.Controls.Count>0)
			{
				fve = this.pnlFilterValueEditor.Controls[0] as IFieldValueEditor;
				if (fve != null)
				{
					// On failed validation filterItem is left as it was and the dialog stays open.
					if (!validator.Validated)
					{
						Alert.Warning(this,"Некоторые поля содержат некорректные значения.");
						this.DialogResult=DialogResult.None;
						return;
					}
					// The result is a clone of the editor's item; the cast throws if that item
					// does not implement ICloneable.
					CustomFilterItem cfi = (CustomFilterItem)((System.ICloneable)fve.FilterItem).Clone();
					
					if (this.modifyFilterWrapper != null)
					{
						cfi = (CustomFilterItem)this.modifyFilterWrapper.Wrap(cfi);
					}

					// Records whether an exact value was chosen, rather than a value supplied when
					// the filter is called.
					cfi.IsFilled = radioButtonFill.Checked;
					filterItem = cfi;
				}
			}
			this.isChanging = false;
		}

		/// <summary>
		/// Изменение условия фильтрации
		/// </summary>
		/// <param name="modifiedindex">позиция в списке условий</param>
		private void ChangeCondition(int modifiedindex)
		{
			// Set before LoadEditor so the selection it triggers captions the add button for
			// saving changes.
			this.isChanging = true;
			LoadEditor(modifiedindex);
		}
		/// <summary>
		/// Установление состояния активности и корректности начального состояния формы
		/// </summary>
		public void DialogLoad(NamedCustomDBFilter filter)
		{
			// Resets the dialog to add mode with an exact value and both buttons disabled; a
			// selection or the editor's FilterChanged re-enables them.
			this.cmbConditionSpecificator.SelectedIndex = -1;
			this.cmbConditionSpecificator.Enabled = true;
			this.buttonCancelModify.Enabled = false;
			this.buttonAddCondition.Enabled = false;
			CheckRadioButtons(true);
			this.PrepareSpecificatorList();
			this.modifyFilterWrapper = null;
			this.validator.Initialize();
		}

		#region Коррекция отображения
		/// <summary>
		/// Обновление отображения
		/// </summary>
		/// <param name="arg">неважно</param>
		private void OnChangeFilterCondtion(bool arg)
		{
			// Any change reported by the active editor enables both buttons, whatever the
			// argument.
			this.buttonAddCondition.Enabled = true;
			this.buttonCancelModify.Enabled = true;
		}
		
		#endregion
		#region Валидация

		private void ValidateControls()
		{
			// The editor reports its checks into the validator after the restart; with no editor
			// in the panel, nothing more is checked.
			this.validator.StartValidation();
			if (this.pnlFilterValueEditor.Controls.Count > 0)
			{
				IFieldValueEditor fve = this.pnlFilterValueEditor.Controls[0] as IFieldValueEditor;
				if (fve != null)
				{
					(fve as IValidateable).ValidateControls(validator);
				}
			}
		}
		
		private void Something_Changed(object sender, System.EventArgs e)
		{
			// Hooked to each editor through InitializeValidation, so every edit reruns validation.
			ValidateControls();
		}
		#endregion
		/// <summary>
		/// выбрано указание точного значения фильтра 
		/// </summary>
		private void radioButtonFill_CheckedChanged(object sender, System.EventArgs e)
		{
			this.pnlFilterValueEditor.Enabled = true;
		}
		/// <summary>
		/// выбрано указание не точного значения фильтра
		/// </summary>
		private void radioButtonNotFill_CheckedChanged(object sender, System.EventArgs e)
		{
			this.pnlFilterValueEditor.Enabled = false;
		}
		/// <summary>
		/// Обновление состояния радиокнопок
		/// </summary>
		private void CheckRadioButtons(bool check)
		{
			// Each radio handler writes a fixed panel state whenever its button changes in either
			// direction, so the panel is also set directly to match check.
			this.radioButtonFill.Checked = check;
			this.pnlFilterValueEditor.Enabled = check;
			this.radioButtonNotFill.Checked=!check;
		}
		/// <summary>
		/// Выбран спецификатор условия
		/// </summary>
		private void cmbConditionSpecificator_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The caption uses isChanging as it was before this handler sets it, so in add mode
			// the first pick reads "add" and later picks read "save changes".
			this.buttonAddCondition.Text = this.isChanging ? "Сохранить изменения" : "Добавить условие";
			if (cmbConditionSpecificator.SelectedItem != null)
			{
				this.buttonAddCondition.Enabled = true;
				this.buttonCancelModify.Enabled = true;
				RemoveEditor();
				// Relies on filterNodeTags sharing indices with the combo items; a null tag
				// creates no editor but still enables the buttons.
				NodeTag ni = (NodeTag)this.filterNodeTags[this.cmbConditionSpecificator.SelectedIndex];
				this.modifyFilterWrapper = null;
				IFieldValueEditor fve = null;
				if (ni != null)
				{
					this.modifyFilterWrapper = ni.wrapper;
					fve = ni.ItemSpec.CreateEditor(home);
					if (fve != null)
					{
						fve.FilterItemSpec = ni.ItemSpec;
						// Editing starts from a new item created by the specification; when a
						// condition is loaded, LoadEditor replaces this editor.
						fve.FilterItem = ni.ItemSpec.CreateField();
						UserControl uc = fve as UserControl;
						uc.Dock = DockStyle.Fill;
						this.pnlFilterValueEditor.Controls.Add(uc);
						fve.FilterChanged += new OnModify(OnChangeFilterCondtion);
						(fve as IValidateable).InitializeValidation(new EventHandler(Something_Changed));
						this.ValidateControls();
					}
				}
				this.isChanging = true;
			}
		}

		/// <summary>
		/// Добавление условия
		/// </summary>
		private void buttonAddCondition_Click(object sender, System.EventArgs e)
		{
			
			AddCondition();
			// The button's own DialogResult is OK, so the dialog closes with OK unless no item was
			// built or the values are invalid. Callers read CurrentFilterItem.
			if(filterItem==null && this.DialogResult!=DialogResult.None)
				this.DialogResult=DialogResult.No;
		}

		#region Дисповинг
		/// <summary>
		/// Очистка ресурсов
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Child components are disposed only on explicit disposal, not from finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Код, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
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
			this.labelConditionSpecificator.Location = new System.Drawing.Point(11, 12);
			this.labelConditionSpecificator.Name = "labelConditionSpecificator";
			this.labelConditionSpecificator.Size = new System.Drawing.Size(68, 13);
			this.labelConditionSpecificator.TabIndex = 17;
			this.labelConditionSpecificator.Text = "Параметр:";
			// 
			// cmbConditionSpecificator
			// 
			this.cmbConditionSpecificator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbConditionSpecificator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbConditionSpecificator.IntegralHeight = false;
			this.cmbConditionSpecificator.Location = new System.Drawing.Point(91, 12);
			this.cmbConditionSpecificator.MaxDropDownItems = 16;
			this.cmbConditionSpecificator.Name = "cmbConditionSpecificator";
			this.cmbConditionSpecificator.Size = new System.Drawing.Size(390, 21);
			this.cmbConditionSpecificator.TabIndex = 11;
			this.cmbConditionSpecificator.SelectedIndexChanged += new System.EventHandler(this.cmbConditionSpecificator_SelectedIndexChanged);
			// 
			// buttonAddCondition
			// 
			this.buttonAddCondition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonAddCondition.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonAddCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonAddCondition.Location = new System.Drawing.Point(135, 209);
			this.buttonAddCondition.Name = "buttonAddCondition";
			this.buttonAddCondition.Size = new System.Drawing.Size(170, 24);
			this.buttonAddCondition.TabIndex = 15;
			this.buttonAddCondition.Text = "Добавить условие";
			this.buttonAddCondition.Click += new System.EventHandler(this.buttonAddCondition_Click);
			// 
			// pnlFilterValueEditor
			// 
			this.pnlFilterValueEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlFilterValueEditor.Location = new System.Drawing.Point(41, 122);
			this.pnlFilterValueEditor.Name = "pnlFilterValueEditor";
			this.pnlFilterValueEditor.Size = new System.Drawing.Size(440, 80);
			this.pnlFilterValueEditor.TabIndex = 14;
			// 
			// labelConditionEditor
			// 
			this.labelConditionEditor.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelConditionEditor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.labelConditionEditor.Location = new System.Drawing.Point(11, 52);
			this.labelConditionEditor.Name = "labelConditionEditor";
			this.labelConditionEditor.Size = new System.Drawing.Size(150, 20);
			this.labelConditionEditor.TabIndex = 18;
			this.labelConditionEditor.Text = "Условие и значение:";
			// 
			// buttonCancelModify
			// 
			this.buttonCancelModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancelModify.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancelModify.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancelModify.Location = new System.Drawing.Point(311, 209);
			this.buttonCancelModify.Name = "buttonCancelModify";
			this.buttonCancelModify.Size = new System.Drawing.Size(170, 24);
			this.buttonCancelModify.TabIndex = 16;
			this.buttonCancelModify.Text = "Отменить изменения";
			// 
			// radioButtonFill
			// 
			this.radioButtonFill.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonFill.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.radioButtonFill.Location = new System.Drawing.Point(21, 98);
			this.radioButtonFill.Name = "radioButtonFill";
			this.radioButtonFill.Size = new System.Drawing.Size(186, 24);
			this.radioButtonFill.TabIndex = 13;
			this.radioButtonFill.TabStop = true;
			this.radioButtonFill.Text = "Указать точное значение";
			this.radioButtonFill.CheckedChanged += new System.EventHandler(this.radioButtonFill_CheckedChanged);
			// 
			// radioButtonNotFill
			// 
			this.radioButtonNotFill.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonNotFill.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.radioButtonNotFill.Location = new System.Drawing.Point(21, 74);
			this.radioButtonNotFill.Name = "radioButtonNotFill";
			this.radioButtonNotFill.Size = new System.Drawing.Size(210, 24);
			this.radioButtonNotFill.TabIndex = 12;
			this.radioButtonNotFill.TabStop = true;
			this.radioButtonNotFill.Text = "Указать при вызове фильтра";
			this.radioButtonNotFill.CheckedChanged += new System.EventHandler(this.radioButtonNotFill_CheckedChanged);
			// 
			// FilterConditionDialog
			// 
			this.AcceptButton = this.buttonAddCondition;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancelModify;
			this.ClientSize = new System.Drawing.Size(493, 245);
			this.Controls.Add(this.labelConditionSpecificator);
			this.Controls.Add(this.cmbConditionSpecificator);
			this.Controls.Add(this.buttonAddCondition);
			this.Controls.Add(this.pnlFilterValueEditor);
			this.Controls.Add(this.labelConditionEditor);
			this.Controls.Add(this.buttonCancelModify);
			this.Controls.Add(this.radioButtonFill);
			this.Controls.Add(this.radioButtonNotFill);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(491, 283);
			this.Name = "FilterConditionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Условие фильтра";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
