using System.Reflection;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Строковое поле объекта, доступное как открытое свойство с именем propertyName;
	/// редактор - однострочный TextBox.
	/// </summary>
	public class SimpleStringFieldSpecifier : IFieldSpecifier
	{
		protected string m_Group;
		protected string m_Caption;
		protected string m_PropertyName;

		public SimpleStringFieldSpecifier(string group, string caption, string propertyName)
		{
			m_Group = group;
			m_Caption = caption;
			m_PropertyName = propertyName;
		}

		public string ReadableGroupName				{ get { return m_Group; } }
		public string ReadableName					{ get { return m_Caption; } }
		public string Name							{ get { return m_PropertyName; } }
		public virtual bool IsKeyField				{ get { return false; } }
		public virtual bool CanBeEditedInPlace		{ get { return true; } }

		private PropertyInfo GetProperty(object o)
		{
			return o.GetType().GetProperty(m_PropertyName, BindingFlags.Public | BindingFlags.Instance);
		}

		public string GetValue(object o)
		{
			return (string)GetProperty(o).GetValue(o, null);
		}

		public void SetValue(object o, string txt)
		{
			GetProperty(o).SetValue(o, txt, null);
		}

		public virtual Control CreateEditor()
		{
			return new TextBox();
		}
	}

	/// <summary>
	/// Ключевое строковое поле (по нему ищутся дубликаты).
	/// </summary>
	public class KeyStringFieldSpecifier : SimpleStringFieldSpecifier
	{
		public KeyStringFieldSpecifier(string group, string caption, string propertyName)
			: base(group, caption, propertyName) { }

		public override bool IsKeyField { get { return true; } }
	}

	/// <summary>
	/// Многострочное строковое поле; редактируется только в отдельном окне.
	/// </summary>
	public class MultiLineStringFieldSpecifier : SimpleStringFieldSpecifier
	{
		public MultiLineStringFieldSpecifier(string group, string caption, string propertyName)
			: base(group, caption, propertyName) { }

		public override bool CanBeEditedInPlace { get { return false; } }

		public override Control CreateEditor()
		{
			TextBox txt = new TextBox();
			txt.Multiline = true;
			txt.ScrollBars = ScrollBars.Vertical;
			txt.Size = new System.Drawing.Size(txt.Size.Width, 80);
			return txt;
		}
	}

	/// <summary>
	/// Спец-ия поля вложенного объекта: значение читается и пишется через спец-ию поля
	/// дочернего объекта, который наследник выбирает из родительского (GetChild).
	/// </summary>
	public abstract class AChildFieldSpecifier : IFieldSpecifier
	{
		protected string m_Group;
		protected IFieldSpecifier m_ChildSpecifier;

		public AChildFieldSpecifier(string group, IFieldSpecifier spec)
		{
			m_Group = group;
			m_ChildSpecifier = spec;
		}

		/// <summary>
		/// Дочерний объект, к полю которого относится спец-ия
		/// </summary>
		public abstract object GetChild(object o);

		public string ReadableGroupName	{ get { return m_ChildSpecifier.ReadableGroupName; } }
		public string ReadableName		{ get { return m_ChildSpecifier.ReadableName; } }
		/// <summary>
		/// Группа и полное имя поля дочернего объекта, чтобы одноимённые поля разных
		/// дочерних объектов различались.
		/// </summary>
		public string Name				{ get { return m_Group + "." + m_ChildSpecifier.ReadableGroupName + "." + m_ChildSpecifier.Name; } }
		public bool IsKeyField			{ get { return m_ChildSpecifier.IsKeyField; } }
		public bool CanBeEditedInPlace	{ get { return m_ChildSpecifier.CanBeEditedInPlace; } }

		public string GetValue(object o)			{ return m_ChildSpecifier.GetValue(GetChild(o)); }
		public void SetValue(object o, string txt)	{ m_ChildSpecifier.SetValue(GetChild(o), txt); }
		public Control CreateEditor()				{ return m_ChildSpecifier.CreateEditor(); }
	}

	/// <summary>
	/// Спец-ия поля с буфером для объединённого объекта: значение поля объединённого объекта
	/// хранится в буфере и записывается в объект только по SaveData (см. ConflictBuffer).
	/// Значения других объектов читаются и пишутся напрямую.
	/// </summary>
	public class BufferedFieldSpecifier : IFieldSpecifier
	{
		private IFieldSpecifier m_Specifier;
		private object m_Merged;
		private string m_Value;

		public BufferedFieldSpecifier(IFieldSpecifier spec, object merged)
		{
			m_Specifier = spec;
			m_Merged = merged;
			m_Value = spec.GetValue(merged);
		}

		public string ReadableGroupName	{ get { return m_Specifier.ReadableGroupName; } }
		public string ReadableName		{ get { return m_Specifier.ReadableName; } }
		public string Name				{ get { return m_Specifier.Name; } }
		public bool IsKeyField			{ get { return m_Specifier.IsKeyField; } }
		public bool CanBeEditedInPlace	{ get { return m_Specifier.CanBeEditedInPlace; } }

		public string GetValue(object o)
		{
			if (o == m_Merged)
				return m_Value;
			return m_Specifier.GetValue(o);
		}

		public void SetValue(object o, string txt)
		{
			if (o == m_Merged)
				m_Value = txt;
			else
				m_Specifier.SetValue(o, txt);
		}

		public Control CreateEditor()
		{
			return m_Specifier.CreateEditor();
		}

		/// <summary>
		/// Записать значение из буфера в объединённый объект
		/// </summary>
		public void SaveData()
		{
			m_Specifier.SetValue(m_Merged, m_Value);
		}
	}
}
