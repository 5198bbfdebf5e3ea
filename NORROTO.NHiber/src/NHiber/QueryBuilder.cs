/*
 * Turns a filter specification into an NHibernate DetachedCriteria for an entity type. Plain
 * top-level filters become restrictions on the root. Sub-filters go through
 * BuildSubFilterCriteria, which opens or reuses a left outer join under a generated alias. It then
 * recurses through the object overload of AddExpression, so nested sub-filters join from their
 * parent's alias. The CustomFilterItem overload qualifies the field with the alias, and
 * BuildExpression picks a builder by filter class and SqlDbType. Every restriction goes on the
 * root criteria, so they all combine with AND.
 */
namespace NORROTO.NHiber
{
    using NORROTO.FO;
    using NHibernate.Criterion;
    using NHibernate.SqlCommand;
    using GALRIRIX.Commons;
    using GALRIRIX.Filters.Common;
    using GALRIRIX.Filters.Interface;
    using GALRIRIX.Filters.InterfaceNhibernate;
    using System;
    using System.Collections;
    using System.Data;

    public class QueryBuilder
    {
        /// <summary>
        /// Wraps a criteria with a table name and child items keyed by association path.
        /// AddSubCriteria uses Hashtable.Add, so a repeated path throws ArgumentException.
        /// GetSubCriterion returns null for an unknown name, as the Hashtable indexer does.
        /// </summary>
        private class CriteriaItem
        {
            #region fields
            private DetachedCriteria _original;
            private Hashtable _subCriteria = new Hashtable();
            private string _tableName = string.Empty;
            #endregion

            #region props
            public DetachedCriteria Original
            {
                get { return this._original; }
            }

            public string TableName
            {
                get { return this._tableName; }
            }
            #endregion

            #region methods
            public CriteriaItem(DetachedCriteria criteria, string tableName)
            {
                this._original = criteria;
                this._tableName = tableName;
            }

            public CriteriaItem AddSubCriteria(DetachedCriteria criteria, string associationPath)
            {
                CriteriaItem result = new CriteriaItem(criteria, associationPath);
                this._subCriteria.Add(associationPath, result);
                return result;
            }

            public CriteriaItem GetSubCriterion(string tableName)
            {
                return this._subCriteria[tableName] as CriteriaItem;
            }
            #endregion
        }

        #region methods
        /// <summary>
        /// A null spec or null filter yields a criteria for the type with no restrictions, which
        /// matches every row.
        /// </summary>
        public static DetachedCriteria BuildDetachedCriteria(QuerySpecificator spec, Type type, string tableNameRoot,
            IList requiredJoins)
        {
            DetachedCriteria result = DetachedCriteria.For(type);
            if (spec == null || spec.Filter == null)
            {
                return result;
            }

            foreach (object obj in spec.Filter.FieldFilters)
            {
                if (obj is SubFilterItem)
                {
                    SubNhFilterItem subFilter = (SubNhFilterItem)obj;

                    // A top-level sub-filter joins from the root, so it gets no parent property
                    // path and no parent alias.
                    BuildSubFilterCriteria(result, subFilter, null);
                }
                else
                {
                    // Any other item must be a CustomFilterItem; with no table name its field
                    // stays unqualified and refers to the root entity.
                    AddExpression(result, ((CustomFilterItem)obj), null);
                }                
            }
            return result;
        }

