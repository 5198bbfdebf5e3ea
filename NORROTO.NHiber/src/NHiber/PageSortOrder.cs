/*
 * Holds one interface page's sort settings: the page name, whether sorting is allowed, and the
 * column entries. SettingsSortOrder serializes these to and from XML as part of its Pages list.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Параметры сортировки для страницы интерфейса
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SortOrderColumnInfo))]
    public class PageSortOrder : IPageSortOrder
    {
        #region свойства
        /// <summary>
        /// Имя страницы
        /// </summary>
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public bool CanBeSorted
        {
            get { return _CanBeSorted; }
            set { _CanBeSorted = value; }
        }

        /// <summary>
        /// Параметры сортировки для колонок грида
        /// </summary>
        [XmlArrayItem(typeof(SortOrderColumnInfo))]
        public IList SortOrderColumnInfos { get { return _SortOrderColumnInfos; } }
        #endregion
        #region поля
        private string _Name = string.Empty;
        /// <summary>
        /// Pages are sortable unless settings say otherwise.
        /// </summary>
        private bool _CanBeSorted = true;
        private ArrayList _SortOrderColumnInfos = new ArrayList();
        #endregion

        #region IPageSortOrder implementation
        /// <summary>
        /// Linear scan using ordinal string equality. Every stored item must be a
        /// SortOrderColumnInfo, or the foreach cast throws InvalidCastException.
        /// </summary>
        public bool ContainsColumn(string fieldName)
        {
            foreach (SortOrderColumnInfo sortOrder in SortOrderColumnInfos)
                if (sortOrder.FieldName == fieldName)
                    return true;
            return false;
        }
        #endregion
    }
}
