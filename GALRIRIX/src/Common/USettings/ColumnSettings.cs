/*
 * Wraps one row of the DColumnSettings table of a DSSettings typed data set as the stored layout
 * of a single grid column. Getters turn null fields into defaults and setters write straight to
 * the row, so the row is the only state. Enums are stored as their names and parsed back on read.
 * New rows come from CreateColumnSettings with only the column name and grid key set, so every
 * other property starts at its default.
 */
using System;
using System.Collections.Generic;
using Xceed.Grid;
using System.Xml.Serialization;

namespace GALRIRIX.Common.USettings
{
    /// <summary>
    /// Settings of one grid column, read from and written to a data set row.
    /// </summary>
    public class ColumnSettings
    {
        #region Свойства
        /// <summary>
        /// The backing row; every property reads and writes it directly, and Delete removes it from
        /// its table.
        /// </summary>
        internal DSSettings.DColumnSettingsRow _Row;
        /// <summary>
        /// ИД и название колонки
        /// </summary>
        public string Name
        {
            // Name has no setter, so the field stays as CreateColumnSettings set it.
            get { return _Row.field; }
        }
        /// <summary>
        /// ИД грида
        /// </summary>
        internal string GridKey
        {
            get { return _Row.key_grid; }
            set { _Row.key_grid = value; }
        }
        /// <summary>
        /// Заголовок колонки
        /// </summary>
        public string Title
        {
            get { return _Row.IstitleNull() ? "" : _Row.title; }
            set { _Row.title = value; ; }
        }
        /// <summary>
        /// Видимость колонки
        /// </summary>
        public bool Visible
        {
            // A null visible field reads as hidden.
            get { return _Row.IsvisibleNull() ? false : _Row.visible; }
            set { _Row.visible = value; }
        }
        /// <summary>
        /// Видимый индекс
        /// </summary>
        public int VisibleIndex
        {
            // A null field reads as -1, as it does in SortIndex and GroupIndex.
            get { return _Row.IsvisibleIndexNull() ? -1 : _Row.visibleIndex; }
            set { _Row.visibleIndex = value; }
        }
        /// <summary>
        /// Индекс сортировки
        /// </summary>
        public int SortIndex
        {
            get { return _Row.IssortIndexNull() ? -1 : _Row.sortIndex; }
            set { _Row.sortIndex = value; }
        }
        /// <summary>
        /// Направление сортировки
        /// </summary>
        public SortDirection SortDirection
        {
            // A null field reads as None; Enum.Parse throws an ArgumentException when the stored
            // text is not a member name. Example: setting None stores "None", which parses back to
            // None.
            get { return (SortDirection)Enum.Parse(typeof(SortDirection), 
                _Row.IssortDirectionNull() ? SortDirection.None.ToString() : _Row.sortDirection); }
            set { _Row.sortDirection = value.ToString(); }
        }
        /// <summary>
        /// Группирующая колонка
        /// </summary>
        public int GroupIndex
        {
            get { return _Row.IsgroupIndexNull() ? -1 : _Row.groupIndex; }
            set { _Row.groupIndex = value; }
        }
        /// <summary>
        /// Форматирование значения
        /// </summary>
        public string FormatSpecifer
        {
            get { return _Row.IsformatSpeciferNull() ? "" : _Row.formatSpecifer; }
            set { _Row.formatSpecifer = value; }
        }
        /// <summary>
        /// Выравнивание данноых
        /// </summary>
        public HorizontalAlignment Aligment
        {
            get { return (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), 
                _Row.IsaligmentNull() ? HorizontalAlignment.None.ToString() : _Row.aligment); }
            set { _Row.aligment = value.ToString(); }
        }
        /// <summary>
        /// Только чтение
        /// </summary>
        public bool ReadOnly
        {
            // Unlike Visible, a null creadonly field reads as true, so a new column counts as
            // read-only until this is set.
            get { return _Row.IscreadonlyNull() ? true : _Row.creadonly; }
            set { _Row.creadonly = value; }
        }
        /// <summary>
        /// Ширина
        /// </summary>
        public int Width
        {
            // A null width reads as 0, and MinWidth below does the same.
            get { return _Row.IswidthNull() ? 0 : _Row.width; }
            set { _Row.width = value; }
        }
        /// <summary>
        /// Мин. ширина
        /// </summary>
        public int MinWidth
        {
            get { return _Row.IsminwidthNull() ? 0 : _Row.minwidth; }
            set { _Row.minwidth = value; }
        }
        #endregion

        #region Конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        internal ColumnSettings(DSSettings.DColumnSettingsRow row)
        {
            _Row = row;
        }
        /// <summary>
        /// Заполнить из настроек колонок
        /// </summary>
        public void FillFromColumnSettings(ColumnSettings colsettings)
        {
            // Only display values are copied; Name and GridKey stay with this row. Because the
            // source getters supply defaults, null fields in the source are written here as
            // concrete values, for example a null width becomes 0.
            this.Title = colsettings.Title;
            this.Visible = colsettings.Visible;
            this.VisibleIndex = colsettings.VisibleIndex;
            this.SortIndex = colsettings.SortIndex;
            this.SortDirection = colsettings.SortDirection;
            this.GroupIndex = colsettings.GroupIndex;
            this.FormatSpecifer = colsettings.FormatSpecifer;
            this.Aligment = colsettings.Aligment;
            this.ReadOnly = colsettings.ReadOnly;
            this.Width = colsettings.Width;
            this.MinWidth = colsettings.MinWidth;
        }
        #endregion

        #region Методы
        /// <summary>
        /// Строковое представление
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
        /// <summary>
        /// Удлаить строку
        /// </summary>
        internal void Delete()
        {
            // The row is removed from its table outright rather than marked deleted, so it leaves
            // no deleted-row entry behind.
            _Row.Table.Rows.Remove(_Row);
        }
        /// <summary>
        /// Создать настройку колонки
        /// </summary>
        /// <param name="ds">Таблица настроек</param>
        /// <param name="name">Название колнки</param>
        /// <param name="grid_key">Ключ грида для которого создается колонка</param>
        internal static ColumnSettings CreateColumnSettings(DSSettings ds, string name, string grid_key)
        {
            // The new row gets only the field name and grid key; everything else stays null and
            // reads as a default through the getters.
            DSSettings.DColumnSettingsRow row = ds.DColumnSettings.NewDColumnSettingsRow();

            row.field = name;
            row.key_grid = grid_key;

            // The row joins the table before it is wrapped, so the setting is part of the data set
            // at once.
            ds.DColumnSettings.AddDColumnSettingsRow(row);

            return new ColumnSettings(row);
        }
        #endregion
    }
}