        /// <summary>
        /// Builds a join alias for the sub-filter, makes sure the join exists, then hands the inner
        /// filter back to AddExpression under that alias. parentAlias is null at the top level and
        /// holds the enclosing alias when nested.
        /// </summary>
        private static void BuildSubFilterCriteria(DetachedCriteria criteria, SubNhFilterItem subFilter,
            string rootPropertyName, string parentAlias = null)
        {
            string key = string.Empty;

            // The table part of the alias comes from the inner filter: its first mandatory table
            // when it is itself a sub-filter, else the table named in its spec.
            if (subFilter.OriginalBase is SubFilterItem)
            {
                Hashtable mandatoryTables = new Hashtable();
                subFilter.OriginalBase.GetMandatoryTables(mandatoryTables);

                IEnumerator enumerator = mandatoryTables.Keys.GetEnumerator();
                // Hashtable key order is not defined, so with several mandatory tables any one may
                // be taken. With none, Current throws InvalidOperationException.
                enumerator.MoveNext();

                key = enumerator.Current.ToString();
            }
            else
            {
                FFilterItemSpec filterItemSpec = (FFilterItemSpec)(((CustomFilterItem)subFilter).Specification);
                key = filterItemSpec.TableName;
            }


            ArrayList parts = new ArrayList();
            // Only the first from-part is used as the association property name.
            subFilter.GetFromParts(parts, 0);
            string propertyName = parts[0].ToString();
            propertyName = string.IsNullOrEmpty(rootPropertyName) ?
                propertyName : string.Format("{0}.{1}", rootPropertyName, propertyName);
            // Example: rootPropertyName null, first part Client, table Members gives propertyName
            // Client and key Client_Members. A nested part Address with table Streets then gives
            // Client.Address and Client_Address_Streets.
            key = string.Format("{0}_{1}", propertyName.Replace('.', '_'), key);
            // Aliases are lowercased, here client_members. Finding one means an earlier filter
            // already joined this path, so two filters on one association share a single join.
            DetachedCriteria subCriteria = criteria.GetCriteriaByAlias(key.ToLower());
            if (subCriteria == null)
            {
                // A left outer join keeps root rows that have no associated row. The inner
                // restriction still decides whether they match.
                // A nested association is joined from its parent's alias (NHibernate joins no dotted path).
                subCriteria = criteria.CreateCriteria(parentAlias == null ? propertyName : parentAlias + "." + parts[0], key.ToLower(), JoinType.LeftOuterJoin);
            }

            // The inner filter is added to the root criteria, not to subCriteria; its fields are
            // reached through the alias key passed as tableName.
            AddExpression(criteria, (object)subFilter.OriginalBase, propertyName, key);
        }

        private static void AddExpression(DetachedCriteria criteria, object fieldFilter,
            string rootPropertyName, string tableName)
        {
            if (fieldFilter is SubFilterItem)
            {
                SubNhFilterItem subFilter = (SubNhFilterItem)fieldFilter;
                // tableName here is the enclosing alias; lowering it again matches the lowercased
                // alias created for that join.
                BuildSubFilterCriteria(criteria, subFilter, rootPropertyName, tableName.ToLower());
            }
            else
            {
                // A non-sub-filter becomes a restriction whose field is qualified by the alias.
                AddExpression(criteria, (CustomFilterItem)fieldFilter, tableName);
            }
        }

        /// <summary>
        /// Only filters whose spec is FFilterItemSpec get a qualified name such as
        /// client_members.Name. Other INhibernateFilter items change the criteria themselves, and
        /// any other filter adds nothing.
        /// </summary>
        private static void AddExpression(DetachedCriteria criteria, CustomFilterItem fieldFilter, string tableName)
        {
            if (fieldFilter.Specification is FFilterItemSpec)
            {
                FFilterItemSpec filterItemSpec = (FFilterItemSpec)fieldFilter.Specification;
                string fieldName = string.IsNullOrEmpty(tableName) ?
                    filterItemSpec.FieldName : string.Format("{0}.{1}", tableName.ToLower(), filterItemSpec.FieldName);

                criteria.Add(BuildExpression(fieldFilter, fieldName));
            }
            else if (fieldFilter is INhibernateFilter)
            {
                ((INhibernateFilter)fieldFilter).PrepareCriteria(criteria, null);
            }
        }

