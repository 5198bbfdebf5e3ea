/*
 * Three IObjectValues implementations. ProxyObjectValues forwards every member to a wrapped
 * instance, which is set by the constructor or SetOriginal. ObjectValuesWithFilteredFields narrows
 * the wrapped Fields list by four show flags. ObjectValues owns the old, new and merged objects
 * and one FieldValues wrapper per field specifier, each bound back to it. Its merge methods run
 * the per-field merge on every wrapper.
 */
using System.Collections;

/// <summary>
/// Namespace содержит классы, поддтержки автоматического слияния объектов.
/// </summary>
namespace GALRIRIX.Merger
{
	/// <summary>
	/// Proxy-оболочка для IObjectValues.
	/// </summary>
	public class ProxyObjectValues : IObjectValues
	{
		/// <summary>
		/// This form leaves no target; SetOriginal must be called before any member is used, since
		/// each member dereferences the wrapped instance.
		/// </summary>
		public ProxyObjectValues()										{ m_OriginalObjectValues = null; }
		public void SetOriginal(IObjectValues o)						{ m_OriginalObjectValues = o; }
		public ProxyObjectValues(IObjectValues o)						{ SetOriginal(o); }

		protected IObjectValues m_OriginalObjectValues;

		public virtual IList Fields										{ get { return m_OriginalObjectValues.Fields; } }
		public object Old												{ get { return m_OriginalObjectValues.Old; } }
		public object New												{ get { return m_OriginalObjectValues.New; } }
		public object Merged											{ get { return m_OriginalObjectValues.Merged; } }

		public bool DefaultMerge()										{ return m_OriginalObjectValues.DefaultMerge(); }
		public virtual void DefaultMergeWithOldObj()					{ m_OriginalObjectValues.DefaultMergeWithOldObj(); }
		public virtual void DefaultMergeWithNewObj()					{ m_OriginalObjectValues.DefaultMergeWithNewObj(); }
		public string NameForList(object o)								{ return m_OriginalObjectValues.NameForList(o); }
	}

	/// <summary>
	/// Proxy-оболочка для IObjectValues с фильтром полей.
	/// </summary>
	public class ObjectValuesWithFilteredFields : ProxyObjectValues
	{
		/// <summary>
		/// All four flags start true, so a fresh filter passes every field.
		/// </summary>
		public bool m_ShowOldEmpty = true;
		public bool m_ShowNewEmpty = true;
		public bool m_ShowBothEmpty = true;
		public bool m_ShowBothEqual = true;

		public ObjectValuesWithFilteredFields()
		{
		}

		public ObjectValuesWithFilteredFields(IObjectValues o) : base (o)
		{
		}

		private bool Empty(string s)
		{
			return s == null || s.Length == 0;
		}

		/// <summary>
		/// Возвращает поля, с учётом настроек фильтрации.
		/// </summary>
		public override IList Fields
		{
			get
			{
				// A new list is built on every read, so the flags are applied at call time and
				// edits to the result leave the wrapped list untouched.
				ArrayList rs = new ArrayList();
				IList f = m_OriginalObjectValues.Fields;
				foreach (FieldValues fv in f)
				{
					// Fields whose old and new values are both filled and differ always pass; the
					// flags only hide the other four cases. With m_ShowBothEqual false, old "A"
					// and new "A" is dropped, while old "A" and new "B" stays.
					if (
						(m_ShowOldEmpty && Empty(fv.Old) && !Empty(fv.New))
						|| (m_ShowNewEmpty && Empty(fv.New) && !Empty(fv.Old))
						|| (m_ShowBothEmpty && Empty(fv.Old) && Empty(fv.New))
						|| (m_ShowBothEqual && fv.Old == fv.New && !Empty(fv.Old))
						|| (fv.Old != fv.New && !Empty(fv.Old) && !Empty(fv.New))
						)
						rs.Add(fv);
				}
				return rs;
			}
		}
	}

	/// <summary>
	/// Описывает группы полей одного объекта.
	/// </summary>
	public class ObjectValues : IObjectValues
	{
		public ObjectValues(object Old, object New, object Merged)
		{ m_Old = Old; m_New = New; m_Merged = Merged; }

		public ObjectValues(object Old, object New, object Merged, IFieldSpecifier[] FieldSpecifiers)
		{
			m_Old = Old; m_New = New; m_Merged = Merged;
			// Each wrapper is bound to this instance, so it reads and writes this object's Old,
			// New and Merged.
			foreach (IFieldSpecifier f in FieldSpecifiers)
				m_Fields.Add(new FieldValues(this, f));
		}

		public ObjectValues(ObjectValues o)
		{
			m_Old = o.m_Old; m_New = o.m_New; m_Merged = o.m_Merged;
			// Fresh wrappers are bound to the copy, while the Old, New and Merged references are
			// shared with the source.
			foreach (FieldValues f in o.m_Fields)
				m_Fields.Add(new FieldValues(this, f.FieldSpecificator));
		}

		public IList Fields												{ get { return m_Fields; } }

		public object Old												{ get { return m_Old; } }
		public object New												{ get { return m_New; } }
		public object Merged											{ get { return m_Merged; } }

		/// <summary>
		/// Every field is merged even after a conflict is found, so all resolvable fields get
		/// filled; the result is false if any field was left for a choice.
		/// </summary>
		public bool DefaultMerge()												// returns true if no conflicts
		{
			bool result = true;
			foreach (FieldValues f in m_Fields)
				if (!f.DefaultMerge())
					result = false;
			return result;
		}
		public virtual void DefaultMergeWithOldObj()
		{
			foreach (FieldValues f in m_Fields)
				f.DefaultMergeWithOldObj();
		}
		public virtual void DefaultMergeWithNewObj()
		{
			foreach (FieldValues f in m_Fields)
				f.DefaultMergeWithNewObj();
		}
		/// <summary>
		/// Virtual so a subclass can supply its own caption; o must be non-null here.
		/// </summary>
		public virtual string NameForList(object o)						{ return o.ToString(); }

		public static bool AreEqual(object o1, object o2, IEnumerable fields)
		{
			foreach (FieldValues f in fields)
				if (f.FieldSpecificator.GetValue(o1) != f.FieldSpecificator.GetValue(o2))
					return false;
			return true;
		}

		protected object				m_Old;
		protected object				m_New;
		protected object				m_Merged;
		protected ArrayList				m_Fields = new ArrayList();
	}
}
