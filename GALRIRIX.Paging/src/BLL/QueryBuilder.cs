/*
 * Translates the filter of a query specification into an NHibernate DetachedCriteria for one root
 * entity type. BuildDetachedCriteria adds the required left outer joins, then walks the filter
 * items. Subfilters are first resolved to a chain of joined criteria and other items to the table
 * they belong to; AddExpression then adds the matching restriction to the root or to a joined
 * sub-criteria. CriteriaItem keeps the tree of joined criteria, keyed so that most joins are
 * created once per parent and then reused. Init must run before any join is resolved, because
 * association paths come from the delegate it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;

using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using System.Text.RegularExpressions;

/// <summary>
/// This class builds all criterions for a given query specification.
/// </summary>

namespace GALRIRIX.BLL
{
    public class QueryBuilder
    {
        /// <summary>
        /// Maps joined-subclass entity names to the table that a filter on them must join through;
        /// built on first access and shared by all calls.
        /// </summary>
        private static Hashtable _joinedSubclassTables = null;

        private static Hashtable JoinedSubclassTables
        {
            get
            {
                if (_joinedSubclassTables == null)
                {
                    _joinedSubclassTables = new Hashtable();
                    _joinedSubclassTables.Add("LegalPerson", "EconomicMember");
                    _joinedSubclassTables.Add("NaturalPerson", "EconomicMember");
                }
                return _joinedSubclassTables;
            }
        }

        /// <summary>
        /// Hooks supplied through Init: the first can replace the criteria and table name before an
        /// INhibernateFilter prepares itself, the second resolves the association path from one
        /// table to another.
        /// </summary>
        private static CustomFilterPrepareAction _customFilterPrepareAction = null;
        private static GetPropertyName _getPropertyName = null;

        public static void Init(CustomFilterPrepareAction customFilterPrepareAction, GetPropertyName getPropertyName)
        {
            _customFilterPrepareAction = customFilterPrepareAction;
            _getPropertyName = getPropertyName;
        }

        /// <summary>
        /// Splits "table.field"; because the table group is greedy the split falls at the last dot,
        /// e.g. "Address.Street.Name" gives table "Address.Street" and field "Name".
        /// </summary>
        static Regex _regexSubfilter = new Regex(@"((?<table>\S+)\.(?<field>\S+))");
        /// <summary>
        /// Matches a double-dot component path such as "Member..Name"; it has to be tried before
        /// the single-dot pattern, which would also match that text with table "Member.".
        /// </summary>
        static Regex _regexComponent = new Regex(@"((?<table>\S+)\.\.(?<field>\S+))");

        /// <summary>
        /// Suffix that keeps each custom-field join alias distinct within one build; reset at the
        /// start of BuildDetachedCriteria.
        /// </summary>
        private static int _customFieldFilterCount = 0;

        public static DetachedCriteria BuildDetachedCriteria(
            QuerySpecificator spec, Type type, string tableNameRoot, IList<RequiredJoin> requiredJoins)
        {
            _customFieldFilterCount = 0; // must be initialized every time BuildDetachedCriteria method is executed.
            DetachedCriteria criteria = DetachedCriteria.For(type);
            CriteriaItem rootCritItem = new CriteriaItem(criteria, tableNameRoot);
            // Required joins are added before the filter check, so they are present even when
            // there is no filter.
            foreach (RequiredJoin join in requiredJoins)
            {
                rootCritItem.AddRequiredJoin(join);
            }

            if (spec == null || spec.Filter == null) return criteria;
            Hashtable aliases = new Hashtable();
            string tableNameForJoin = string.Empty;
            SubFilterItem subFilterItem = null;
            CriteriaItem criteriaItem = null;

            foreach (IFilterItem fieldFilter in spec.Filter.FieldFilters)
            {
                if (fieldFilter is SubFilterItem)
                {
                    subFilterItem = (SubFilterItem)fieldFilter;
                    // The subfilter chain is joined level by level. Passing the innermost table as
                    // both root and field table makes AddExpression put the restriction on that
                    // joined criteria itself. The wrapped Original must be a CustomFilterItem.
                    criteriaItem = BuildSubFilterCriteria(rootCritItem, subFilterItem, out tableNameForJoin);

                    AddExpression((CustomFilterItem)subFilterItem.Original,
                        criteriaItem, aliases, tableNameForJoin, tableNameForJoin);
                }
                else
                {
                    // Plain items start from the root criteria, and their own table decides
                    // whether a join is needed.
                    tableNameForJoin = GetTableNameForJoin(fieldFilter);
                    AddExpression((CustomFilterItem)fieldFilter, rootCritItem, aliases, tableNameRoot, tableNameForJoin);
                }
            }
            return criteria;
        }

        /// <summary>
        /// Joins the first part that GetFromParts writes under criteriaRoot, using that table name
        /// itself as the association path. It recurses while OriginalBase is another SubFilterItem,
        /// so the out table name ends as the one of the innermost level.
        /// </summary>
        private static CriteriaItem BuildSubFilterCriteria(CriteriaItem criteriaRoot, SubFilterItem subFlter, out string tableNameForJoin)
        {
            ArrayList parts = new ArrayList();
            subFlter.GetFromParts(parts, 0);
            string tableRoot = parts[0].ToString();

            tableNameForJoin = GetTableNameForJoin(subFlter.OriginalBase);
            if (subFlter.OriginalBase is SubFilterItem)
            {
                CriteriaItem currentCriteriaRoot = SafeGetCriteriaFromJoined(tableRoot, criteriaRoot, tableRoot);
                return BuildSubFilterCriteria(currentCriteriaRoot, (SubFilterItem)subFlter.OriginalBase, out tableNameForJoin);
            }
            return SafeGetCriteriaFromJoined(tableRoot, criteriaRoot, tableRoot);
        }

        /// <summary>
        /// Checks in this order: a field spec gives its table, redirected through
        /// JoinedSubclassTables (e.g. NaturalPerson becomes EconomicMember); an INhibernateFilter
        /// always uses EconomicMember; a CustomFieldFilter uses the table of its name column;
        /// anything else gives an empty string.
        /// </summary>
        private static string GetTableNameForJoin(IFilterItem fieldFilter)
        {
            string tableNameRoot = string.Empty;
            if (fieldFilter.Specification is FFilterItemSpec)
            {
                FFilterItemSpec fieldSpec = (FFilterItemSpec)fieldFilter.Specification;
                tableNameRoot = fieldSpec.GetTableName(-1);
                object tableName = JoinedSubclassTables[tableNameRoot];
                if (tableName != null)
                    tableNameRoot = tableName.ToString();
            }
            else if (fieldFilter is INhibernateFilter)
            {
                tableNameRoot = "EconomicMember";
            }
            else if (fieldFilter is CustomFieldFilter)
            {
                CustomFieldSpec cfSpec = (CustomFieldSpec)fieldFilter.Specification;
                tableNameRoot = cfSpec.Field_Name.Table.Name;
            }
            return tableNameRoot;
        }

        /// <summary>
        /// Routes one filter item to the criteria it belongs on and adds its restriction; items
        /// matching none of the three branches add nothing.
        /// </summary>
        private static void AddExpression(
            CustomFilterItem fieldFilter, CriteriaItem criteriaRoot, Hashtable aliases, string tableNameRoot, string tableNameForField)
        {
            DetachedCriteria currentCriteria = null;
            string fieldName = string.Empty;
            if (fieldFilter is INhibernateFilter)
            {
                // INhibernateFilter items build their own restriction on the root criteria; the
                // hook may swap the criteria or the table name by ref first.
                currentCriteria = criteriaRoot.Original;
                if (_customFilterPrepareAction != null)
                {
                    _customFilterPrepareAction(ref currentCriteria, ref tableNameForField);
                }
                ((INhibernateFilter)fieldFilter).PrepareCriteria(currentCriteria, tableNameForField);
                return;
            }
            if (fieldFilter.Specification is FFilterItemSpec)
            {
                // When the field's table is the root table the restriction stays on the root.
                // Otherwise the joined sub-criteria for that table is reused or created, and
                // CheckSubFilter may then descend one more join based on the field name.
                bool lastIsRoot = tableNameForField == tableNameRoot;
                CriteriaItem criteriaFromJoined = lastIsRoot ?
                    criteriaRoot :
                    SafeGetCriteriaFromJoined(tableNameForField, criteriaRoot);
                currentCriteria = CheckSubFilter((FFilterItemSpec)fieldFilter.Specification, criteriaFromJoined, out fieldName).Original;

                currentCriteria.Add(BuildExpression(fieldFilter, fieldName));
                return;
            }
            if (fieldFilter is CustomFieldFilter)
            {
                // Each custom field filter gets a new left join under its own alias, e.g. root
                // Person, table CustomValue and counter 0 give "PersonCustomValue_0". Two such
                // filters therefore test separate joined rows, and the alias key added to the
                // child map never repeats within a build.
                string associationPath = GetPropertyName(tableNameForField, tableNameRoot);
                criteriaRoot.Original.SetFetchMode(associationPath, FetchMode.Join);
                string alias = string.Format("{0}{1}_{2}", tableNameRoot, tableNameForField, _customFieldFilterCount);
                DetachedCriteria criteria = criteriaRoot.Original.CreateCriteria(associationPath, alias, JoinType.LeftOuterJoin);
                currentCriteria = criteriaRoot.AddSubCriteria(criteria, alias).Original;
                currentCriteria.Add(BuildCustomExpression((CustomFieldFilter)fieldFilter));
                _customFieldFilterCount++;
                return;
            }
        }

        /// <summary>
        /// Maps each string type to NHibernateUtil.String; every other entry of the result stays
        /// null.
        /// </summary>
        private static NHibernate.Type.IType[] GetNhibernateTypes(Type[] types)
        {
            int i = 0;
            NHibernate.Type.IType[] nTypes = new NHibernate.Type.IType[types.Length];
            foreach (Type type in types)
            {
                if (type == typeof(string))
                    nTypes[i] = NHibernateUtil.String;
                i++;
            }
            return nTypes;
        }

        /// <summary>
        /// Node of the join tree: a criteria, the table name it stands for, and its child criteria
        /// keyed by table name, association path or alias, depending on which caller added them.
        /// </summary>
        private class CriteriaItem
        {
            public DetachedCriteria Original
            {
                get { return _original; }
            }
            public string TableName
            {
                get { return _tableName; }
            }

            private Hashtable _subCriteria = new Hashtable();
            private DetachedCriteria _original = null;
            private string _tableName = string.Empty;

            public CriteriaItem(DetachedCriteria criteria, string tableName)
            {
                _original = criteria;
                _tableName = tableName;
            }

            /// <summary>
            /// Hashtable.Add throws ArgumentException for a key that is already present, so adding
            /// the same key twice under one parent fails.
            /// </summary>
            public CriteriaItem AddSubCriteria(DetachedCriteria criteria, string tableName)
            {
                CriteriaItem item = new CriteriaItem(criteria, tableName);
                _subCriteria.Add(tableName, item);
                return item;
            }

            /// <summary>
            /// The alias is the parent table name plus the path without dots, e.g. "Person" and
            /// "Address.City" give "PersonAddressCity"; the child is keyed by the path.
            /// </summary>
            public CriteriaItem AddSubCriteria(string associationPath)
            {
                _original.SetFetchMode(associationPath, FetchMode.Join);
                DetachedCriteria criteria = _original.CreateCriteria(
                    associationPath, string.Format("{0}{1}", TableName, associationPath).Replace(".", ""),
                    JoinType.LeftOuterJoin);
                return AddSubCriteria(criteria, associationPath);
            }

            /// <summary>
            /// Joins the path, then joins each sub-join beneath the new child, recursing to any
            /// depth; the same path twice under one parent throws from AddSubCriteria.
            /// </summary>
            public CriteriaItem AddRequiredJoin(RequiredJoin join)
            {
                CriteriaItem subCriterion = AddSubCriteria(join.AssociationPath);
                foreach (RequiredJoin subJoin in join.SubJoins)
                {
                    subCriterion.AddRequiredJoin(subJoin);
                }

                return subCriterion;
            }

            /// <summary>
            /// Returns null when no child has that key.
            /// </summary>
            public CriteriaItem GetSubCriterion(string tableName)
            {
                return _subCriteria[tableName] as CriteriaItem;
            }
        }

        /// <summary>
        /// Resolves the property name a restriction uses and the criteria it goes on.
        /// "Member..Name" becomes the component path "Member.Name" on the same criteria.
        /// "Address.City" joins table Address under criteriaRoot and leaves "City". A name with no
        /// dot is returned unchanged, on criteriaRoot.
        /// </summary>
        private static CriteriaItem CheckSubFilter(FFilterItemSpec fieldSpec, CriteriaItem criteriaRoot, out string fieldName)
        {
            fieldName = fieldSpec.map.Name;

            Match match = _regexComponent.Match(fieldName);

            string table = match.Groups["table"].Value;
            if (table != string.Empty)
            {
                fieldName = fieldName.Replace("..", ".");
                return criteriaRoot;
            }
            else
            {
                match = _regexSubfilter.Match(fieldName);

                table = match.Groups["table"].Value;
                if (table == string.Empty) return criteriaRoot;

                fieldName = match.Groups["field"].Value;
                return SafeGetCriteriaFromJoined(table, criteriaRoot);
            }
        }

        /// <summary>
        /// Lookup and null filters are handled before the column type is read. For the rest, the
        /// filter's class has to fit the DbType, otherwise the cast throws InvalidCastException.
        /// </summary>
        private static ICriterion BuildExpression(CustomFilterItem fieldFilter, string fieldName)
        {
            if (fieldFilter is LookupFieldFilter)
                return BuildLookupExpression((LookupFieldFilter)fieldFilter);

            if (fieldFilter is NullFieldFilter)
                return BuildNullExpression((NullFieldFilter)fieldFilter, fieldName);

            FFilterItemSpec spec = ((FFilterItemSpec)fieldFilter.Specification);

            SqlDbType type = spec.map.DbType;
            switch (type)
            {
                case SqlDbType.Char:
                case SqlDbType.NText:
                case SqlDbType.NVarChar:
                case SqlDbType.Text:
                case SqlDbType.VarChar:
                    StringFieldFilter strFilter = (StringFieldFilter)fieldFilter;
                    return BuildStringExpression(strFilter.CompareStringVariant, fieldName, strFilter.ValueToCompareWith);
                case SqlDbType.Bit:
                    BooleanFieldFilter boolFilter = (BooleanFieldFilter)fieldFilter;
                    return Restrictions.Eq(fieldName, boolFilter.ValueToCompareWith);
                case SqlDbType.DateTime:
                    DateTimeFieldFilter dateFilter = (DateTimeFieldFilter)fieldFilter;
                    // Both dates lose their time of day, and a date flagged as current takes
                    // DFISpec.TimeProvider.Now.
                    DateTime date1 = (dateFilter.Date1IsCurrent) ? DFISpec.TimeProvider.Now : dateFilter.Date1;
                    DateTime date1Dt = date1.Date;
                    DateTime date2 = (dateFilter.Date2IsCurrent) ? DFISpec.TimeProvider.Now : dateFilter.Date2;
                    DateTime date2Dt = date2.Date;
                    return BuildDateTimeExpression(dateFilter.CompareDateVariant, fieldName, new DateTime[] { date1Dt, date2Dt });
                case SqlDbType.BigInt:
                    NumberFieldFilter longFilter = (NumberFieldFilter)fieldFilter;
                    return BuildNumberExpression(longFilter.CompareNumberVariant, fieldName,
                        new long[] { (long)longFilter.ValueToCompareWith, (long)longFilter.Value2ToCompareWith });
                case SqlDbType.Int:
                case SqlDbType.Money:
                case SqlDbType.TinyInt:
                    // Only Int values are converted to Int32; Money and TinyInt are compared as
                    // decimal.
                    NumberFieldFilter numberFilter = (NumberFieldFilter)fieldFilter;
                    return BuildNumberExpression(numberFilter.CompareNumberVariant, fieldName,
                        new decimal[] { numberFilter.ValueToCompareWith, numberFilter.Value2ToCompareWith }, type == SqlDbType.Int);
                default:
                    throw new InvalidOperationException(
                        string.Format("Can't get user data: i do not know what to do with the parameter type '{0}' (name {1})",
                        type, fieldName)
                        );
            }
        }

        private static ICriterion BuildStringExpression(CompareStringVariants compare, string fieldName, string valueStr)
        {
            if (compare == CompareStringVariants.Equal)
                return Restrictions.Eq(fieldName, valueStr);
            // Escapes a literal [, % and _ in the bracket syntax used by SQL Server and Jet LIKE;
            // the [ goes first so the brackets added after it are not escaped again.
            string checkedStr = valueStr.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
            // E.g. "a_b" gives "a[_]b%" for StartWith, "%a[_]b" for EndWith and "%a[_]b%" for any
            // other non-Equal variant.
            string value = string.Format("{0}{1}{2}",
                    (compare == CompareStringVariants.StartWith ? string.Empty : "%"),
                    checkedStr,
                    (compare == CompareStringVariants.EndWith ? string.Empty : "%"));
            return new LikeExpression(fieldName, value);
        }

        private static ICriterion BuildNumberExpression(
            CompareNumberVariants compare, string fieldName, long[] values)
        {
            object n1 = values[0];
            object n2 = values[1];
            return BuildNumberExpression(compare, fieldName, n1, n2);
        }

        /// <summary>
        /// Decimal.ToInt32 drops the fraction toward zero, e.g. 3.7 becomes 3, and throws
        /// OverflowException outside the Int32 range.
        /// </summary>
        private static ICriterion BuildNumberExpression(
            CompareNumberVariants compare, string fieldName, decimal[] values, bool isInt)
        {
            object n1, n2;
            if (isInt)
            {
                n1 = Decimal.ToInt32(values[0]);
                n2 = Decimal.ToInt32(values[1]);
            }
            else
            {
                n1 = values[0];
                n2 = values[1];
            }

            return BuildNumberExpression(compare, fieldName, n1, n2);
        }

        /// <summary>
        /// n2 is read only for Interval, which includes both ends; a variant with no case of its
        /// own becomes a not-equal test.
        /// </summary>
        private static ICriterion BuildNumberExpression(
            CompareNumberVariants compare, string fieldName, object n1, object n2)
        {
            switch (compare)
            {
                case CompareNumberVariants.Equal:
                    return Restrictions.Eq(fieldName, n1);
                case CompareNumberVariants.Interval:
                    Conjunction conj = Restrictions.Conjunction();
                    conj.Add(Restrictions.Ge(fieldName, n1));
                    conj.Add(Restrictions.Le(fieldName, n2));
                    return conj;
                case CompareNumberVariants.Less:
                    return Restrictions.Lt(fieldName, n1);
                case CompareNumberVariants.LessOrEqual:
                    return Restrictions.Le(fieldName, n1);
                case CompareNumberVariants.More:
                    return Restrictions.Gt(fieldName, n1);
                case CompareNumberVariants.MoreOrEqual:
                    return Restrictions.Ge(fieldName, n1);
                default:
                    return Restrictions.Not(Restrictions.Eq(fieldName, n1));
            }

        }

        /// <summary>
        /// With both dates at midnight, Interval includes only the first instant of the second
        /// date, so a later value on that day falls outside the range.
        /// </summary>
        private static ICriterion BuildDateTimeExpression(CompareDateVariants compare, string fieldName, DateTime[] values)
        {
            DateTime? date1 = values[0];
            DateTime? date2 = values[1];
            switch (compare)
            {
                case CompareDateVariants.Equal:
                    return Restrictions.Eq(fieldName, date1);
                case CompareDateVariants.Interval:
                    return Restrictions.Between(fieldName, date1, date2);
                case CompareDateVariants.LessEqual:
                    // The default (MoreEqual) uses Ge, so the boundary date itself is included.
                    return Restrictions.Le(fieldName, date1);
                default:
                    return Restrictions.Ge(fieldName, date1);
            }

        }

        /// <summary>
        /// ORs one equality per selected value, each mapped by the lookup spec's GetMemberToSelect.
        /// The value is parsed through its string form to Int32 for TinyInt and Int columns, or to
        /// byte for Binary ones. The property name comes from the spec's FieldName, not from
        /// CheckSubFilter.
        /// </summary>
        private static ICriterion BuildLookupExpression(LookupFieldFilter fieldFilter)
        {
            Disjunction disj = new Disjunction();
            ILookupSpec lookupSpec = ((ALookupFISpec)fieldFilter.Specification).LookupSpec;

            object dsmember = null;
            SqlDbType type = ((FFilterItemSpec)((ALookupFISpec)fieldFilter.Specification)).map.DbType;
            foreach (object fieldValue in fieldFilter.ValuesToCompareWith)
            {
                dsmember = lookupSpec.GetMemberToSelect(fieldValue);

                if (type == SqlDbType.TinyInt || type == SqlDbType.Int)
                    dsmember = Int32.Parse(dsmember.ToString());
                else if (type == SqlDbType.Binary)
                    dsmember = byte.Parse(dsmember.ToString());

                disj.Add(Restrictions.Eq(((FFilterItemSpec)((ALookupFISpec)fieldFilter.Specification)).FieldName, dsmember));
            }

            return disj;
        }

        /// <summary>
        /// ANDs a match on the custom field's name column, added only when CustomFieldId is set,
        /// with the string comparison on its value column.
        /// </summary>
        private static ICriterion BuildCustomExpression(CustomFieldFilter fieldFilter)
        {
            CustomFieldSpec spec = (CustomFieldSpec)fieldFilter.Specification;

            Conjunction conj = new Conjunction();
            if (fieldFilter.CustomFieldId != null)
            {
                conj.Add(Restrictions.Eq(spec.Field_Name.Name, fieldFilter.CustomFieldId.PrepareSQLData()));
            }
            conj.Add(BuildStringExpression(fieldFilter.CompareStringVariant, spec.Field_Value.Name, fieldFilter.ValueToCompareWith));
            return conj;
        }

        /// <summary>
        /// True asks for IS NULL, false for IS NOT NULL.
        /// </summary>
        private static ICriterion BuildNullExpression(NullFieldFilter fieldFilter, string fieldName)
        {
            if (fieldFilter.ValueToCompareWith)
                return new NullExpression(fieldName);
            else
                return new NotNullExpression(fieldName);
        }

        private static CriteriaItem SafeGetCriteriaFromJoined(string tableName, CriteriaItem criteriaItemRoot)
        {
            return SafeGetCriteriaFromJoined(tableName, criteriaItemRoot, string.Empty);
        }

        /// <summary>
        /// Reuses the child already stored under tableName; otherwise, when no path is given, asks
        /// the delegate for the path from the parent's table. An empty path leaves the restriction
        /// on the parent. A found path adds a left outer join aliased as parent table plus
        /// tableName, e.g. "PersonAddress", stored under tableName.
        /// </summary>
        private static CriteriaItem SafeGetCriteriaFromJoined(
            string tableName, CriteriaItem criteriaItemRoot, string associationPath)
        {
            CriteriaItem subCriterion = criteriaItemRoot.GetSubCriterion(tableName);

            if (subCriterion != null) return subCriterion;

            if (associationPath == string.Empty)
            {
                associationPath = GetPropertyName(tableName, criteriaItemRoot.TableName);
            }
            if (associationPath == string.Empty) return criteriaItemRoot;

            DetachedCriteria criteria = criteriaItemRoot.Original;
            criteria.SetFetchMode(associationPath, FetchMode.Join);
            DetachedCriteria subCriteria = criteria.CreateCriteria(associationPath, criteriaItemRoot.TableName + tableName, JoinType.LeftOuterJoin);
            return criteriaItemRoot.AddSubCriteria(subCriteria, tableName);
        }

        /// <summary>
        /// Init has to have been called first, since the delegate is invoked without a null check.
        /// </summary>
        private static string GetPropertyName(string tableName, string tableNameRoot)
        {
            return _getPropertyName(tableName, tableNameRoot);
        }

        /// <summary>
        /// Creates a left-join alias keyed by root plus path without dots and records it in
        /// aliases, so a second call with the same pair does nothing.
        /// </summary>
        private static void SafeAddAlias(string tableRoot, string tableToAlias, Hashtable aliases, DetachedCriteria criteria)
        {
            string key = string.Format("{0}{1}", tableRoot, tableToAlias).Replace(".", "");
            if (aliases[key] != null) return;
            criteria.CreateAlias(tableToAlias, key, JoinType.LeftOuterJoin);
            aliases.Add(key, key);
        }

        /// <summary>
        /// Adds % wildcards for Like, EndWith and StartWith without escaping the value; other
        /// variants return it unchanged.
        /// </summary>
        private static string GetStringValue(CompareStringVariants compareVariant, string value)
        {
            switch (compareVariant)
            {
                case CompareStringVariants.Like:
                    return string.Format("%{0}%", value);
                case CompareStringVariants.EndWith:
                    return string.Format("%{0}", value);
                case CompareStringVariants.StartWith:
                    return string.Format("{0}%", value);
                default:
                    return value;
            }
        }
    }
}