        private static ICriterion BuildExpression(CustomFilterItem fieldFilter, string fieldName)
        {
            // Lookup, null and not-null filters are matched by class before the column type is
            // read. Every other filter is chosen by the spec's SqlDbType and cast to the class
            // that type implies, so a mismatched pair throws InvalidCastException.
            if (fieldFilter is LookupFieldFilter)
            {
                return BuildLookupExpression((LookupFieldFilter)fieldFilter);
            }

            if (fieldFilter is NullFieldFilter)
            {
                return BuildNullExpression((NullFieldFilter)fieldFilter, fieldName);
            }

            if (fieldFilter is NotNullFieldFilter)
            {
                return BuildNotNullExpression((NotNullFieldFilter)fieldFilter, fieldName);
            }

            IFFilterItemSpec spec = (IFFilterItemSpec)fieldFilter.Specification;
            SqlDbType type = spec.DbType;
            switch (type)
            {
                case SqlDbType.Char:
                case SqlDbType.NText:
                case SqlDbType.NVarChar:
                case SqlDbType.VarChar:
                    StringFieldFilter stringFieldFilter = (StringFieldFilter)fieldFilter;
                    return BuildStringExpression(stringFieldFilter.CompareStringVariant,
                        fieldName, stringFieldFilter.ValueToCompareWith);

                case SqlDbType.Bit:

                    BooleanFieldFilter booleanFieldFilter = (BooleanFieldFilter)fieldFilter;
                    return Expression.Eq(fieldName, booleanFieldFilter.ValueToCompareWith);

                case SqlDbType.DateTime:

                    // Dates are cut to midnight. A flag set to current uses
                    // DFISpec.TimeProvider.Now instead of the stored date.
                    DateTimeFieldFilter dateTimeFieldFilter = (DateTimeFieldFilter)fieldFilter;
                    DateTime date1TimeFrom = dateTimeFieldFilter.Date1IsCurrent ?
                        DFISpec.TimeProvider.Now : dateTimeFieldFilter.Date1;

                    DateTime dateTimeFrom = date1TimeFrom.Date;

                    DateTime date2TimeFrom = dateTimeFieldFilter.Date2IsCurrent ?
                        DFISpec.TimeProvider.Now : dateTimeFieldFilter.Date2;

                    DateTime dateTimeTo = date2TimeFrom.Date;

                    return BuildDateTimeExpression(dateTimeFieldFilter.CompareDateVariant, fieldName,
                        new DateTime[] { dateTimeFrom, dateTimeTo });                                        

                case SqlDbType.Int:                    
                case SqlDbType.Money:
                case SqlDbType.SmallInt:
                    
                    NumberFieldFilter numberFieldFilter = (NumberFieldFilter)fieldFilter;
                    return BuildNumberExpression(numberFieldFilter.CompareNumberVariant, fieldName,
                        new decimal[] { numberFieldFilter.ValueToCompareWith, numberFieldFilter.Value2ToCompareWith }, type);
                
                // A binary column is compared for equality with bytes made from the filter's
                // string value.
                case SqlDbType.Binary:
                    return Expression.Eq(fieldName, StringUtility.ToByteArray(
                        ((StringFieldFilter)fieldFilter).ValueToCompareWith));
            }
            // Any SqlDbType without a case, for example Float, throws here.
            throw new InvalidOperationException(string.Format("Can't get user data: i do not know what to do with the parameter type '{0}' (name {1})", type, fieldName));
        }

        private static ICriterion BuildStringExpression(CompareStringVariants compare, string fieldName, string valueStr)
        {
            // Equal compares the raw value with no escaping; the other variants become a LIKE
            // pattern.
            if (compare == CompareStringVariants.Equal)
            {
                return Expression.Eq(fieldName, valueStr);
            }
            // Escapes LIKE wildcards in bracket form. [ goes first so the brackets added for % and
            // _ are not escaped again. Example: 5%_a becomes 5[%][_]a.
            string value = valueStr.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");

            // StartWith adds % only at the end, EndWith only at the front, and any other variant
            // on both sides. So 5[%][_]a in a contains search becomes %5[%][_]a%.
            value = string.Format("{0}{1}{2}", 
                compare == CompareStringVariants.StartWith ? string.Empty : "%", value,
                compare == CompareStringVariants.EndWith ? string.Empty : "%");

            return new LikeExpression(fieldName, value);
        }

