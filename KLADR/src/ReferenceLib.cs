/*
 * Data sources for the reference dialog: each ReferenceBase subclass supplies the record list and
 * the grid column layout shown by the list control. ReferenceCountry reads countries through
 * Home.Instance cast to IFilterHome. It builds its two-column GridInfo on first access and caches
 * it in the base field for the life of the instance.
 */
using NORROTO;
using NORROTO.FO;
using NORROTO.NHiber;
using GALRIRIX.Common;
using System.Collections;
using System.Windows.Forms;

namespace KLADR
{
    ///-----------------------------------------------------------------------------
    /// <summary>
    /// Базовый класс доступа к данным справочника
    /// </summary>
    ///-----------------------------------------------------------------------------
    public abstract class ReferenceBase
    {
        /// <summary>
        /// Cache behind the GridInfo property; null until a subclass builds it on first read.
        /// </summary>
        protected GridInfo _gridInfo;

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Конструктор класса
        /// </summary>
        ///-----------------------------------------------------------------------------
        protected ReferenceBase() {
            this._gridInfo = null;
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Количество колонок
        /// </summary>
        ///-----------------------------------------------------------------------------
        public int ColumnCount {
            // Goes through the abstract GridInfo property, so reading the count builds and caches
            // the subclass layout if needed.
            get { return this.GridInfo.Columns.Count; }
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Индекс максимальной по ширине колонки таблицы
        /// </summary>
        ///-----------------------------------------------------------------------------
        public virtual int ColumnMax
        {
            // Default 0, the first column; ReferenceCountry overrides it with 1.
            get { return 0; }
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Список отсортированных колонок таблицы
        /// </summary>
        ///-----------------------------------------------------------------------------
        public virtual string[] SortedColums
        {
            // Default is an empty array, meaning no columns are listed as sorted.
            get { return new string[0]; }
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Список записей
        /// </summary>
        /// <returns>System.Collections.IList</returns>
        ///-----------------------------------------------------------------------------
        public abstract IList GetList();
        /// <summary>
        /// Subclasses build this on demand and keep it in _gridInfo.
        /// </summary>
        public abstract GridInfo GridInfo { get; }
    }

    ///-----------------------------------------------------------------------------
    /// <summary>
    /// Класс доступа к данным справочника стран
    /// </summary>
    ///-----------------------------------------------------------------------------
    public class ReferenceCountry : ReferenceBase
    {
        
        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Конструктор класса
        /// </summary>
        ///-----------------------------------------------------------------------------
        public ReferenceCountry() : base()
        {
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Список объектов справочника стран
        /// </summary>
        /// <returns>System.Collections.IList</returns>
        ///-----------------------------------------------------------------------------
        public override IList GetList() {
            // Home.Instance must implement IFilterHome, or the cast throws InvalidCastException.
            return ((IFilterHome)(Home.Instance)).GetCountries();
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Список колонок справочника стран
        /// </summary>
        /// <returns>GridInfo</returns>
        ///-----------------------------------------------------------------------------
        public override GridInfo GridInfo {
            get {
                // Built once per instance with Code first and Name second; frmReference makes a
                // new instance on each list load, so the layout is rebuilt there.
                if (this._gridInfo == null)
                    this._gridInfo = new GridInfo(new ColumnInfo[] {
                    GridHelper.MakeColumn("Code", "Код", 20, true),
                    GridHelper.MakeColumn("Name", "Наименование", 450, true)
                });
                // Later reads return the same cached object.
                return this._gridInfo;
            }
        }

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Индекс максимальной по ширине колонки таблицы
        /// </summary>
        /// <returns>int</returns>
        ///-----------------------------------------------------------------------------
        public override int ColumnMax
        {
            // Index 1 is Name, the second column in GridInfo, after Code at index 0.
            get { return 1; }
        }
    }
}
