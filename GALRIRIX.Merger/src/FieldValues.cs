using System.Windows.Forms;

/// <summary>
/// Namespace содержит классы, поддтержки автоматического слияния объектов.
/// </summary>
namespace GALRIRIX.Merger
{
	/// <summary>
	/// Обёртка для IFieldSpecifier.
	/// </summary>
	public class FieldValues
	{
		/// <summary>
		/// Описание поля.
		/// </summary>
		public IFieldSpecifier FieldSpecificator
		{
			get	{ return m_FieldSpecificator; }
		}
		/// <summary>
		/// Имя в читаемом виде.
		/// </summary>
		public string Name
		{
			get { return m_FieldSpecificator.ReadableName; }
		}

		/// <summary>
		/// Имя группы. Используется для упрощения кластеризации.
		/// </summary>
		public string GroupName
		{
			get { return m_FieldSpecificator.ReadableGroupName; }
		}

		/// <summary>
		/// Значение из ObjectValues.Old.
		/// </summary>
		public string Old
		{
			// Read through the field specifier on every access; nothing is cached, so changes to
			// the objects show up immediately.
			get { return m_FieldSpecificator.GetValue(m_ObjectValues.Old); }
		}
		/// <summary>
		/// Значение из ObjectValues.New.
		/// </summary>
		public string New
		{
			get { return m_FieldSpecificator.GetValue(m_ObjectValues.New); }
		}
		/// <summary>
		/// Значение из ObjectValues.Merged.
		/// </summary>
		public string Merged
		{
			get { return m_FieldSpecificator.GetValue(m_ObjectValues.Merged); }
			// Writes into the shared Merged object, which every FieldValues of the same
			// ObjectValues sees.
			set { m_FieldSpecificator.SetValue(m_ObjectValues.Merged, value); }
		}

		private IFieldSpecifier   m_FieldSpecificator;
		private IObjectValues     m_ObjectValues;

		/// <summary>
		/// Конструктор, обславливающий установку связей между элементами.
		/// </summary>
		public FieldValues(IObjectValues ovalues, IFieldSpecifier FieldSpec)
		{
			m_ObjectValues = ovalues;
			m_FieldSpecificator = FieldSpec;
		}

		/// <summary>
		/// Слить значения полей по-умолчанию.
		/// </summary>
		public bool DefaultMerge()
		{
			// A null or empty Old, or equal values, take New; a null or empty New keeps Old. Two
			// different non-empty values are a conflict: false, and the caller picks a side.
			if (Old == null || New == Old || Old == "")
			{
				Merged = New;
				return true;
			}
			if (New == null || New == "")
			{
				Merged = Old;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Слить с приоритетом на значение из Old.
		/// </summary>
		public virtual void DefaultMergeWithOldObj()
		{
			// Old is used directly only when DefaultMerge reports the field unresolved.
			if(!DefaultMerge())
				Merged = Old;
		}

		/// <summary>
		/// Слить с приоритетом на значение из New.
		/// </summary>
		public virtual void DefaultMergeWithNewObj()
		{
			if(!DefaultMerge())
				Merged = New;
		}

		/// <summary>
		/// Создаёт редактор для этого поля.
		/// </summary>
		/// <returns>null или контрол для редактирования этого поля.</returns>
		public Control CreateEditor()
		{
			return m_FieldSpecificator.CreateEditor();
		}

		/// <summary>
		/// Определяет является ли поле ключевым.
		/// </summary>
		public bool IsKeyField()
		{
			return m_FieldSpecificator.IsKeyField;
		}
	}
}
