/*
 * Defines the searchable fields for economic members and a custom name-search filter. Field specs
 * sit on a base spec set F. Legal-person and natural-person spec sets are chained to F, and
 * address sub-filters reuse AddressRussianFO.F. A second spec set, FInvisible, carries the id,
 * client-type and folder specs. The shared Instance registers three predefined filters, and the
 * static helpers build client-type filters and queries that go to Home.Instance.GetContragents.
 * NameForListSpec and NameForListFilter supply a title-only spec and a filter that matches
 * FullName with a LIKE pattern, fills SQL parameters and serializes itself.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Runtime.Serialization;

using NORROTO.NHiber;
using NORROTO.NHiber.FO;

using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Common.Controls;

using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Filters.Controls;

using NHibernate.Criterion;

namespace NORROTO.FO
{
	public class ContragentFO : BaseFO
	{
		private static GALRIRIX.Filters.InterfaceNhibernate.FilterItemsNhSpecs _F;
		public static GALRIRIX.Filters.InterfaceNhibernate.FilterItemsNhSpecs F
		{
			get
			{
				// Created on first access. The field-spec initializers below call F, so they all
				// register on this one instance.
				if (_F == null) _F = new FilterItemsNhSpecs("EconomicMember");
				return _F;
			}
		}

		/// <summary>
		/// This is a second, eagerly built spec set over the same entity name. The id, client-type,
		/// folder and type-list specs are registered here rather than on F, while the helpers below
		/// still build their filters over F.
		/// </summary>
		public static FilterItemsNhSpecs FInvisible = new FilterItemsNhSpecs("EconomicMember");

		public static GALRIRIX.Filters.InterfaceNhibernate.NFNhISpec ff_type =new GALRIRIX.Filters.InterfaceNhibernate.NFNhISpec(F, "em_type", "Тип контрагента", SqlDbType.SmallInt, GALRIRIX.Filters.Interface.NFISpec.NFISubFormat.Integer);
		public static SFNhISpec ff_fullname = new SFNhISpec(F, "FullName", "Имя в списке", SqlDbType.NVarChar, ":");
		public static SFNhISpec ff_INN = new SFNhISpec(F, "INN", "ИНН", SqlDbType.Char, "?");
		public static SFNhISpec ff_KPP = new SFNhISpec(F, "KPP", "КПП", SqlDbType.Char, "?");		
		public static SFNhISpec ff_OGRN = new SFNhISpec(F, "OGRN", "ОГРН", SqlDbType.Char, "?");	


		public static SFNhISpec ff_idclient = new SFNhISpec(FInvisible, "id_Client", "Идентификатор", SqlDbType.NVarChar, ":");
		public static SFNhISpec ff_clienttype = new SFNhISpec(FInvisible, "ClientType", "Тип абонента", SqlDbType.NVarChar, ":");


		public static NameForListSpec ff_NameForList = new NameForListSpec(F, "Имя в списке");

		private static GALRIRIX.Filters.InterfaceNhibernate.FilterItemsNhSpecs _FL;
		public static GALRIRIX.Filters.InterfaceNhibernate.FilterItemsNhSpecs FL {
			get {
				// Child spec set for "LegalPerson", linked to F and given its own caption. The
				// name specs that follow are registered on it.
				if (_FL == null) _FL = new FilterItemsNhSpecs("LegalPerson", F, "Юр.лицо");
				return _FL;
			}
		}
		public static SFNhISpec ff_name = new SFNhISpec(FL, "Name", "Полное название", SqlDbType.NVarChar, ":"); 
		public static SFNhISpec ff_shortname = new SFNhISpec(FL, "ShortName", "Сокращённое название", SqlDbType.NVarChar, ":");
		/// <summary>
		/// A single condition over either the Name or the ShortName column of the legal-person set.
		/// </summary>
		public static OrStringSpec ff_namelp = new OrStringSpec(FL, "Название или Сокращённое название", new string[]{"Name", "ShortName"}, "EconomicMember") ;

		private static GALRIRIX.Filters.InterfaceNhibernate.FilterItemsNhSpecs _FN;
		public static GALRIRIX.Filters.InterfaceNhibernate.FilterItemsNhSpecs FN{
			get{
				// Same pattern as FL, for "NaturalPerson".
				if (_FN == null) _FN = new FilterItemsNhSpecs("NaturalPerson", F, "Физ.лицо");
				return _FN;
			}
		}
		public static SFNhISpec ff_firstname = new SFNhISpec(FN, "FirstName", "Имя", SqlDbType.NVarChar, ":");
		public static SFNhISpec ff_lastname = new SFNhISpec(FN, "LastName", "Фамилия", SqlDbType.NVarChar, ":");
		public static SFNhISpec ff_middlename = new SFNhISpec(FN, "MiddleName", "Отчество", SqlDbType.NVarChar, ":");
		/// <summary>
		/// A single condition over any of the three name parts.
		/// </summary>
		public static OrStringSpec ff_namenp = new OrStringSpec(FN, "ФИО", new string[]{"FirstName", "LastName", "MiddleName"}, "EconomicMember") ;

		/// <summary>
		/// Address conditions are sub-filters: the address field specs from AddressRussianFO.F are
		/// applied under the LegalAddress or PostAddress property, typed as RussianAddress.
		/// </summary>
		public static GALRIRIX.Filters.InterfaceNhibernate.SubNhFilter ff_AddressLegal = new SubNhFilter(F, AddressRussianFO.F, "Юридический адрес", "LegalAddress", typeof(RussianAddress));
		public static GALRIRIX.Filters.InterfaceNhibernate.SubNhFilter ff_AddressPost = new SubNhFilter(F, AddressRussianFO.F, "Почтовый адрес", "PostAddress", typeof(RussianAddress));

		public static CurrentFolderSpec ff_ClientGroup = new CurrentFolderSpec(FInvisible, "EconomicMemberId", "Абоненты в группе");
		public static ClientTypeInListSpec ff_ClientType = new ClientTypeInListSpec(FInvisible, "Тип абонента");

		/// <summary>
		/// The constructor uses ff_NameForList and ff_type, and static fields initialize in textual
		/// order. Instance must therefore remain the last static initializer that those specs
		/// precede.
		/// </summary>
		public static ContragentFO Instance = new ContragentFO();
				
		/// <summary>
		/// Replaces the default filter kept in BaseFO's _all, which the constructor here does not
		/// set.
		/// </summary>
		public void SetAllFilter(NamedCustomDBFilter all)
		{
			_all = all;
		}

		public ContragentFO() : base()
		{
			// Name search starts with an empty value, a Like comparison and IsFilled set to false.
			NamedCustomDBFilter NamedFilter00 = new NamedCustomDBFilter(F, "Искать по названию");
			NameForListFilter filNameForList =(NameForListFilter)ff_NameForList.CreateField();
			filNameForList.CompareStringVariant = GALRIRIX.Filters.Common.CompareStringVariants.Like;
			filNameForList.ValueToCompareWith = "";
			filNameForList.IsFilled = false;
			NamedFilter00.FieldFilters.Add(filNameForList);
			m_PredefinedFilters.Add(NamedFilter00);

			NamedCustomDBFilter NamedFilter03 = new NamedCustomDBFilter(F, "Только юридические лица");
			// The filter titled for legal persons compares em_type with 2 for equality.
			NamedFilter03.FieldFilters.Add(ff_type.CreateField(GALRIRIX.Filters.Common.CompareNumberVariants.Equal, new decimal(2), true, ":"));
			m_PredefinedFilters.Add(NamedFilter03);

			NamedCustomDBFilter NamedFilter04 = new NamedCustomDBFilter(F, "Только физические лица");
			// The filter titled for natural persons compares em_type with 1.
			NamedFilter04.FieldFilters.Add(ff_type.CreateField(GALRIRIX.Filters.Common.CompareNumberVariants.Equal, new decimal(1), true, ":"));
			m_PredefinedFilters.Add(NamedFilter04);
		}



		public static NamedCustomDBFilter GetFilterAllClient()
		{
			NamedCustomDBFilter filter = new NamedCustomDBFilter(F, "Все абоненты");
			return filter;
		}

		public NamedCustomDBFilter GetFilterByFolder(IGroupBase group)
		{
			// If the group carries its own filter, that filter's field filters are reused under a
			// folder title. Otherwise a membership condition on the group is added. A null group
			// throws on the first line.
			if (group.Filter != null)
				return new NamedCustomDBFilter(ContragentFO.F, group.Filter.FieldFilters, string.Format("Контрагенты в папке – {0}", group.GroupName));
			
			else
			{
				NamedCustomDBFilter filter = new NamedCustomDBFilter(ContragentFO.F, string.Format("Контрагенты в папке – {0}", group.GroupName));
				filter.FieldFilters.Add(ff_ClientGroup.CreateField(group));
				return filter;
			}
		}


		/// <summary>
		/// Built over F, but the single condition comes from FInvisible's ff_clienttype and
		/// requires ClientType to equal "s".
		/// </summary>
		public static CustomDBFilter GetFilterForSTO()
		{
			return new CustomDBFilter(F)
			{FieldFilters = {ff_clienttype.CreateField(GALRIRIX.Filters.Common.CompareStringVariants.Equal, "s", true, ":")}};
		}

		public static CustomDBFilter GetFilterForSupervisory()
		{
			// Same shape as GetFilterForSTO, with the value "a".
			return new CustomDBFilter(F)
			{FieldFilters = {ff_clienttype.CreateField(GALRIRIX.Filters.Common.CompareStringVariants.Equal, "a", true, ":")}};
		}
		public static CustomDBFilter GetFilterForContragent()
		{
			// A list-membership condition on client type with the values "l" and "n".
			return new CustomDBFilter(F)
			      	{FieldFilters = {ff_ClientType.CreateField(new string[]{"l", "n"})}};
		}

		public static IList GetAllClient()
		{
			// The filter has no field filters, so every contragent row is requested.
			QuerySpecificator query = new QuerySpecificator(GetFilterAllClient());
			query.maxSize = -1;
			return NORROTO.NHiber.Home.Instance.GetContragents(query);
		}


		public static IList GetClientsSTO()
		{
			// Same query shape as GetAllClient, restricted by the "s" client-type filter.
			QuerySpecificator query = new QuerySpecificator(GetFilterForSTO());
			query.maxSize = -1;
			return NORROTO.NHiber.Home.Instance.GetContragents(query);
		}
	}

	#region ff_NameForList
	[Serializable]
	public class NameForListSpec : FilterItemSpec
	{
		string _Title;
		public NameForListSpec(FilterItemsSpecs specs, string _Title)
			: base(specs)
		{
			this._Title = _Title;
		}

		/// <summary>
		/// A new filter is bound to this spec and starts with StartWith and an empty value.
		/// </summary>
		public override IFilterItem CreateField()
		{
			return new NameForListFilter(this);
		}

		public override IFieldValueEditor CreateEditor(object home)
		{
			return new EditStringValue();
		}

		public override string Title
		{
			get { return _Title; }
		}

		/// <summary>
		/// Requires only F's table. Its name is used as both key and value and is added once even
		/// if several filters report it.
		/// </summary>
		public override void GetMandatoryTables(Hashtable TableNames)
		{
			System.String tableName = ContragentFO.F.TableName;
			if (!TableNames.ContainsKey(tableName))
				TableNames.Add(tableName, tableName);
		}

		/// <summary>
		/// Convenience overload that also sets the comparison mode and the raw value.
		/// </summary>
		public IStringFilter CreateField(GALRIRIX.Filters.Common.CompareStringVariants compareMode, string valueToCompareWith)
		{
			IStringFilter res = new NameForListFilter(this);
			res.CompareStringVariant = compareMode;
			res.ValueToCompareWith = valueToCompareWith;
			return res;
		}

		#region BaseSerializable Members
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			// The key "_Title" must match the one read in the deserializing constructor below.
			info.AddValue("_Title", _Title);
		}

		public NameForListSpec(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			_Title = info.GetString("_Title");
		}
		#endregion
	}

	[Serializable]
	public class NameForListFilter : CustomFilterItem, IStringFilter, INhibernateFilter
	{
		NameForListSpec FieldSpec;
		/// <summary>
		/// The id is the spec's title, so every filter created from one spec reports the same id.
		/// </summary>
		public override string id { get { return Specification.Title; } }

		public GALRIRIX.Filters.Common.CompareStringVariants CompareStringVariant
		{
			get { return this._CompareStringVariant; }
			set { this._CompareStringVariant = value; }
		}

		public string ValueToCompareWith
		{
			// The getter escapes "[" as "[[]" so a literal bracket is not read as a LIKE character
			// class. For example, "A[1" is returned as "A[[]1". The setter stores the text
			// unescaped.
			get { return this._ValueToCompareWith.Replace("[", "[[]"); }
			set { this._ValueToCompareWith = value; }
		}
		/// <summary>
		/// Defaults used when a filter is created without explicit settings.
		/// </summary>
		private GALRIRIX.Filters.Common.CompareStringVariants _CompareStringVariant = GALRIRIX.Filters.Common.CompareStringVariants.StartWith;
		private string _ValueToCompareWith = "";

		string ParamName
		{
			// Base parameter name; PrepareParameters appends the filter's position number to it.
			get { return ":NameForList"; }
		}

		#region PublicOverride
		public override FilterItemSpec Specification
		{
			get
			{
				return FieldSpec;
			}
		}
		
		public override string Title
		{
			get
			{
				return Specification.Title; 
			}
			set
			{
				;
			}
		}

		public override void GetMandatoryTables(Hashtable TableNames)
		{
			Specification.GetMandatoryTables(TableNames);
		}
		#endregion

		public NameForListFilter(NameForListSpec FieldSpec)
		{
			this.FieldSpec = FieldSpec;
		}
		
		public override void PrepareDescription(System.Text.StringBuilder text)
		{
			// The description uses the format text for the current comparison variant, filled with
			// the escaped value.
			text.AppendFormat(GALRIRIX.Common.DataMap.CompareVariant.GetDescription(CompareStringVariant), ValueToCompareWith);
		}

		#region NHibernate
		public override void PrepareWhereCondition(int number, System.Text.StringBuilder text, ITableD table, int table_number)
		{
			;
		}

		public override void PrepareParameters(int number, System.Collections.Hashtable parameters)
		{
			// The value is the escaped text inserted into the comparison's parameter format. The
			// name is ParamName plus number, so number 3 gives ":NameForList3". Hashtable.Add
			// throws on a duplicate key, so each filter needs its own number.
			string value = string.Format(CompareVariant.GetFormatParameterValue(CompareStringVariant), this.ValueToCompareWith);
			string paramName = string.Format("{0}{1}", this.ParamName, number);
			parameters.Add(paramName, value);
		}

		public override void PrepareParameters(int number, System.Collections.ArrayList parameters)
		{
			string value = string.Format(CompareVariant.GetFormatParameterValue(CompareStringVariant), this.ValueToCompareWith);
			// Same name and value as the Hashtable overload, added as a SqlParameter.
			parameters.Add(new System.Data.SqlClient.SqlParameter(ParamName + number.ToString(), value));
		}
		#endregion

		#region NHibernate 0.8.2.x
		public void PrepareCriteria(DetachedCriteria criteria, string parentAlias)
		{
			// StartWith drops the leading "%" and EndWith drops the trailing one. Any other
			// variant gets "%" on both sides. For example, StartWith with "Ива" gives "Ива%", and
			// Like with "Ива" gives "%Ива%".
			string like = string.Format("{0}{1}{2}",
				CompareStringVariant == GALRIRIX.Filters.Common.CompareStringVariants.StartWith ? string.Empty : "%",
				ValueToCompareWith,
				CompareStringVariant == GALRIRIX.Filters.Common.CompareStringVariants.EndWith ? string.Empty : "%");
			criteria.Add(Restrictions.Like("FullName", like));
		}
		#endregion

		#region Clonnable & Serializable BaseImplementations
		public override object Clone()
		{
			NameForListFilter fil = new NameForListFilter(this.FieldSpec);
			fil.CompareStringVariant = this.CompareStringVariant;
			// Copies the raw field rather than the property, so the "[" escaping is not applied a
			// second time.
			fil.ValueToCompareWith = this._ValueToCompareWith;
			fil.IsFilled = this.IsFilled;
			return fil;
		}
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("FieldSpec", this.FieldSpec);
			// The enum is stored by name and parsed back with Enum.Parse. Renaming a
			// CompareStringVariants member makes saved filters with the old name fail to load.
			info.AddValue("_CompareStringVariant", this._CompareStringVariant.ToString());
			info.AddValue("_ValueToCompareWith", this._ValueToCompareWith);
		}
		public NameForListFilter(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			this._ValueToCompareWith = info.GetString("_ValueToCompareWith");
			this._CompareStringVariant = (GALRIRIX.Filters.Common.CompareStringVariants)Enum.Parse(typeof(GALRIRIX.Filters.Common.CompareStringVariants), info.GetString("_CompareStringVariant"));
			// The spec is read back as a NameForListSpec through that class's own deserializing
			// constructor.
			this.FieldSpec = (NameForListSpec)info.GetValue("FieldSpec", typeof(NameForListSpec));
		}
		#endregion
	}
	#endregion
}
