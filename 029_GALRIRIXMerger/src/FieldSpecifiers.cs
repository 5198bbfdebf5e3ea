using System.Reflection;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Строковое свойство объекта (по имени, через reflection) с редактором TextBox.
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

		public string ReadableGroupName { get { return m_Group; } }
		public string ReadableName { get { return m_Caption; } }
		public string Name { get { return m_PropertyName; } }
		public virtual bool IsKeyField { get { return false; } }
		public virtual bool CanBeEditedInPlace { get { return true; } }

		/// <summary>
		/// null для отсутствующего объекта (например, незаданного адреса).
		/// </summary>
		public string GetValue(object o)
		{
			if (o == null)
				return null;
			return (string)Property(o).GetValue(o, null);
		}

		public void SetValue(object o, string txt)
		{
			if (o != null)
				Property(o).SetValue(o, txt, null);
		}

		public virtual Control CreateEditor()
		{
			return new TextBox();
		}

		private PropertyInfo Property(object o)
		{
			return o.GetType().GetProperty(m_PropertyName);
		}
	}

	/// <summary>
	/// Ключевое строковое поле (участвует в поиске дубликатов).
	/// </summary>
	public class KeyStringFieldSpecifier : SimpleStringFieldSpecifier
	{
		public KeyStringFieldSpecifier(string group, string caption, string propertyName)
			: base(group, caption, propertyName) {}

		public override bool IsKeyField { get { return true; } }
	}

	/// <summary>
	/// Многострочное строковое поле.
	/// </summary>
	public class MultiLineStringFieldSpecifier : SimpleStringFieldSpecifier
	{
		public MultiLineStringFieldSpecifier(string group, string caption, string propertyName)
			: base(group, caption, propertyName) {}

		public override bool CanBeEditedInPlace { get { return false; } }

		public override Control CreateEditor()
		{
			TextBox txt = new TextBox();
			txt.Multiline = true;
			txt.ScrollBars = ScrollBars.Vertical;
			txt.Size = new System.Drawing.Size(txt.Width, 80);
			return txt;
		}
	}

	/// <summary>
	/// Поле вложенного объекта: значение берётся спецификацией spec из объекта, который возвращает GetChild.
	/// </summary>
	public abstract class AChildFieldSpecifier : IFieldSpecifier
	{
		protected string m_Group;
		protected IFieldSpecifier m_Spec;

		protected AChildFieldSpecifier(string group, IFieldSpecifier spec)
		{
			m_Group = group;
			m_Spec = spec;
		}

		public abstract object GetChild(object o);

		public string ReadableGroupName { get { return m_Spec.ReadableGroupName; } }
		public string ReadableName { get { return m_Spec.ReadableName; } }
		public string Name { get { return m_Group + "." + m_Spec.ReadableGroupName + "." + m_Spec.Name; } }
		public bool IsKeyField { get { return m_Spec.IsKeyField; } }
		public bool CanBeEditedInPlace { get { return m_Spec.CanBeEditedInPlace; } }

		public string GetValue(object o)
		{
			return o == null ? null : m_Spec.GetValue(GetChild(o));
		}

		public void SetValue(object o, string txt)
		{
			if (o != null)
				m_Spec.SetValue(GetChild(o), txt);
		}

		public Control CreateEditor()
		{
			return m_Spec.CreateEditor();
		}
	}

	/// <summary>
	/// Буфер значения поля объединённого объекта: правки копятся здесь и попадают в объект только по SaveData.
	/// </summary>
	public class BufferedFieldSpecifier : IFieldSpecifier
	{
		private IFieldSpecifier m_Spec;
		private object m_Merged;
		private string m_Value;

		public BufferedFieldSpecifier(IFieldSpecifier spec, object merged)
		{
			m_Spec = spec;
			m_Merged = merged;
			m_Value = spec.GetValue(merged);
		}

		public string ReadableGroupName { get { return m_Spec.ReadableGroupName; } }
		public string ReadableName { get { return m_Spec.ReadableName; } }
		public string Name { get { return m_Spec.Name; } }
		public bool IsKeyField { get { return m_Spec.IsKeyField; } }
		public bool CanBeEditedInPlace { get { return m_Spec.CanBeEditedInPlace; } }

		public string GetValue(object o)
		{
			return o == m_Merged ? m_Value : m_Spec.GetValue(o);
		}

		public void SetValue(object o, string txt)
		{
			if (o == m_Merged)
				m_Value = txt;
			else
				m_Spec.SetValue(o, txt);
		}

		public Control CreateEditor()
		{
			return m_Spec.CreateEditor();
		}

		public void SaveData()
		{
			m_Spec.SetValue(m_Merged, m_Value);
		}
	}
}
