/*
 * Supplies the field lists that drive comparison and merging of counterparties. Legal persons get
 * name fields and natural persons get the three name parts; both share address, e-mail and note
 * fields. When SubjectUtil.isFullAddressed is set, the lists carry legal, actual and postal
 * addresses instead of a single postal one. GetSpecifiers picks one of four static arrays by
 * subject kind and that flag, and Conflict and SubjectMergeTable build on its result.
 */
using System;

using GALRIRIX.Merger;

using GALRIRIX.Economic.Subjects;
using GALRIRIX.Economic.Subjects.Util;

namespace GALRIRIX.Economic.Subjects.Merger
{
	internal class SubjectsSpecifiers
	{
		/// <summary>
		/// Legal, actual and postal groups reuse the same four property names, so apart from group
		/// and label they are told apart only by the wrapper type applied below.
		/// </summary>
		private static IFieldSpecifier ProvinceSpecLegal = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Legal_Address, "Регион (юр.)", "Province");
		private static IFieldSpecifier ZipCodeSpecLegal = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Legal_Address, "Индекс (юр.)", "ZipCode");
		private static IFieldSpecifier CitySpecLegal = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Legal_Address, "Город (юр.)", "City");
		private static IFieldSpecifier AddressLineSpecLegal = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Legal_Address, "Адрес в городе (юр.)", "AddressLine");
		private static IFieldSpecifier ProvinceSpecReal = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Actual_Address, "Регион (факт.)", "Province");
		private static IFieldSpecifier ZipCodeSpecReal = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Actual_Address, "Индекс (факт.)", "ZipCode");
		private static IFieldSpecifier CitySpecReal = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Actual_Address, "Город (факт.)", "City");
		private static IFieldSpecifier AddressLineSpecReal = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Actual_Address, "Адрес в городе (факт.)", "AddressLine");
		/// <summary>
		/// The postal labels are fixed when the class is first initialized; a later change of
		/// isFullAddressed switches the lists but not these labels.
		/// </summary>
		private static IFieldSpecifier ProvinceSpec = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Postal_Address, SubjectUtil.isFullAddressed ? "Регион (почт.)" : "Регион", "Province");
		private static IFieldSpecifier ZipCodeSpec = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Postal_Address, SubjectUtil.isFullAddressed ? "Индекс (почт.)" : "Индекс", "ZipCode");
		private static IFieldSpecifier CitySpec = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Postal_Address, SubjectUtil.isFullAddressed ? "Город (почт.)" : "Город", "City");
		private static IFieldSpecifier AddressLineSpec = new SimpleStringFieldSpecifier(Resources.Group_Contractor_Postal_Address, SubjectUtil.isFullAddressed ? "Адрес в городе (почт.)" : "Адрес в городе", "AddressLine");

		/// <summary>
		/// Static fields initialize in declaration order, so the wrappers must stay below the inner
		/// specifiers and the arrays below both, or they would capture null.
		/// </summary>
		private static IFieldSpecifier EmProvinceSpecLegal				= new AddressLegalFieldSpecifier(ProvinceSpecLegal);
		private static IFieldSpecifier EmZipCodeSpecLegal				= new AddressLegalFieldSpecifier(ZipCodeSpecLegal);
		private static IFieldSpecifier EmCitySpecLegal					= new AddressLegalFieldSpecifier(CitySpecLegal);
		private static IFieldSpecifier EmAddressLineSpecLegal			= new AddressLegalFieldSpecifier(AddressLineSpecLegal);
		private static IFieldSpecifier EmProvinceSpecReal				= new AddressRealFieldSpecifier(ProvinceSpecReal);
		private static IFieldSpecifier EmZipCodeSpecReal					= new AddressRealFieldSpecifier(ZipCodeSpecReal);
		private static IFieldSpecifier EmCitySpecReal					= new AddressRealFieldSpecifier(CitySpecReal);
		private static IFieldSpecifier EmAddressLineSpecReal			= new AddressRealFieldSpecifier(AddressLineSpecReal);
		private static IFieldSpecifier EmProvinceSpec					= new AddressFieldSpecifier(ProvinceSpec);
		private static IFieldSpecifier EmZipCodeSpec					= new AddressFieldSpecifier(ZipCodeSpec);
		private static IFieldSpecifier EmCitySpec						= new AddressFieldSpecifier(CitySpec);
		private static IFieldSpecifier EmAddressLineSpec				= new AddressFieldSpecifier(AddressLineSpec);

		/// <summary>
		/// Name parts use KeyStringFieldSpecifier, unlike the address and e-mail fields.
		/// </summary>
		private static IFieldSpecifier NameSpec							= new KeyStringFieldSpecifier(Resources.Group_Contractor_Name, "Название", "Name");
		private static IFieldSpecifier ShortNameSpec					= new KeyStringFieldSpecifier(Resources.Group_Contractor_Name, "Сокр.Название", "ShortName");
		private static IFieldSpecifier NameToSpec						= new KeyStringFieldSpecifier(Resources.Group_Contractor_Name, "Кому", "NameTo");

		private static IFieldSpecifier FirstNameSpec					= new KeyStringFieldSpecifier(Resources.Group_Contractor_FIO, "Имя", "FirstName");
		private static IFieldSpecifier MiddleNameSpec					= new KeyStringFieldSpecifier(Resources.Group_Contractor_FIO, "Отчество", "MiddleName");
		private static IFieldSpecifier LastNameSpec						= new KeyStringFieldSpecifier(Resources.Group_Contractor_FIO, "Фамилия", "LastName");

		/// <summary>
		/// The note is the only multi-line field.
		/// </summary>
		private static IFieldSpecifier NoteSpec							= new MultiLineStringFieldSpecifier(Resources.Group_Contractor_Description, "Примечание", "Note");
		private static IFieldSpecifier EMailSpec							= new SimpleStringFieldSpecifier(Resources.Group_Contractor_Description, "Электронный адрес", "Email");

		/// <summary>
		/// Both basic lists hold 9 fields: three name fields, the four postal ones, e-mail and
		/// note, and this is the order in which AreEqual checks them.
		/// </summary>
		private static IFieldSpecifier[] LegalPersonFields				= new IFieldSpecifier[]{ShortNameSpec, NameSpec, NameToSpec, EmProvinceSpec, EmZipCodeSpec, EmCitySpec, EmAddressLineSpec, EMailSpec, NoteSpec};
		private static IFieldSpecifier[] NaturalPersonFields			= new IFieldSpecifier[]{FirstNameSpec, MiddleNameSpec, LastNameSpec, EmProvinceSpec, EmZipCodeSpec, EmCitySpec, EmAddressLineSpec, EMailSpec, NoteSpec};

		/// <summary>
		/// The full lists hold 17 fields: three name fields, twelve address fields in legal, actual
		/// and postal order, then e-mail and note.
		/// </summary>
		private static IFieldSpecifier[] LegalPersonFieldsWithFullAddress  = new IFieldSpecifier[]{
				ShortNameSpec, NameSpec, NameToSpec,
				EmProvinceSpecLegal, EmZipCodeSpecLegal, EmCitySpecLegal, EmAddressLineSpecLegal,
				EmProvinceSpecReal, EmZipCodeSpecReal, EmCitySpecReal, EmAddressLineSpecReal,
				EmProvinceSpec, EmZipCodeSpec, EmCitySpec, EmAddressLineSpec,
				EMailSpec, NoteSpec};
		private static IFieldSpecifier[] NaturalPersonFieldsWithFullAddress = new IFieldSpecifier[]{
				FirstNameSpec, MiddleNameSpec, LastNameSpec, 
				EmProvinceSpecLegal, EmZipCodeSpecLegal, EmCitySpecLegal, EmAddressLineSpecLegal,
				EmProvinceSpecReal, EmZipCodeSpecReal, EmCitySpecReal, EmAddressLineSpecReal,
				EmProvinceSpec, EmZipCodeSpec, EmCitySpec, EmAddressLineSpec,
				EMailSpec, NoteSpec};

		/// <summary>
		/// The same array instances are returned on every call, not copies; the kind comes from
		/// em.Type, and any type not assignable to ILegalPerson gets the natural-person list.
		/// </summary>
		public static IFieldSpecifier[] GetSpecifiers(ISubject em)
		{
			// The flag is read on every call, so the list chosen follows its current value.
			if (SubjectUtil.isFullAddressed)
			{
				if (typeof(ILegalPerson).IsAssignableFrom(em.Type))
					return LegalPersonFieldsWithFullAddress;
				else
					return NaturalPersonFieldsWithFullAddress;
			}
			else
			{
				if (typeof(ILegalPerson).IsAssignableFrom(em.Type))
					return LegalPersonFields;
				else
					return NaturalPersonFields;
			}
		}
	}
}
