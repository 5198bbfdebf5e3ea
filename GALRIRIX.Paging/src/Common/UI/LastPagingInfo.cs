/*
 * Holds the page sizes the user last chose for fixed paging and for fit-to-window paging; the
 * settings dialog fills its count box from one of them when its checkbox changes.
 */
namespace GALRIRIX.Common.UI
{
    /// <summary>
    /// Класс, являющийся хранилищем для значений последних установок пользователя страницы
    /// </summary>
    public class LastPagingInfo
    {
        #region ----- Fields -----

        /// <summary>
        /// Both start at -1, and the status bar copies this value into its page size if paging is
        /// switched on before a size is stored.
        /// </summary>
        private int _lastPagingPortionSize = -1;
        private int _lastPagingPortionSizeFitWindow = -1;

        #endregion

        public int LastPagingPortionSize
        {
            get { return _lastPagingPortionSize; }
            set { _lastPagingPortionSize = value; }
        }

        public int LastPagingPortionSizeFitWindow
        {
            get { return _lastPagingPortionSizeFitWindow; }
            set { _lastPagingPortionSizeFitWindow = value; }
        }
    }
}
