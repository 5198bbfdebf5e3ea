/*
 * Builds NHibernate criteria that limit group queries to top-level groups or to the children of
 * given parent groups. Each spec class is a factory that carries a title, registers the
 * ClientGroupFO table as mandatory and creates its paired filter item. Each filter item takes its
 * title, id and tables from that spec. The text-SQL hooks (description, where condition,
 * parameters) are left empty, so each item adds its restriction only through PrepareCriteria on a
 * DetachedCriteria. The child filters match a row either by id_ParentGroup against the parent's
 * id_Group string or by a raw SQL test of the ParentGroup column against the parent's GUID. Clone
 * keeps the same spec and group references and copies IsFilled.
 */
using System;
using System.Collections;
using System.Text;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Controls;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Common;

using NHibernate;
using NHibernate.Criterion;

namespace NORROTO.FO
{
    /// <summary>
    /// Spec for the filter that keeps only groups with no parent. It has no value editor and
    /// carries nothing but its title.
    /// </summary>
    [Serializable]


    public class UpperLevelSpec : FilterItemSpec
    {
        public UpperLevelSpec(FilterItemsSpecs specs, string title)
            : base(specs)
        {
            this.title = title;
        }

        /// <summary>
        /// Set once by the constructor and read through Title, which each created filter also uses
        /// as its id.
        /// </summary>
        string title = String.Empty;

        public override IFilterItem CreateField()
        {
            return new UpperLevelFilter(this);
        }

        public override IFieldValueEditor CreateEditor(object home)
        {
            return null;
        }

        string parentObject = string.Empty;
        

        public override string Title
        {
            get
            {
                return title;
            }
        }



        /// <summary>
        /// Registers the group table with its name as both key and value. The ContainsKey check
        /// keeps Hashtable.Add from throwing ArgumentException when another item has already added
        /// the same table.
        /// </summary>
        public override void GetMandatoryTables(Hashtable TableNames)
        {
            string table_name = ClientGroupFO.F.TableName;
            if (!TableNames.ContainsKey(table_name))
                TableNames.Add(table_name, table_name);
        }

        


    }



    /// <summary>
    /// Filter item with no value of its own: it holds only its spec, and PrepareCriteria limits
    /// results to parentless groups.
    /// </summary>
    [Serializable]
    public  class UpperLevelFilter : CustomFilterItem, INhibernateFilter
    {
        public override string Title
        {
            get
            {
                return Specification.Title;
            }
            // Any assignment is discarded, so the title always follows the spec.
            set
            {
                return;
            }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        UpperLevelSpec fieldSpec;

        public override FilterItemSpec Specification
        {
            get
            {
                return fieldSpec;
            }
        }

        /// <summary>
        /// The id is the spec title, so items built from specs with equal titles get equal ids.
        /// </summary>
        public override string id
        {
            get
            {
                return Specification.Title;
            }
        }

        public UpperLevelFilter(UpperLevelSpec fieldSpec)
        {
            this.fieldSpec = fieldSpec;
        }

        public override void PrepareDescription(StringBuilder text)
        {
            
        }

        

        public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
        {
            
        }

        public override void PrepareParameters(int number, Hashtable parameters)
        {
            
        }

        public override void PrepareParameters(int number, ArrayList parameters)
        {
            
        }

        public  void PrepareCriteria(DetachedCriteria criteria, string parentAlias)
        {
            // Adds (id_ParentGroup = '' OR id_ParentGroup IS NULL) AND ParentGroup IS NULL. A row
            // counts as top level only when its string parent id is blank and its ParentGroup
            // reference is also null.
            criteria.Add(Restrictions.And(Restrictions.Or(Restrictions.Eq("id_ParentGroup", String.Empty), Restrictions.IsNull("id_ParentGroup")), Restrictions.IsNull("ParentGroup")));
        }

        public override object Clone()
        {
 	        // The clone shares the same spec instance and keeps the IsFilled state.
 	        return new UpperLevelFilter(this.fieldSpec) {IsFilled = this.IsFilled};
        }

    }


    /// <summary>
    /// Spec for the filter that keeps the children of one parent group. The parent is passed to
    /// CreateField and is not stored in the spec.
    /// </summary>
    [Serializable]
    public class ChildGroupSpec : FilterItemSpec
    {
        public ChildGroupSpec(FilterItemsSpecs specs, string title)
            : base(specs)
        {
            this.title = title;
        }

        string title = String.Empty;

        public IFilterItem CreateField(IGroupBase parentGroup)
        {
            return new ChildGroupFilter(this, parentGroup);
        }
        
        public override IFilterItem CreateField()
        {
            // Creates an item with no parent, so its PrepareCriteria adds nothing.
            return new ChildGroupFilter(this, null);
        }

