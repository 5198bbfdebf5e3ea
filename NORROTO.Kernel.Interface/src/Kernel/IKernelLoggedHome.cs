namespace NORROTO.Kernel
{
    /// <summary>
    /// Этот интерфейс предоставляет возможность применять дополнительный
    /// процессорный вызов для составления выборки и подготовки массива записей 
    /// из журнальных таблиц.
    /// </summary>
    public interface IKernelLoggedHome
    {
        /// <summary>
        /// Возвращает список записей журнала
        /// </summary>
        /// <param name="cond">Условия выборки</param>
        /// <returns>Массив записей журнала</returns>
        ILogRecordList GetLogRecords(ILogQueryConditions cond);

        /// <summary>
        /// Returns the requested page of log records and the total matching count in maxCount,
        /// which callers need to page through the log.
        /// </summary>
        ILogRecordList GetLogRecordsCount(ILogQueryConditions cond, out int maxCount);
    }
}
