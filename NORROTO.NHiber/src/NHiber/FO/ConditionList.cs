/*
 * Turns a list of conditions, each a field name with comparisons made of a method string and
 * string values, into a CustomDBFilter. Each name is resolved against the filter's spec set. A
 * dotted name first selects a sub-filter, then looks up the rest in that sub-filter's specs, and
 * the sub-filter wraps the resulting field filters. The kind of spec found decides whether the
 * values are read as strings, booleans or dates, and each comparison adds one field filter. Names
 * that match nothing, and specs of other kinds, add nothing.
 */
using System;
using log4net;

using NORROTO.Kernel.CustomFilter;

namespace NORROTO.NHiber.FO
{
    using System;

    using GALRIRIX.Common;
    using GALRIRIX.Common.DataMap;
    using GALRIRIX.Filters.Interface;

    public static class ConditionList
    {

        #region Private
        private static GALRIRIX.Filters.Interface.FFilterItemSpec FindFieldsSpec(GALRIRIX.Filters.Interface.FilterItemsSpecs fspecs, string name)
        {
            foreach (GALRIRIX.Filters.Interface.FFilterItemSpec fs in fspecs)
            {
                // The match ignores case and the first match wins. Null means no spec, and the
                // caller then drops the condition.
                if (fs.FieldName.ToLower() == name.ToLower())
                    return fs;
            }
            return null;
        }

        private static GALRIRIX.Filters.Common.CompareStringVariants CompareStringVariantsFromComparitionMethod(string txt)
        {
            // Method names must match exactly, with case. An unknown or null method falls back to
            // Like.
            switch (txt)
            {
                case "Like":
                    return GALRIRIX.Filters.Common.CompareStringVariants.Like;
                case "StartWith":
                    return GALRIRIX.Filters.Common.CompareStringVariants.StartWith;
                case "EndWith":
                    return GALRIRIX.Filters.Common.CompareStringVariants.EndWith;
                case "Equal":
                    return GALRIRIX.Filters.Common.CompareStringVariants.Equal;
                default:
                    return GALRIRIX.Filters.Common.CompareStringVariants.Like;
            }
        }

        private static void AddConditionToDBFilter(ICondition cc, CustomDBFilter f, SFISpec sfs, IWrapper wrapper)
        {
            if (cc != null && cc.Comparisions != null)
            {
                foreach (IComparision cm in cc.Comparisions)
                {
                    GALRIRIX.Filters.Interface.StringFieldFilter sf = (GALRIRIX.Filters.Interface.StringFieldFilter)sfs.CreateField();
                    sf.CompareStringVariant = CompareStringVariantsFromComparitionMethod(cm.Method);
                    // Only the first value is used, and a missing value becomes an empty string.
                    sf.ValueToCompareWith = (cm.Values == null || cm.Values.Length == 0) ? "" : cm.Values[0];
                    f.FieldFilters.Add(wrapper == null ? sf : wrapper.Wrap(sf));
                }
            }
        }

        private static GALRIRIX.Filters.Common.CompareDateVariants CompareDateVariantsFromComparitionMethod(string txt)
        {
            switch (txt)
            {
                case "Equal":
                    return GALRIRIX.Filters.Common.CompareDateVariants.Equal;
                case "MoreEqual":
                    return GALRIRIX.Filters.Common.CompareDateVariants.MoreEqual;
                case "LessEqual":
                    return GALRIRIX.Filters.Common.CompareDateVariants.LessEqual;
                case "Interval":
                    return GALRIRIX.Filters.Common.CompareDateVariants.Interval;
                default:
                    // An unknown or null method falls back to Equal.
                    return GALRIRIX.Filters.Common.CompareDateVariants.Equal;
            }
        }

        private static void AddConditionToDBFilter(ICondition cc, CustomDBFilter f, DFISpec dfs, IWrapper wrapper)
        {
            if (cc != null && cc.Comparisions != null)
            {
                foreach (IComparision cm in cc.Comparisions)
                {
                    GALRIRIX.Filters.Interface.DateTimeFieldFilter df = (GALRIRIX.Filters.Interface.DateTimeFieldFilter)dfs.CreateField();
                    df.CompareDateVariant = CompareDateVariantsFromComparitionMethod(cm.Method);
                    // Date1 comes from the first value and Date2 from the second. A missing value
                    // becomes the current time at conversion, so a single value gives Date1 parsed
                    // and Date2 equal to now. DateTime.Parse uses the current culture, and
                    // unparsable text throws FormatException, which is not caught here.
                    df.Date1 = (cm.Values == null || 1 > cm.Values.Length) ? DateTime.Now : DateTime.Parse((cm.Values[0]));
                    df.Date2 = (cm.Values == null || 2 > cm.Values.Length) ? DateTime.Now : DateTime.Parse((cm.Values[1]));
                    f.FieldFilters.Add(wrapper == null ? df : wrapper.Wrap(df));
                }
            }
        }

