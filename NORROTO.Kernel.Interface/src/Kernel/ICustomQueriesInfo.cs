namespace NORROTO.Kernel
{
    /// <summary>
    /// Параметры запроса и его логин и пароль к БД
    /// </summary>
    public interface ICustomQueriesInfo
    {
        /// <summary>
        /// Credential and Queries travel together so queries run under the supplied login.
        /// </summary>
        ICredential Credential { get; set; }
        ICustomQueries Queries { get; set; }
    }
}
