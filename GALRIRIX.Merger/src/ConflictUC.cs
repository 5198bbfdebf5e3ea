/*
 * The control shows each field of one conflict with its existing, imported and resulting value,
 * and lets the user pick a decision from a drop-down list. FillFields rebuilds the rows from
 * m_Values. It hides fields according to the settings and colours them with a colorer chosen from
 * the decision and the key-field setting. It runs again after new data, a new decision, changed
 * settings or an edited value. The combo items and s_Decisions share indexes; a user's pick
 * updates m_Decision and raises DecisionChanged, but setting Decision from code does not raise it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Таблица полей одного конфликта (старое, новое, окончательное значение) с выбором решения.
	/// Двойной щелчок по полю открывает ValueResolver; видимые поля и правка ключевых полей
	/// задаются параметрами (EditParameters).
	/// </summary>
	public class ConflictUC : System.Windows.Forms.UserControl
	{
		protected ListView lvFields;
		protected ComboBox cbDecision;
		protected Label lDecision;
		protected IObjectValues m_Values;
		protected ViewFieldsSettings m_Settings = new ViewFieldsSettings();
		private ConflictDecision m_Decision = ConflictDecision.Merge;

		/// <summary>
		/// Решения, которые можно выбрать в списке (в порядке пунктов списка)
		/// </summary>
		private static readonly ConflictDecision[] s_Decisions = { ConflictDecision.Merge, ConflictDecision.Add, ConflictDecision.Ignore };

		/// <summary>
		/// Пользователь выбрал другое решение
		/// </summary>
		public event EventHandler DecisionChanged;

		public ConflictUC()
		{
			InitializeComponent();
		}

		public ConflictDecision Decision
		{
			get { return m_Decision; }
			set
			{
				m_Decision = value;
				// Array.IndexOf gives -1 for a decision missing from s_Decisions, and that clears
				// the combo selection.
				cbDecision.SelectedIndex = Array.IndexOf(s_Decisions, value);
				FillFields();
			}
		}

		public IViewFieldsSettings Settings
		{
			get { return m_Settings; }
		}

		public void SetData(IObjectValues ovalues)
		{
			m_Values = ovalues;
			// New data turns the imported column back on; FillFields hides that column by giving
			// it a width of 0.
			m_Settings.ShowNewColumn = true;
			FillFields();
		}

		public void DefaultMerge()
		{
			if (m_Values == null)
				return;
			m_Values.DefaultMerge();
			FillFields();
		}

		/// <summary>
		/// Диалог параметров отображения полей
		/// </summary>
		public void EditParameters()
		{
			using (ViewFieldsSettingsForm form = new ViewFieldsSettingsForm())
			{
				// Settings are copied into the form and back again only on OK, so Cancel leaves
				// m_Settings unchanged.
				ViewFieldsSettings.Load(form, m_Settings);
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					ViewFieldsSettings.Load(m_Settings, form);
					FillFields();
				}
			}
		}

		protected bool IsFieldVisible(FieldValues f)
		{
			// The checks run in order. Null and "" both count as empty. For example, "5"/"5" gives
			// ShowEqual, ""/"5" gives ShowInfill and "5"/"" gives ShowAbsent. Two different
			// non-empty values are always shown.
			bool oldEmpty = String.IsNullOrEmpty(f.Old);
			bool newEmpty = String.IsNullOrEmpty(f.New);
			if (oldEmpty && newEmpty)
				return m_Settings.ShowEmpty;
			if (f.Old == f.New)
				return m_Settings.ShowEqual;
			if (oldEmpty)
				return m_Settings.ShowInfill;
			if (newEmpty)
				return m_Settings.ShowAbsent;
			return true;
		}

		protected IFieldsColorer CreateColorer()
		{
			// The Add decision takes precedence over the key-field setting when choosing colours.
			if (m_Decision == ConflictDecision.Add)
				return new AddPathResultColorer();
			if (!m_Settings.EditKeyFields)
				return new ColorForKeyFieldsWithoutEdit();
			return new MergeTableRowColorer();
		}

		protected void FillFields()
		{
			lvFields.BeginUpdate();
			lvFields.Items.Clear();
			// A zero width hides the column but keeps its subitems, so subitem positions stay
			// fixed.
			colNew.Width = m_Settings.ShowNewColumn ? 120 : 0;
			if (m_Values != null)
			{
				IFieldsColorer colorer = CreateColorer();
				foreach (FieldValues f in m_Values.Fields)
				{
					if (!IsFieldVisible(f))
						continue;
					ListViewItem item = new ListViewItem(f.GroupName == "" ? f.Name : f.GroupName + "\\" + f.Name);
					// Without this, the item's own style would override the per-cell colours set
					// by the colorer.
					item.UseItemStyleForSubItems = false;
					item.BackColor = colorer.NameColor(f);
					item.SubItems.Add(f.Old, colorer.OldColor(f), lvFields.BackColor, lvFields.Font);
					item.SubItems.Add(f.New, colorer.NewColor(f), lvFields.BackColor, lvFields.Font);
					item.SubItems.Add(f.Merged, colorer.MergedColor(f), lvFields.BackColor, lvFields.Font);
					// The tag lets EditSelectedField get the FieldValues back from the selected
					// row.
					item.Tag = f;
					lvFields.Items.Add(item);
				}
			}
			lvFields.EndUpdate();
		}

		/// <summary>
		/// Правка окончательного значения выбранного поля; ключевые поля - только если это
		/// разрешено в параметрах.
		/// </summary>
		public void EditSelectedField()
		{
			if (lvFields.SelectedItems.Count == 0)
				return;
			FieldValues f = (FieldValues)lvFields.SelectedItems[0].Tag;
			// A key field is skipped silently unless EditKeyFields is set.
			if (f.IsKeyField() && !m_Settings.EditKeyFields)
				return;
			using (ValueResolver resolver = new ValueResolver(f))
			{
				if (resolver.ShowDialog(this) == DialogResult.OK)
					FillFields();
			}
		}

		private void lvFields_DoubleClick(object sender, EventArgs e)
		{
			EditSelectedField();
		}

		private void cbDecision_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// The handler ignores a commit that leaves nothing selected, which keeps the
			// s_Decisions index in range.
			if (cbDecision.SelectedIndex < 0)
				return;
			m_Decision = s_Decisions[cbDecision.SelectedIndex];
			FillFields();
			if (DecisionChanged != null)
				DecisionChanged(this, EventArgs.Empty);
		}

		private ColumnHeader colName;
		private ColumnHeader colOld;
		private ColumnHeader colNew;
		private ColumnHeader colMerged;

		private void InitializeComponent()
		{
			this.lvFields = new ListView();
			this.colName = new ColumnHeader();
			this.colOld = new ColumnHeader();
			this.colNew = new ColumnHeader();
			this.colMerged = new ColumnHeader();
			this.cbDecision = new ComboBox();
			this.lDecision = new Label();
			this.SuspendLayout();
			this.colName.Text = "Поле";
			this.colName.Width = 140;
			this.colOld.Text = "Существующее значение";
			this.colOld.Width = 120;
			this.colNew.Text = "Импортируемое значение";
			this.colNew.Width = 120;
			this.colMerged.Text = "Результат";
			this.colMerged.Width = 120;
			this.lvFields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lvFields.Columns.AddRange(new ColumnHeader[] { this.colName, this.colOld, this.colNew, this.colMerged });
			this.lvFields.FullRowSelect = true;
			this.lvFields.HideSelection = false;
			this.lvFields.MultiSelect = false;
			this.lvFields.Location = new Point(0, 32);
			this.lvFields.Name = "lvFields";
			this.lvFields.Size = new Size(536, 336);
			this.lvFields.TabIndex = 1;
			this.lvFields.View = View.Details;
			this.lvFields.DoubleClick += new EventHandler(this.lvFields_DoubleClick);
			this.lDecision.Location = new Point(8, 8);
			this.lDecision.Name = "lDecision";
			this.lDecision.Size = new Size(64, 16);
			this.lDecision.Text = "Решение:";
			this.cbDecision.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbDecision.Items.AddRange(new object[] { "Объединить", "Добавить", "Игнорировать" });
			this.cbDecision.Location = new Point(80, 4);
			this.cbDecision.Name = "cbDecision";
			this.cbDecision.Size = new Size(160, 21);
			this.cbDecision.TabIndex = 0;
			this.cbDecision.SelectedIndex = 0;
			this.cbDecision.SelectionChangeCommitted += new EventHandler(this.cbDecision_SelectionChangeCommitted);
			this.Controls.Add(this.lDecision);
			this.Controls.Add(this.cbDecision);
			this.Controls.Add(this.lvFields);
			this.Name = "ConflictUC";
			this.Size = new Size(536, 368);
			this.ResumeLayout(false);
		}
	}
}