        private static ICriterion BuildNumberExpression(CompareNumberVariants compare, string fieldName, decimal[] values,
            SqlDbType type)
        {
            object value, value2;
            // Both values are converted even when only the first is used. decimal.ToInt32 and
            // ToInt16 drop the fraction, so 2.9 becomes 2, and throw OverflowException outside the
            // target range. Any other type, Money included, becomes a double.
            if (type == SqlDbType.Int)
            {
                value = decimal.ToInt32(values[0]);
                value2 = decimal.ToInt32(values[1]);
            }
            else if (type == SqlDbType.SmallInt)
            {
                value = decimal.ToInt16(values[0]);
                value2 = decimal.ToInt16(values[1]);
            }
            else
            {
                value = Convert.ToDouble(values[0]);
                value2 = Convert.ToDouble(values[1]);
            }

            switch (compare)
            {
                case CompareNumberVariants.Equal:
                    return Expression.Eq(fieldName, value);
                // Interval includes both bounds: value <= field <= value2.
                case CompareNumberVariants.Interval:

                    Conjunction cjan = Restrictions.Conjunction();
                    cjan.Add(Expression.Ge(fieldName, value));
                    cjan.Add(Expression.Le(fieldName, value2));

                    return cjan;
                case CompareNumberVariants.More:
                    return Expression.Gt(fieldName, value);
                case CompareNumberVariants.MoreOrEqual:
                    return Expression.Ge(fieldName, value);
                case CompareNumberVariants.Less:
                    return Expression.Lt(fieldName, value);
                case CompareNumberVariants.LessOrEqual:
                    return Expression.Le(fieldName, value);
                default:
                    // Any variant not listed above yields NOT (field = value).
                    return Expression.Not(Expression.Eq(fieldName, value));
            }
        }

        /// <summary>
        /// Only Equal and Interval use value2. LessEqual uses &lt;=. Any other variant produces &gt;= on
        /// the first date.
        /// </summary>
        private static ICriterion BuildDateTimeExpression(CompareDateVariants compare, string fieldName, DateTime[] values)
        {
            // The inputs are already cut to midnight, so Equal only matches stored values at
            // midnight. Between's upper bound is midnight of the second date, so a row at 15:30
            // that day falls outside it.
            DateTime? value = new DateTime?(values[0]);
            DateTime? value2 = new DateTime?(values[1]);

            switch (compare)
            {
                case CompareDateVariants.Equal:
                    return Expression.Eq(fieldName, value);
                case CompareDateVariants.Interval:
                    return Expression.Between(fieldName, value, value2);
                case CompareDateVariants.LessEqual:
                    return Expression.Le(fieldName, value);
            }
            return Expression.Ge(fieldName, value);
        }

        /// <summary>
        /// Builds an OR of equality tests, one per selected item, on the lookup spec's own
        /// FieldName rather than the alias-qualified name. Each item is mapped by GetMemberToSelect
        /// and parsed through its string form for Int, TinyInt and Binary columns. TinyInt and
        /// Binary both become a byte, so a value of 300 throws OverflowException.
        /// </summary>
        private static ICriterion BuildLookupExpression(LookupFieldFilter fieldFilter)
        {
            Disjunction disj = new Disjunction();
            ILookupSpec lookupSpec = ((ALookupFISpec)fieldFilter.Specification).LookupSpec;
            object value = null;
            SqlDbType dbType = ((IFFilterItemSpec)fieldFilter.Specification).DbType;

            foreach (object item in fieldFilter.ValuesToCompareWith)
            {
                value = lookupSpec.GetMemberToSelect(item);
                if (dbType == SqlDbType.Int)
                {
                    value = int.Parse(value.ToString());
                }
                else if (dbType == SqlDbType.TinyInt)
                {
                    value = byte.Parse(value.ToString());
                }
                else if (dbType == SqlDbType.Binary)
                {
                    value = byte.Parse(value.ToString());
                }
                disj.Add(Expression.Eq(((ALookupFISpec)fieldFilter.Specification).FieldName, value));
            }
            return disj;
        }

        private static ICriterion BuildNullExpression(NullFieldFilter fieldFilter, string fieldName)
        {
            // True asks for IS NULL and false for IS NOT NULL; BuildNotNullExpression below is the
            // mirror image.
            if (fieldFilter.ValueToCompareWith)
            {
                return new NullExpression(fieldName);
            }

            return new NotNullExpression(fieldName);
        }

        private static ICriterion BuildNotNullExpression(NotNullFieldFilter fieldFilter, string fieldName)
        {
            if (fieldFilter.ValueToCompareWith)
            {
                return Expression.IsNotNull(fieldName);
            }

            return Expression.IsNull(fieldName);
        }
        #endregion
    }
}
