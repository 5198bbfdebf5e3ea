/*
 * Describes a STREET table for filtering and looks up street records through Home.Instance. The
 * static constructor sets up the table description, its Code, Name and Index text fields and a
 * filter spec for each. It then sets up an in-memory street list and creates the singleton. The
 * order matters: T must be set before the first read of F, because F builds its spec set from T.
 * GetStreetByNameAndCode checks the in-memory list first and adds each street it fetches from the
 * database. The lookups by code prefix and by index always query and cache nothing.
 */
using System;
using System.Collections.Generic;

using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Common;

using GALRIRIX.Common.DataMap;
using NORROTO.NHiber;

namespace NORROTO.FO
{
    public class STREETFO: BaseFO
    {




        /// <summary>
        /// Table description that the lazily built F captures; the static constructor assigns it
        /// before anything reads F.
        /// </summary>
        public static TableDList T;

        public static UFieldD f_code;
        public static UFieldD f_name;
        public static UFieldD f_index;

        public static SFISpec ff_code;
        public static SFISpec ff_name;
        public static SFISpec ff_index;

        private static FilterItemsSpecs _F = null;

        public static FilterItemsSpecs F
        {
            get
            {
                // F is built on first read with whatever T holds at that moment; the first read is
                // in the static constructor, just after T is assigned.
                if (_F == null)
                {
                    _F = new FilterItemsSpecs(T);
                }
                return _F;
            }
        }
        static STREETFO()
        {
            T = new TableDList(Home.theDatabaseDescription, null, "STREET", "STREET", "STREET");
            f_code = new UFieldD(T, "Code"  , System.Data.SqlDbType.Text , 0 );
            f_name = new UFieldD(T, "Name"  , System.Data.SqlDbType.Text , 0 );
            f_index = new UFieldD(T, "Index" , System.Data.SqlDbType.Text , 0 );

            // First read of F, so the spec set is created here around the already assigned T.
            ff_code = new SFISpec(F, f_code    ,  "Код"               , ":" );
            ff_name = new SFISpec(F, f_name    ,  "Название"          , ":" );
            ff_index = new SFISpec(F, f_index   ,  "Индекс"             , ":" );

            _cashedName = "";
            _cashedCode = "";
            _streets = new List<ISTREET>();

            // Created last because the instance constructor reads F, which is complete only after
            // the specs above exist.
            Instance = new STREETFO();
        }

        /// <summary>
        /// реализация синглетона
        /// </summary>
        public static STREETFO Instance;

        public STREETFO() : base()
        {
            // Named filter with no field filters added; it also serves as the base _all filter.
            AllFilter = new NamedCustomDBFilter(F, "Все записи STREET");
            _all = AllFilter;
        }

        private static string _cashedName;
        private static string _cashedCode;
        private static List<ISTREET> _streets;

        /// <summary>
        /// Find predicate that reads its search values from the static fields set by
        /// GetStreetByNameAndCode, so calls from more than one thread can mix their values. Names
        /// are compared without regard to case. A cached code shorter than the code prefix does
        /// not match.
        /// </summary>
        private static bool FindCashedByNameAndCode(ISTREET item)
        {
            // Example: with name "lenina" and prefix "77", an item with Name "LENINA" and Code
            // "7701" matches, and Code "7801" does not.
            return string.Compare(item.Name, _cashedName, true) == 0 && item.Code.StartsWith(_cashedCode, StringComparison.Ordinal);
        }

        public static void ClearCash()
        {
            // Replaces the list instead of clearing it, so a list passed in earlier through
            // AddStreetsToCash is not altered.
            _streets = new List<ISTREET>();
        }

        public static void AddStreetsToCash(List<ISTREET> lst)
        {
            // Duplicates are not checked; Find returns the first match, so the earliest added
            // entry wins.
            _streets.AddRange(lst);
        }

        private static List<ISTREET> ConvertToSTREETList(System.Collections.IList lst)
        {
            List<ISTREET> tmp = new List<ISTREET>();
            // Each element is cast to ISTREET, so an element of any other type throws
            // InvalidCastException.
            foreach (ISTREET item in lst)
            {
                tmp.Add(item);
            }
            return tmp;
        }

        /// <summary>
        /// Получить данные улице по ее названию и началу кода
        /// </summary>
        public static ISTREET GetStreetByNameAndCode(string name, string codeBegin, bool onlyCashed)
        {
            // Must come before Find, because the predicate reads these static fields and not
            // parameters.
            _cashedName = name;
            _cashedCode = codeBegin;

            ISTREET foundItem = _streets.Find(FindCashedByNameAndCode);
            // With onlyCashed the database is never queried, and a miss returns null.
            if (onlyCashed || foundItem != null)
            {
                return foundItem;
            }

            NamedCustomDBFilter findFilter = new NamedCustomDBFilter(F, "");
            findFilter.FieldFilters.Add(ff_name.CreateField(CompareStringVariants.Equal, name, true));
            findFilter.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.StartWith, codeBegin, true));
            List<ISTREET> streets = ConvertToSTREETList(Home.Instance.GetSTREETs(Home.PrepareQuerySpecificator(findFilter)));
            if (streets.Count > 0)
            {
                // Only the first row is returned and cached, so a later call with the same name
                // and prefix is answered from memory.
                foundItem = streets[0];
                _streets.Add(foundItem);
                return foundItem;
            }
            // A miss is not cached, so repeated lookups for an unknown street query the database
            // each time.
            return null;
        }

        /// <summary>
        /// Получить список улиц по началу кода
        /// </summary>
        public static List<ISTREET> GetStreetsByCode(string codeBegin)
        {
            NamedCustomDBFilter findFilter = new NamedCustomDBFilter(F, "");
            findFilter.FieldFilters.Add(ff_code.CreateField(CompareStringVariants.StartWith, codeBegin, true));
            return ConvertToSTREETList(Home.Instance.GetSTREETs(Home.PrepareQuerySpecificator(findFilter)));
        }

        public static ISTREET GetStreetByIndex(string index)
        {
            NamedCustomDBFilter findFilter = new NamedCustomDBFilter(F, "");
            findFilter.FieldFilters.Add(ff_index.CreateField(CompareStringVariants.Equal, index, true));
            System.Collections.IList data = Home.Instance.GetSTREETs(Home.PrepareQuerySpecificator(findFilter));
            if (data.Count > 0)
            {
                // The 'as' cast gives null when the first element is not an ISTREET.
                return data[0] as ISTREET;
            }
            return null;
        }

    }
}
