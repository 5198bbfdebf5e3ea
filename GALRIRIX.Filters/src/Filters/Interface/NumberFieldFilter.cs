/*
 * Two filter conditions turn user input into an SQL WHERE fragment with matching parameters.
 * NumberFieldFilter compares a numeric field with one value or an interval; LookupFieldFilter
 * tests a field against values picked in a lookup list. For condition number n,
 * PrepareWhereCondition builds parameter names from the field spec's ParamName and n, and both
 * PrepareParameters overloads must produce the same names, as SqlParameter objects or as Hashtable
 * entries. Clone gives a new filter that shares the field spec, and serialization is written out
 * by hand.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using System.Globalization;
using System.Runtime.Serialization;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Common;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Сравнение числового поля с числом или интервалом
	/// </summary>
	[Serializable]
	public class NumberFieldFilter : FieldFilter
	{
		protected NFISpec FieldSpec;
		private CompareNumberVariants _CompareNumberVariant = CompareNumberVariants.Equal;
		private decimal _ValueToCompareWith;
		/// <summary>
		/// This is the upper bound of an interval; parameters carry it only when the variant is
		/// Interval.
		/// </summary>
		private decimal _Value2ToCompareWith;

		public NumberFieldFilter(NFISpec FieldSpec, bool isfilled)
		{
			this.FieldSpec = FieldSpec;
			this.IsFilled = isfilled;
		}

		public CompareNumberVariants CompareNumberVariant
		{
			get { return _CompareNumberVariant; }
			set { _CompareNumberVariant = value; }
		}

		public decimal ValueToCompareWith
		{
			get { return _ValueToCompareWith; }
			set { _ValueToCompareWith = value; }
		}

		public decimal Value2ToCompareWith
		{
			get { return _Value2ToCompareWith; }
			set { _Value2ToCompareWith = value; }
		}

		public override FilterItemSpec Specification
		{
			get { return FieldSpec; }
		}

		public override void PrepareDescription(StringBuilder text)
		{
			// The format for the chosen variant comes from CompareVariant, with the first value as
			// {0} and the second as {1}.
			text.AppendFormat(CompareVariant.GetDescription(CompareNumberVariant), ValueToCompareWith, Value2ToCompareWith);
		}

		/// <summary>
		/// Параметры: ParamName + номер + "1" и, для интервала, "2"
		/// </summary>
		public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
		{
			// The format arguments are {0}, the field qualified by its table name, and {1} and
			// {2}, the two parameter names. For ParamName "p" and condition 3 the names are "p31"
			// and "p32". The format from CompareVariant decides which of them appear.
			text.AppendFormat(CompareVariant.GetWhereCondition(CompareNumberVariant),
				FieldSpec.GetTableName(table_number) + "." + FieldSpec.FieldName,
				FieldSpec.ParamName + number.ToString() + "1",
				FieldSpec.ParamName + number.ToString() + "2");
		}

		public override void PrepareParameters(int number, ArrayList parameters)
		{
			// The "1" parameter is always added and the "2" parameter only for Interval, so for
			// other variants only the first value reaches the command.
			parameters.Add(new SqlParameter(FieldSpec.ParamName + number.ToString() + "1", ValueToCompareWith));
			if (CompareNumberVariant == CompareNumberVariants.Interval)
				parameters.Add(new SqlParameter(FieldSpec.ParamName + number.ToString() + "2", Value2ToCompareWith));
		}

		public override void PrepareParameters(int number, Hashtable parameters)
		{
			// Hashtable.Add throws ArgumentException on a duplicate key, so two conditions must
			// not produce the same name within one call sequence.
			parameters.Add(FieldSpec.ParamName + number.ToString() + "1", ValueToCompareWith);
			if (CompareNumberVariant == CompareNumberVariants.Interval)
				parameters.Add(FieldSpec.ParamName + number.ToString() + "2", Value2ToCompareWith);
		}

		public override object Clone()
		{
			// The clone shares FieldSpec but gets its own copies of the variant and both values.
			NumberFieldFilter newFilter = new NumberFieldFilter(FieldSpec, IsFilled);
			newFilter.CompareNumberVariant = CompareNumberVariant;
			newFilter.ValueToCompareWith = ValueToCompareWith;
			newFilter.Value2ToCompareWith = Value2ToCompareWith;
			return newFilter;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("FieldSpec", FieldSpec);
			// The variant is stored by name and read back with Enum.Parse, so renaming an enum
			// member makes saved filters that use it fail to load.
			info.AddValue("_CompareNumberVariant", _CompareNumberVariant.ToString());
			// Числа хранятся строкой: SoapFormatter (Mono) читает decimal как 0
			info.AddValue("_ValueToCompareWith", _ValueToCompareWith.ToString(CultureInfo.InvariantCulture));
			info.AddValue("_Value2ToCompareWith", _Value2ToCompareWith.ToString(CultureInfo.InvariantCulture));
		}

		protected NumberFieldFilter(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			FieldSpec = (NFISpec)info.GetValue("FieldSpec", typeof(NFISpec));
			_CompareNumberVariant = (CompareNumberVariants)Enum.Parse(typeof(CompareNumberVariants), info.GetString("_CompareNumberVariant"));
			// Invariant culture on both write and read means a value saved as "1.5" parses the
			// same way whatever the current locale.
			_ValueToCompareWith = decimal.Parse(info.GetString("_ValueToCompareWith"), CultureInfo.InvariantCulture);
			_Value2ToCompareWith = decimal.Parse(info.GetString("_Value2ToCompareWith"), CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Поле равно одному из выбранных в списке значений
	/// </summary>
	[Serializable]
	public class LookupFieldFilter : FieldFilter
	{
		protected ALookupFISpec LookupFieldSpec;
		/// <summary>
		/// The list holds the picked list items themselves, such as DataRows or enum values. The
		/// value to compare is taken from each item by GetMemberToSelect only when parameters are
		/// built.
		/// </summary>
		private ArrayList _ValuesToCompareWith = new ArrayList();

		public LookupFieldFilter(ALookupFISpec FieldSpec, bool isfilled)
		{
			this.LookupFieldSpec = FieldSpec;
			this.IsFilled = isfilled;
		}

		/// <summary>
		/// Выбранные элементы списка (значения для сравнения - LookupSpec.GetMemberToSelect)
		/// </summary>
		public IList ValuesToCompareWith
		{
			get { return _ValuesToCompareWith; }
		}

		public override FilterItemSpec Specification
		{
			get { return LookupFieldSpec; }
		}

		public override void PrepareDescription(StringBuilder text)
		{
			text.Append("одно из: ");
			for (int i = 0; i < _ValuesToCompareWith.Count; i++)
			{
				if (i > 0) text.Append(", ");
				// Each item is shown by the lookup's display member, separated by commas.
				text.Append(LookupFieldSpec.LookupSpec.GetMemberToShowInList(_ValuesToCompareWith[i]));
			}
		}

		/// <summary>
		/// Поле IN (ParamName + номер + "_" + i); без выбранных значений условие ложно
		/// </summary>
		public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
		{
			if (_ValuesToCompareWith.Count == 0)
			{
				// An IN list with no entries is not valid SQL, so the always-false predicate 1=0
				// is written instead. PrepareParameters then adds nothing, because its loop has no
				// items.
				text.Append("(1=0)");
				return;
			}
			text.Append(LookupFieldSpec.GetTableName(table_number)).Append(".").Append(LookupFieldSpec.FieldName).Append(" IN (");
			for (int i = 0; i < _ValuesToCompareWith.Count; i++)
			{
				if (i > 0) text.Append(", ");
				// Each name is ParamName, the condition number, "_" and the item index: for
				// ParamName "c", condition 2 and three values the list is "c2_0, c2_1, c2_2".
				text.Append(LookupFieldSpec.ParamName).Append(number).Append("_").Append(i);
			}
			text.Append(")");
		}

		public override void PrepareParameters(int number, ArrayList parameters)
		{
			// The names and order here must match the IN list written by PrepareWhereCondition.
			for (int i = 0; i < _ValuesToCompareWith.Count; i++)
				parameters.Add(new SqlParameter(LookupFieldSpec.ParamName + number.ToString() + "_" + i.ToString(),
					LookupFieldSpec.LookupSpec.GetMemberToSelect(_ValuesToCompareWith[i])));
		}

		public override void PrepareParameters(int number, Hashtable parameters)
		{
			for (int i = 0; i < _ValuesToCompareWith.Count; i++)
				parameters.Add(LookupFieldSpec.ParamName + number.ToString() + "_" + i.ToString(),
					LookupFieldSpec.LookupSpec.GetMemberToSelect(_ValuesToCompareWith[i]));
		}

		public override object Clone()
		{
			LookupFieldFilter newFilter = new LookupFieldFilter(LookupFieldSpec, IsFilled);
			// The clone gets a new list, so adding or removing values on it leaves the source
			// alone; the items in the list are still shared.
			newFilter._ValuesToCompareWith.AddRange(_ValuesToCompareWith);
			return newFilter;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("LookupFieldSpec", LookupFieldSpec);
			info.AddValue("_ValuesToCompareWith", _ValuesToCompareWith);
		}

		protected LookupFieldFilter(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			LookupFieldSpec = (ALookupFISpec)info.GetValue("LookupFieldSpec", typeof(ALookupFISpec));
			_ValuesToCompareWith = (ArrayList)info.GetValue("_ValuesToCompareWith", typeof(ArrayList));
		}
	}
}
