/*
 * Looks up rows of the KLADR table through Home.Instance.GetKLADRs and keeps four static lists of
 * found entries: regions, areas, cities and settlements. The level of an entry is judged only by
 * the shape of its 13-character code, read as chars 0–1, 2–4, 5–7, 8–10 and 11–12. Each lookup by
 * name, index or code first searches its level's list with a predicate that reads the shared
 * static fields _cashedName, _cashedCode or _cashedIndex, set just before the search. On a miss it
 * queries the database, keeps the first row of the right level and appends it to the list.
 * GetKLADRByIndex chains these lookups to fill a whole address chain from one index, and ClearCash
 * empties the lists.
 */
using NORROTO.NHiber;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Commons;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Filters.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using GALRIRIX.Economic.Subjects;

namespace NORROTO.FO
{
	public class KLADRFO : BaseFO
	{
		public static TableDList T = new TableDList(Home.theDatabaseDescription, null, "KLADR", "KLADR", "KLADR");
		public static UFieldD f_code = new UFieldD(T, "Code", SqlDbType.Text, 0);
		public static UFieldD f_name = new UFieldD(T, "Name", SqlDbType.Text, 0);
		public static UFieldD f_index = new UFieldD(T, "Index", SqlDbType.Text, 0);

		/// <summary>
		/// The spec set is built on first access rather than in a field initializer, so the ff_
		/// fields below can use it while _F, declared after them, still holds its default null.
		/// </summary>
		public static FilterItemsSpecs F
		{
			get
			{
				if (_F == null) { _F = new FilterItemsSpecs(T); }
				return KLADRFO._F;
			}
		}

		public static SFISpec ff_code = new SFISpec(F, f_code, "Код", ":");
		public static SFISpec ff_name = new SFISpec(F, f_name, "Название", ":");
		public static SFISpec ff_index = new SFISpec(F, f_index, "Индекс", ":");
		private static FilterItemsSpecs _F;

		public KLADRFO()
		{
			AllFilter = new NamedCustomDBFilter(F, "Все записи KLADR");
			_all = AllFilter;
		}

		/// <summary>
		/// Declared after the ff_ fields, so those specs already exist when this instance is built.
		/// </summary>
		public static KLADRFO Instance = new KLADRFO();

		#region Регионы

		/// <summary>
		/// Only GetRegions sets this; the GetRegionBy methods append to _regions without setting
		/// it, so a later GetRegions call still queries and replaces the list they built.
		/// </summary>
		private static bool _regionCashed = false;
		private static List<IKLADR> _regions = new List<IKLADR>();

