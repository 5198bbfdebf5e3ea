/*
 * Provides the base for filter conditions and a small holder for entries in the parameter list.
 * CustomFilterItem itself keeps only the IsFilled flag, serialized under the key "IsFilled". Title
 * and required tables come from the FilterItemSpec that subclasses return. SQL text, parameters
 * and cloning are left entirely to subclasses.
 */
using System;
using System.Text;
using System.Collections;
using System.Runtime.Serialization;
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Базовый класс условия фильтра
	/// </summary>
	[Serializable]
	public abstract class CustomFilterItem : IFilterItem
	{
		/// <summary>
		/// Defaults to true, so a new condition counts as already having its value.
		/// </summary>
		private bool _IsFilled = true;

		protected CustomFilterItem()
		{
		}

		/// <summary>
		/// Значение условия задано (false - запрашивается при вызове фильтра)
		/// </summary>
		public bool IsFilled
		{
			get { return _IsFilled; }
			set { _IsFilled = value; }
		}

		public string IsFilledText
		{
			// Display form of the flag: "да" when set, "нет" otherwise.
			get { return _IsFilled ? "да" : "нет"; }
		}

		public abstract FilterItemSpec Specification { get; }
		public abstract void PrepareDescription(StringBuilder text);
		public abstract void PrepareWhereCondition(int parameter_number, StringBuilder text, ITableD table, int table_number);
		public abstract void PrepareParameters(int number, ArrayList parameters);
		public abstract void PrepareParameters(int number, Hashtable parameters);
		public abstract object Clone();

		public virtual string Title
		{
			get { return Specification.Title; }
			// The setter is a no-op, so the title always comes from Specification unless a
			// subclass overrides it.
			set { }
		}

		public virtual string id
		{
			// Defaults to the title, so conditions with the same title share an id unless a
			// subclass overrides it.
			get { return Title; }
		}

		public virtual void GetMandatoryTables(Hashtable TableNames)
		{
			Specification.GetMandatoryTables(TableNames);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// An override must call this base to keep the flag. The protected constructor reads
			// the same key back.
			info.AddValue("IsFilled", _IsFilled);
		}

		protected CustomFilterItem(SerializationInfo info, StreamingContext context)
		{
			_IsFilled = info.GetBoolean("IsFilled");
		}
	}

	/// <summary>
	/// Описание условия, выбираемого в списке параметров фильтра
	/// </summary>
	public class NodeTag
	{
		public FilterItemSpec ItemSpec;
		public GALRIRIX.Common.IWrapper wrapper;
		public string id;

		public NodeTag(FilterItemSpec ItemSpec, GALRIRIX.Common.IWrapper wrapper, string id)
		{
			this.ItemSpec = ItemSpec;
			this.wrapper = wrapper;
			this.id = id;
		}
	}
}
