/*
 * One grid column's sort setting: the property it sorts by, its caption, its position in the sort
 * order, and a direction string. Name and title start empty, the direction starts null, and the
 * index starts at 0.
 */
using System;

namespace NORROTO.NHiber
{
    [Serializable]
    public class SortOrderColumnInfo : ISortOrderColumnInfo
    {
        #region свойства
        /// <summary>
        /// Имя свойства
        /// </summary>
        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }
        /// <summary>
        /// Название колонки
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        /// <summary>
        /// Позиция, по которой сортировать
        /// </summary>
        public int SortIndex
        {
            get { return _SortIndex; }
            set { _SortIndex = value; }
        }
        /// <summary>
        /// Направление сортировки
        /// </summary>
        public string SortDirection
        {
            get { return _SortDirection; }
            set { _SortDirection = value; }
        }
        #endregion
        #region поля
        private string _FieldName = string.Empty, _Title = string.Empty;
        private int _SortIndex;
        private string _SortDirection;
        #endregion
    }
}