		/// <summary>
		/// Queries once for all codes ending in eleven zeros (for example "01" followed by eleven
		/// zeros) and returns the same list object until ClearCash runs.
		/// </summary>
		public static IList<IKLADR> GetRegions()
		{
			if (!_regionCashed)
			{
				NamedCustomDBFilter f = new NamedCustomDBFilter(F, "Регионы");
				f.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.EndWith, "00000000000", true));
				_regions = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
				_regionCashed = true;
			}
			return _regions;
		}

		/// <summary>
		/// Uses no cache; returns the first row whose name equals the argument at any level, or
		/// null when none matches.
		/// </summary>
		public static IKLADR GetKLADRByName(string name)
		{
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_name.CreateField(CompareStringVariants.Equal, name, true));
			IList<IKLADR> c = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			if (c.Count > 0) { return c[0]; }
			return null;
		}

		/// <summary>
		/// The _cashed strings are left as they are, since each lookup sets them again before it
		/// searches.
		/// </summary>
		public static void ClearCash()
		{
			_regionCashed = false;
			_regions = new List<IKLADR>();
			_areas = new List<IKLADR>();
			_cities = new List<IKLADR>();
			_settlments = new List<IKLADR>();
		}

		#region Convert
		/// <summary>
		/// Casts every element while copying, so a non-IKLADR item throws InvalidCastException.
		/// </summary>
		private static List<IKLADR> ConvertToKLADRList(IList lst)
		{
			List<IKLADR> res = new List<IKLADR>();
			foreach (IKLADR s in lst) { res.Add(s); }
			return res;
		}
		#endregion

		#region FindNames

		private static string _cashedName = "";
		private static string _cashedCode = "";
		private static string _cashedIndex = "";

		/// <summary>
		/// Region codes have nothing after the first two characters, e.g. "01" followed by eleven
		/// zeros.
		/// </summary>
		private static bool FindRegion(IKLADR item)
		{
			return item.Code.EndsWith("00000000000");
		}

		private static bool FindCashedByName(IKLADR item)
		{
			// Names are compared without regard to case.
			return string.Compare(item.Name, _cashedName, true) == 0;
		}

		private static bool FindCashedByNameAndCode(IKLADR item)
		{
			return string.Compare(item.Name, _cashedName, true) == 0 && item.Code.StartsWith(_cashedCode, StringComparison.Ordinal);
		}

		private static bool FindCashedByCode(IKLADR item)
		{
			return item.Code.StartsWith(_cashedCode, StringComparison.Ordinal);
		}

		/// <summary>
		/// Entries with a null Index never match; the item's Index is upper-cased and compared
		/// ordinally with _cashedIndex exactly as the caller passed it.
		/// </summary>
		private static bool FindCashedByIndex(IKLADR item)
		{
			return item.Index != null && item.Index.ToUpper() == _cashedIndex;
		}
		#endregion

		/// <summary>
		/// Sets _cashedName before Find because FindCashedByName reads that field. On a database
		/// hit, rows at other levels with the same name are skipped by FindRegion, and only the
		/// region is cached.
		/// </summary>
		public static IKLADR GetRegionByName(string name)
		{
			_cashedName = name;
			IKLADR res = _regions.Find(FindCashedByName);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_name.CreateField(CompareStringVariants.Equal, name, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindRegion);
			if (res != null) { _regions.Add(res); }
			return res;
		}

		public static IKLADR GetRegionByIndex(string index)
		{
			_cashedIndex = index;
			IKLADR res = _regions.Find(FindCashedByIndex);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_index.CreateField(CompareStringVariants.Equal, index, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindRegion);
			if (res != null) { _regions.Add(res); }
			return res;
		}

		/// <summary>
		/// The cache check is a prefix test, so when a full 13-character code is passed, only an
		/// entry with exactly that code matches it.
		/// </summary>
		public static IKLADR GetRegionByCode(string code)
		{
			_cashedCode = code;
			IKLADR res = _regions.Find(FindCashedByCode);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.Equal, code, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindRegion);
			if (res != null) { _regions.Add(res); }
			return res;
		}

		#endregion //Регионы

		#region Area

		private static List<IKLADR> _areas = new List<IKLADR>();

		/// <summary>
		/// codeBegin narrows the match to one parent, e.g. "01" finds the named area only inside
		/// that region. The same pair is used for the cache search and for the database query.
		/// </summary>
		public static IKLADR GetAreaByName(string name, string codeBegin)
		{
			_cashedName = name; _cashedCode = codeBegin;
			IKLADR res = _areas.Find(FindCashedByNameAndCode);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_name.CreateField(CompareStringVariants.Equal, name, true));
			f.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.StartWith, codeBegin, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindArea);
			if (res != null) { _areas.Add(res); }
			return res;
		}

		/// <summary>
		/// Returns the first area whose code starts with codeBegin, so a short prefix can match any
		/// area under it.
		/// </summary>
		public static IKLADR GetAreaByCode(string codeBegin)
		{
			_cashedCode = codeBegin;
			IKLADR res = _areas.Find(FindCashedByCode);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.StartWith, codeBegin, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindArea);
			if (res != null) { _areas.Add(res); }
			return res;
		}

		public static IKLADR GetAreaByIndex(string index)
		{
			_cashedIndex = index;
			IKLADR res = _areas.Find(FindCashedByIndex);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_index.CreateField(CompareStringVariants.Equal, index, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindArea);
			if (res != null) { _areas.Add(res); }
			return res;
		}

		/// <summary>
		/// Example: "0100200000000" ends in eight zeros and chars 2–4 are "002", so it is an area.
		/// "0100000000000" fails the second test and is a region.
		/// </summary>
		private static bool FindArea(IKLADR item)
		{
			return item.Code.EndsWith("00000000") && item.Code.Substring(2, 3) != "000";
		}

		#endregion //Area

		#region City

		private static List<IKLADR> _cities = new List<IKLADR>();

		/// <summary>
		/// When cashStreet is true and a city is found in the database, the streets under its first
		/// 11 code characters are fetched and handed to STREETFO. A cache hit returns before that
		/// step, so those streets are loaded only once per cached city.
		/// </summary>
		public static IKLADR GetCityByName(string name, string codeBegin, bool cashStreet)
		{
			_cashedName = name; _cashedCode = codeBegin;
			IKLADR res = _cities.Find(FindCashedByNameAndCode);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_name.CreateField(CompareStringVariants.Equal, name, true));
            f.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.StartWith, codeBegin, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindCity);
			if (res != null)
			{
				_cities.Add(res);
				if (cashStreet)
					STREETFO.AddStreetsToCash(STREETFO.GetStreetsByCode(res.Code.Substring(0, 11)));
			}
			return res;
		}
		

		public static IKLADR GetCityByIndex(string index)
		{
			_cashedIndex = index;
			IKLADR res = _cities.Find(FindCashedByIndex);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_index.CreateField(CompareStringVariants.Equal, index, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindCity);
			if (res != null) { _cities.Add(res); }
			return res;
		}

		public static IKLADR GetCityByCode(string code)
		{
			_cashedCode = code;
			IKLADR res = _cities.Find(FindCashedByCode);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.Equal, code, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindCity);
			if (res != null) { _cities.Add(res); }
			return res;
		}

		/// <summary>
		/// Chars 2–4 may be "000", so a city placed directly under a region, e.g. "0100000100000",
		/// still counts.
		/// </summary>
		private static bool FindCity(IKLADR item)
		{
			return item.Code.EndsWith("00000") && item.Code.Substring(5, 3) != "000";
		}

		#endregion //City

		#region Settlment

		private static List<IKLADR> _settlments = new List<IKLADR>();

        /// <summary>
        /// Same flow as GetCityByName, with FindSettlment choosing the level.
        /// </summary>
        public static IKLADR GetSettlmentByName(string name, string codeBegin, bool cashStreet)
		{
			_cashedName = name; _cashedCode = codeBegin;
			IKLADR res = _settlments.Find(FindCashedByNameAndCode);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_name.CreateField(CompareStringVariants.Equal, name, true));
			f.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.StartWith, codeBegin, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindSettlment);
			if (res != null)
			{
				_settlments.Add(res);
				if (cashStreet)
					STREETFO.AddStreetsToCash(STREETFO.GetStreetsByCode(res.Code.Substring(0, 11)));
			}
			return res;
		}

		public static IKLADR GetSettlmentByIndex(string index)
		{
			_cashedIndex = index;
			IKLADR res = _settlments.Find(FindCashedByIndex);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_index.CreateField(CompareStringVariants.Equal, index, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindSettlment);
			if (res != null) { _settlments.Add(res); }
			return res;
		}

		public static IKLADR GetSettlmentByCode(string code)
		{
			_cashedCode = code;
			IKLADR res = _settlments.Find(FindCashedByCode);
			if (res != null) { return res; }
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.Equal, code, true));
			List<IKLADR> list = ConvertToKLADRList(Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f)));
			res = list.Find(FindSettlment);
			if (res != null) { _settlments.Add(res); }
			return res;
		}

		/// <summary>
		/// Example: "0100200300400" ends in "00" and chars 8–10 are "004", so it is a settlement.
		/// </summary>
		private static bool FindSettlment(IKLADR item)
		{
			return item.Code.EndsWith("00") && item.Code.Substring(8, 3) != "000";
		}

		#endregion //Settlment

		/// <summary>
		/// Neither reads nor fills any cache. Returns null when nothing matches, or when the first
		/// row is not an IKLADR.
		/// </summary>
		public static IKLADR GetKLADRByNameCodeStart(string name, string codeBegin)
		{
			NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
			f.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.StartWith, codeBegin, true));
			f.FieldFilters.Add(ff_name.CreateField(CompareStringVariants.Equal, name, true));
			IList list = Home.Instance.GetKLADRs(Home.PrepareQuerySpecificator(f));
			if (list.Count > 0) { return list[0] as IKLADR; }
			return null;
		}

		/// <summary>
		/// Region, area and city are always overwritten. A found city or settlement returns true at
		/// once, so the later fields keep the caller's values. A found street fills the
		/// still-missing parents from its own code.
		/// </summary>
		public static bool GetKLADRByIndex(string index, ref IKLADR region, ref IKLADR area, ref IKLADR city, ref IKLADR settlement, ref ISTREET street)
		{
			bool found = false;
			region = KLADRFO.GetRegionByIndex(index);
			if (region != null) { found = true; }
			area = KLADRFO.GetAreaByIndex(index);
			if (area != null)
			{
				found = true;
				// The parent's code is built from the child's prefix plus zeros, e.g. area
				// "0100200000000" gives region "01" followed by eleven zeros.
				if (region == null)
				{ region = KLADRFO.GetRegionByCode(area.Code.Substring(0, 2) + "00000000000"); }
			}
			city = KLADRFO.GetCityByIndex(index);
			if (city != null)
			{
				// When chars 2–4 are "000", the city sits directly under its region, so no area is
				// looked up.
				if (area == null && city.Code.Substring(2, 3) != "000")
				{ area = KLADRFO.GetAreaByCode(city.Code.Substring(0, 5) + "00000000"); }
				if (region == null)
				{ region = KLADRFO.GetRegionByCode(city.Code.Substring(0, 2) + "00000000000"); }
				return true;
			}
			// Reached only when no city matched, so the city check below always sees null.
			settlement = KLADRFO.GetSettlmentByIndex(index);
			if (settlement != null)
			{
				if (city == null && settlement.Code.Substring(5, 3) != "000")
				{ city = KLADRFO.GetCityByCode(settlement.Code.Substring(0, 8) + "00000"); }
				if (area == null && settlement.Code.Substring(2, 3) != "000")
				{ area = KLADRFO.GetAreaByCode(settlement.Code.Substring(0, 5) + "00000000"); }
				if (region == null)
				{ region = KLADRFO.GetRegionByCode(settlement.Code.Substring(0, 2) + "00000000000"); }
				return true;
			}
			// The street code is read with the same slices as a settlement code. Only a street
			// sets found here; reaching this line after a region or area hit returns true even if
			// no street matches.
			street = STREETFO.GetStreetByIndex(index);
			if (street != null)
			{
				found = true;
				if (settlement == null && street.Code.Substring(8, 3) != "000")
				{ settlement = KLADRFO.GetSettlmentByCode(street.Code.Substring(0, 11) + "00"); }
				if (city == null && street.Code.Substring(5, 3) != "000")
				{ city = KLADRFO.GetCityByCode(street.Code.Substring(0, 8) + "00000"); }
				if (area == null && street.Code.Substring(2, 3) != "000")
				{ area = KLADRFO.GetAreaByCode(street.Code.Substring(0, 5) + "00000000"); }
				if (region == null)
				{ region = KLADRFO.GetRegionByCode(street.Code.Substring(0, 2) + "00000000000"); }
			}
			return found;
		}
	}
}