        public override IFieldValueEditor CreateEditor(object home)
        {
            return null;
        }

        public override string Title
        {
            get
            {
                return title;
            }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            string table_name = ClientGroupFO.F.TableName;
            if (!TableNames.ContainsKey(table_name))
                TableNames.Add(table_name, table_name);
        }
    }



    /// <summary>
    /// Filter that restricts results to rows whose parent is parentGroup, which may be a client
    /// group or a letter group.
    /// </summary>
    [Serializable]
    public class ChildGroupFilter : CustomFilterItem, INhibernateFilter
    {
        public override string Title
        {
            get
            {
                return Specification.Title;
            }
            set
            {
                return;
            }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        ChildGroupSpec fieldSpec;

        /// <summary>
        /// May be null, and then PrepareCriteria leaves the criteria unchanged.
        /// </summary>
        IGroupBase parentGroup;

        public override FilterItemSpec Specification
        {
            get
            {
                return fieldSpec;
            }
        }

        public override string id
        {
            get
            {
                return Specification.Title;
            }
        }

        public ChildGroupFilter(ChildGroupSpec fieldSpec, IGroupBase parentGroup)
        {
            
            this.fieldSpec = fieldSpec;
            this.parentGroup = parentGroup;
        }

        public override void PrepareDescription(StringBuilder text)
        {

        }



        public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
        {

        }

        public override void PrepareParameters(int number, Hashtable parameters)
        {

        }

        public override void PrepareParameters(int number, ArrayList parameters)
        {

        }

        public void PrepareCriteria(DetachedCriteria criteria, string parentAlias)
        {
			// With no parent group, no restriction is added.
			if (parentGroup != null)
			{
				// A ClientGroup is read through IClientGroupProxy. Any other group is cast to
				// ILetterGroupProxy, and the cast throws InvalidCastException if the object does
				// not implement it.
				Guid groupId = (parentGroup is NORROTO.NHiber.ClientGroup) ?
					((NORROTO.NHiber.IClientGroupProxy)parentGroup).ClientGroupId :
					((NORROTO.NHiber.ILetterGroupProxy)parentGroup).LetterGroupId;

				// When the parent has no id_Group string, only the GUID test is used. Otherwise a
				// row matches by either test. Example: with id_Group "G1", the restriction is
				// id_ParentGroup = 'G1' OR ParentGroup={guid}.
				if (parentGroup.id_Group == String.Empty || parentGroup.id_Group == null)
				{
					// The GUID is written in its default hyphenated form inside braces. The text
					// goes to the database as is, so ParentGroup here is read as SQL, not as a
					// mapped property name.
					criteria.Add(Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}")));
				}
				else
				{
					criteria.Add(Restrictions.Or(Restrictions.Eq("id_ParentGroup", parentGroup.id_Group),
						Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}"))));
				}
			}
        }


        public override object Clone()
        {
            // The clone shares the parent group reference with the original.
            return new ChildGroupFilter(this.fieldSpec, this.parentGroup) { IsFilled = this.IsFilled};
        }

    }

    /// <summary>
    /// Spec for a filter over two optional parents, an outgoing group and a letter group, both
    /// supplied to CreateField.
    /// </summary>
    [Serializable]
    public class UpperLevelOutcomingGroupSpec : FilterItemSpec
    {
        public UpperLevelOutcomingGroupSpec(FilterItemsSpecs specs, string title)
            : base(specs)
        {
            this.title = title;
        }

        string title = String.Empty;

        public IFilterItem CreateField(ILetterGroup outcomingGroup, ILetterGroup letterGroup)
        {
            return new UpperLevelOutcomingGroupFilter(this, outcomingGroup, letterGroup);
        }

        public override IFilterItem CreateField()
        {
            // With both groups null, the created item adds no restriction.
            return new UpperLevelOutcomingGroupFilter(this, null, null);
        }

        public override IFieldValueEditor CreateEditor(object home)
        {
            return null;
        }

        public override string Title
        {
            get
            {
                return title;
            }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            string table_name = ClientGroupFO.F.TableName;
            if (!TableNames.ContainsKey(table_name))
                TableNames.Add(table_name, table_name);
        }




    }



    /// <summary>
    /// Holds two optional parent groups and matches children of either one. Extra id_System
    /// exclusions apply only on the letter-group side.
    /// </summary>
    [Serializable]
    public class UpperLevelOutcomingGroupFilter : CustomFilterItem, INhibernateFilter
    {
        public override string Title
        {
            get
            {
                return Specification.Title;
            }
            set
            {
                return;
            }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        UpperLevelOutcomingGroupSpec fieldSpec;
        /// <summary>
        /// Either group may be null. PrepareCriteria then uses only the other one, or neither.
        /// </summary>
        ILetterGroup outcomingGroup;
        ILetterGroup letterGroup;

        public override FilterItemSpec Specification
        {
            get
            {
                return fieldSpec;
            }
        }

        public override string id
        {
            get
            {
                return Specification.Title;
            }
        }

        public UpperLevelOutcomingGroupFilter(UpperLevelOutcomingGroupSpec fieldSpec, ILetterGroup outcomingGroup, ILetterGroup letterGroup)
        {
            this.fieldSpec = fieldSpec;
            this.outcomingGroup = outcomingGroup;
            this.letterGroup = letterGroup;
        }

        public override void PrepareDescription(StringBuilder text)
        {

        }



        public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
        {

        }

        public override void PrepareParameters(int number, Hashtable parameters)
        {

        }

        public override void PrepareParameters(int number, ArrayList parameters)
        {

        }

        /// <summary>
        /// Each helper returns null when its group is null. A null branch is skipped, and with both
        /// groups null no restriction is added.
        /// </summary>
        public  void PrepareCriteria(DetachedCriteria criteria, string parentAlias)
        {
            ICriterion outcoming = CriteriaOutcomingParentGroup();
            ICriterion letter = CriteriaLetterParentGroup();
            // When both branches exist they are OR-ed, so a row needs to satisfy only one of them.
            if (outcoming != null && letter != null)
                criteria.Add(Restrictions.Or(outcoming, letter));
            else if (outcoming != null || letter != null)
                criteria.Add(outcoming ?? letter);
        }

        /// <summary>
        /// Builds the same id_ParentGroup-or-GUID child test as ChildGroupFilter, but for
        /// outcomingGroup, and returns it instead of adding it.
        /// </summary>
        private ICriterion CriteriaOutcomingParentGroup()
        {
            if (outcomingGroup != null)
            {
                // The cast requires outcomingGroup to implement ILetterGroupProxy, or
                // InvalidCastException is thrown.
                Guid groupId = ((NORROTO.NHiber.ILetterGroupProxy)outcomingGroup).LetterGroupId;

                if (outcomingGroup.id_Group == String.Empty || outcomingGroup.id_Group == null)
                {
                    return Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}"));
                }
                else
                {
                    return Restrictions.Or(Restrictions.Eq("id_ParentGroup", outcomingGroup.id_Group),
                        Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}")));
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the child test for letterGroup and ANDs it with the id_System exclusions, so this
        /// branch is narrower than the outgoing one.
        /// </summary>
        private ICriterion CriteriaLetterParentGroup()
        {
            if (letterGroup != null)
            {
                ICriterion critera01 = null;

                Guid groupId = ((NORROTO.NHiber.ILetterGroupProxy)letterGroup).LetterGroupId;

                if (letterGroup.id_Group == String.Empty || letterGroup.id_Group == null)
                {
                    critera01 = Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}"));
                }
                else
                {
                    critera01 = Restrictions.Or(Restrictions.Eq("id_ParentGroup", letterGroup.id_Group),
                        Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}")));
                }

                // Excludes rows whose id_System is "c" or "b". Under SQL null rules, NOT
                // (id_System = value) is not true when id_System is null, so such rows fail this
                // test as well.
                ICriterion critera02 = Restrictions.And(Restrictions.Not(Restrictions.Eq("id_System", "c")),
                    Restrictions.Not(Restrictions.Eq("id_System", "b")));

                // Example: with an empty id_Group, the result is ParentGroup={guid} AND NOT
                // id_System = 'c' AND NOT id_System = 'b'.
                return Restrictions.And(critera01, critera02);
            }

            return null;
        }


        public override object Clone()
        {
 	        // Copies both group references and IsFilled, so the clone builds the same criteria.
 	        return new UpperLevelOutcomingGroupFilter(this.fieldSpec, this.outcomingGroup, this.letterGroup) { IsFilled = this.IsFilled};
        }

    }


    /// <summary>
    /// Spec for the incoming-group counterpart of UpperLevelOutcomingGroupSpec. It takes an
    /// incoming group and a letter group in CreateField.
    /// </summary>
    [Serializable]
    public class UpperLevelIncomingGroupSpec : FilterItemSpec
    {
        public UpperLevelIncomingGroupSpec(FilterItemsSpecs specs, string title)
            : base(specs)
        {
            this.title = title;
        }

        string title = String.Empty;

        public IFilterItem CreateField(ILetterGroup incomingGroup, ILetterGroup letterGroup)
        {
            return new UpperLevelIncomingGroupFilter(this, incomingGroup, letterGroup);
        }

        public override IFilterItem CreateField()
        {
            // With both groups null, the created item adds no restriction.
            return new UpperLevelIncomingGroupFilter(this, null, null);
        }

        public override IFieldValueEditor CreateEditor(object home)
        {
            return null;
        }

        public override string Title
        {
            get
            {
                return title;
            }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            string table_name = ClientGroupFO.F.TableName;
            if (!TableNames.ContainsKey(table_name))
                TableNames.Add(table_name, table_name);
        }




    }



    /// <summary>
    /// Same structure as UpperLevelOutcomingGroupFilter, except that the letter-group side excludes
    /// one more id_System value.
    /// </summary>
    [Serializable]
    public class UpperLevelIncomingGroupFilter : CustomFilterItem, INhibernateFilter
    {
        public override string Title
        {
            get
            {
                return Specification.Title;
            }
            set
            {
                return;
            }
        }

        public override void GetMandatoryTables(Hashtable TableNames)
        {
            Specification.GetMandatoryTables(TableNames);
        }

        UpperLevelIncomingGroupSpec fieldSpec;
        ILetterGroup incomingGroup;
        ILetterGroup letterGroup;

        public override FilterItemSpec Specification
        {
            get
            {
                return fieldSpec;
            }
        }

        public override string id
        {
            get
            {
                return Specification.Title;
            }
        }

        public UpperLevelIncomingGroupFilter(UpperLevelIncomingGroupSpec fieldSpec, ILetterGroup incomingGroup, ILetterGroup letterGroup)
        {
            this.fieldSpec = fieldSpec;
            this.incomingGroup = incomingGroup;
            this.letterGroup = letterGroup;
        }

        public override void PrepareDescription(StringBuilder text)
        {

        }



        public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
        {

        }

        public override void PrepareParameters(int number, Hashtable parameters)
        {

        }

        public override void PrepareParameters(int number, ArrayList parameters)
        {

        }

        /// <summary>
        /// Both helpers return null when their group is null. A null branch is skipped, and with
        /// both groups null no restriction is added.
        /// </summary>
        public void PrepareCriteria(DetachedCriteria criteria, string parentAlias)
        {
            // CriteriaOutcomingParentGroup in this class reads incomingGroup.
            ICriterion incoming = CriteriaOutcomingParentGroup();
            ICriterion letter = CriteriaLetterParentGroup();
            if (incoming != null && letter != null)
                criteria.Add(Restrictions.Or(incoming, letter));
            else if (incoming != null || letter != null)
                criteria.Add(incoming ?? letter);
        }

        /// <summary>
        /// Returns null when incomingGroup is null. Otherwise it returns the GUID test alone when
        /// id_Group is blank, or id_ParentGroup = id_Group OR the GUID test.
        /// </summary>
        private ICriterion CriteriaOutcomingParentGroup()
        {
            if (incomingGroup != null)
            {
                // The cast requires incomingGroup to implement ILetterGroupProxy.
                Guid groupId = ((NORROTO.NHiber.ILetterGroupProxy)incomingGroup).LetterGroupId;

                if (incomingGroup.id_Group == String.Empty || incomingGroup.id_Group == null)
                {
                    return Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}"));
                }
                else
                {
                    return Restrictions.Or(Restrictions.Eq("id_ParentGroup", incomingGroup.id_Group),
                        Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}")));
                }
            }

            return null;
        }

        private ICriterion CriteriaLetterParentGroup()
        {
            if (letterGroup != null)
            {
                ICriterion critera01 = null;

                Guid groupId = ((NORROTO.NHiber.ILetterGroupProxy)letterGroup).LetterGroupId;

                if (letterGroup.id_Group == String.Empty || letterGroup.id_Group == null)
                {
                    critera01 = Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}"));
                }
                else
                {
                    critera01 = Restrictions.Or(Restrictions.Eq("id_ParentGroup", letterGroup.id_Group),
                        Expression.Sql(String.Format("ParentGroup={0}", "{" + groupId + "}")));
                }

                // Nested ANDs require id_System to differ from "c", "b" and "j". A null id_System
                // fails these tests, as on the outgoing side.
                ICriterion critera02 = Restrictions.And(Restrictions.And(Restrictions.Not(Restrictions.Eq("id_System", "c")),
                    Restrictions.Not(Restrictions.Eq("id_System", "b"))), Restrictions.Not(Restrictions.Eq("id_System", "j")));

                // The parent test and the exclusions must both hold for a row to pass this branch.
                return Restrictions.And(critera01, critera02);
            }

            return null;
        }

        public override object Clone()
        {
            // Keeps both group references and IsFilled, so the clone produces identical criteria.
            return new UpperLevelIncomingGroupFilter(this.fieldSpec, this.incomingGroup, this.letterGroup) { IsFilled = this.IsFilled };
        }

    }




}