        private static void AddConditionToDBFilter(ICondition cc, CustomDBFilter f, BFNotNullISpec bfs, IWrapper wrapper)
        {
            if (cc != null && cc.Comparisions != null)
            {
                foreach (IComparision cm in cc.Comparisions)
                {
                    // A missing value counts as true. Otherwise bool.Parse accepts "true" or
                    // "false" in any case and throws on other text. The same result is passed to
                    // CreateField and assigned again on the next line.
                    BooleanFieldFilter bf = bfs.CreateField(cm.Values == null || 0 == cm.Values.Length || bool.Parse(cm.Values[0]));
                    bf.ValueToCompareWith = cm.Values == null || 0 == cm.Values.Length || bool.Parse(cm.Values[0]);
                    f.FieldFilters.Add(wrapper == null ? bf : wrapper.Wrap(bf));
                }
            }
        }

        private static void AddConditionToDBFilter(ICondition c, CustomDBFilter f, FFilterItemSpec fs, IWrapper wrapper)
        {
            // The spec is tested as a string, boolean and date spec in that order. A spec of none
            // of these kinds adds nothing.
            SFISpec sss = fs as SFISpec;
            if (sss != null)
                AddConditionToDBFilter(c, f, sss, wrapper);

            GALRIRIX.Filters.Interface.BFNotNullISpec nnfspec = fs as GALRIRIX.Filters.Interface.BFNotNullISpec;
            if (nnfspec != null)
            {
                AddConditionToDBFilter(c, f, nnfspec, wrapper);
                return;
            }

            GALRIRIX.Filters.Interface.DFISpec dfspc = fs as GALRIRIX.Filters.Interface.DFISpec;
            if (dfspc != null)
            {
                AddConditionToDBFilter(c, f, dfspc, wrapper);
                return;
            }
        }

        private static GALRIRIX.Filters.Interface.SubFilter FindSubFilter(GALRIRIX.Filters.Interface.FilterItemsSpecs fspecs, string sname)
        {
            foreach (GALRIRIX.Filters.Interface.SubFilter sf in fspecs.SubFilters)
            {
                // Sub-filter names are compared exactly, with case, unlike the case-insensitive
                // field lookup.
                if (sname == sf.SubfilterName)
                    return sf;
            }
            return null;
        }

        private static void AddConditionToDBFilter(ICondition c, CustomDBFilter f)
        {
            // Top-level conditions are resolved against the filter's own specs, with no wrapper.
            GALRIRIX.Filters.Interface.FilterItemsSpecs fs = f.FieldSpecificators;
            AddConditionToDBFilter(c, c.Name, f, fs, null);
        }

        private static void AddConditionToDBFilter(ICondition c, string name, CustomDBFilter f, GALRIRIX.Filters.Interface.FilterItemsSpecs fspecs, IWrapper wrapper)
        {
            // For "Addr.City", pos is 4, so the sub-filter "Addr" is looked up. "City" is then
            // resolved in that sub-filter's specs, with the sub-filter passed as the wrapper. Both
            // parts are trimmed, and an unknown sub-filter name drops the condition.
            int pos = name.IndexOf('.');
            if (pos == -1)
            {
                FFilterItemSpec fs = FindFieldsSpec(fspecs, name);
                if (fs != null)
                {
                    AddConditionToDBFilter(c, f, fs, wrapper);
                }
            }
            else
            {
                string sub_field_name = name.Substring(0, pos).Trim();
                GALRIRIX.Filters.Interface.SubFilter sf = FindSubFilter(fspecs, sub_field_name);
                if (sf != null)
                {
                    AddConditionToDBFilter(c, name.Substring(pos + 1).Trim(), f, sf.Filters, sf);
                }
            }
        }
        #endregion
        #region Public
        public static GALRIRIX.Filters.Interface.CustomDBFilter ToCustomDBFilter(IConditionList conditions, GALRIRIX.Filters.Interface.FilterItemsSpecs filterSpec)
        {
            // The new filter is built over filterSpec, and conditions are added in list order.
            GALRIRIX.Filters.Interface.CustomDBFilter f = new GALRIRIX.Filters.Interface.CustomDBFilter(filterSpec);

            foreach (ICondition c in conditions)
            {
                AddConditionToDBFilter(c, f);
            }
            return f;
        }
        #endregion
    }
}
