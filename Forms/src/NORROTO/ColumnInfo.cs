/*
 * Describes one grid column and normalises its sort direction to a one-letter code, "A" or "D", or
 * empty for no direction. There are two constructor families. One takes Xceed.Grid enum values and
 * maps the direction. The other takes strings, stores the direction as given and parses the
 * alignment name. The longer overloads chain to these and then set the tool-grid and two-line
 * flags. IsSortedAscending reads the stored code, and ToString returns the title, so a control
 * listing these objects shows titles.
 */
using System;
using Xceed.Grid;

namespace NORROTO
{
    public class ColumnInfo
    {
        public string FieldName;
        public string Title;
        public int Width;
        public int SortIndex = -1;
        /// <summary>
        /// Stays empty when an enum constructor gets a direction other than Ascending or
        /// Descending; the string constructors store any text unchanged.
        /// </summary>
        public string SortDirection = string.Empty;
        public bool CanBeSorted = true;
        public int GroupIndex = -1;
        public bool Visible;
        public bool ReadOnly;
        public HorizontalAlignment HorizontalAlignment = HorizontalAlignment.Left;
        public string FormatSpecifier;
        public int VisibleIndex;
        /// <summary>
        /// True unless an overload taking ShowInToolGrid sets it; isTwoLine likewise stays false
        /// unless the twoLine overload is used.
        /// </summary>
        public bool isShowInToolGrid = true;
        public bool isTwoLine;

        public ColumnInfo(string fieldName, string title, int width, int sortIndex, SortDirection sortDirection, int groupIndex, bool visible, bool readOnly, HorizontalAlignment horizontalAlignment, string formatSpecifier, bool canBeSorted)
        {
            FieldName = fieldName;
            Title = title;
            Width = width;
            CanBeSorted = canBeSorted;
            SortIndex = sortIndex;
            // Only Ascending and Descending are mapped, so any other value leaves SortDirection
            // empty and IsSortedAscending returns false.
            switch (sortDirection)
            {
                case Xceed.Grid.SortDirection.Ascending:
                    SortDirection = "A";
                    break;
                case Xceed.Grid.SortDirection.Descending:
                    SortDirection = "D";
                    break;
            }
            GroupIndex = groupIndex;
            Visible = visible;
            ReadOnly = readOnly;
            HorizontalAlignment = horizontalAlignment;
            FormatSpecifier = formatSpecifier;
        }
        /// <summary>
        /// Runs the full enum constructor first, then overrides the tool-grid flag it left at its
        /// default.
        /// </summary>
        public ColumnInfo(string fieldName, string title, int width, int sortIndex, SortDirection sortDirection, int groupIndex, bool visible, bool readOnly, HorizontalAlignment horizontalAlignment, string formatSpecifier, bool canBeSorted, bool ShowInToolGrid): 
            this(fieldName, title, width, sortIndex, sortDirection, groupIndex, visible, readOnly, horizontalAlignment, formatSpecifier, canBeSorted) 
        {
            isShowInToolGrid = ShowInToolGrid;
        }
        public ColumnInfo(string fieldName, string title, int width, int sortIndex, SortDirection sortDirection, int groupIndex, bool visible, bool readOnly, HorizontalAlignment horizontalAlignment, string formatSpecifier, bool canBeSorted, bool ShowInToolGrid,bool twoLine) : 
            this(fieldName, title, width, sortIndex, sortDirection, groupIndex, visible, readOnly, horizontalAlignment, formatSpecifier, canBeSorted) 
        {
            isShowInToolGrid = ShowInToolGrid;
            isTwoLine = twoLine;
        }
        /// <summary>
        /// String-based variant: the direction text is kept verbatim, so only exactly "A" later
        /// counts as ascending.
        /// </summary>
        public ColumnInfo(string fieldName, string title, int width, int sortIndex, string sortDirection, int groupIndex, bool visible, bool readOnly, string horizontalAlignment, string formatSpecifier, bool canBeSorted)
        {
            FieldName = fieldName;
            Title = title;
            Width = width;
            SortIndex = sortIndex;
            SortDirection = sortDirection;
            CanBeSorted = canBeSorted;
            GroupIndex = groupIndex;
            Visible = visible;
            ReadOnly = readOnly;
            // Parsing ignores case, so "left" and "Left" both give Left; an unknown name throws
            // ArgumentException and a null name throws ArgumentNullException, so the object is not
            // created.
            HorizontalAlignment = ((HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), horizontalAlignment, true));
            FormatSpecifier = formatSpecifier;
        }
        public ColumnInfo(string fieldName, string title, int width, int sortIndex, string sortDirection, int groupIndex, bool visible, bool readOnly, string horizontalAlignment, string formatSpecifier, bool canBeSorted, bool ShowInToolGrid):
            this(fieldName, title, width, sortIndex, sortDirection, groupIndex, visible, readOnly, horizontalAlignment, formatSpecifier, canBeSorted)
	    {
            isShowInToolGrid = ShowInToolGrid;
	    }
        public override string ToString()
        {
            return Title;
        }
        /// <summary>
        /// Ordinal comparison, so "a", "D" or an empty string all give false.
        /// </summary>
        public bool IsSortedAscending()
        {
            return SortDirection == "A";
        }
    }
}
