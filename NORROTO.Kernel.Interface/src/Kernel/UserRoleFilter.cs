namespace NORROTO.Kernel
{
    /// <summary>
    /// Содержит возможные значения для фильтрации.
    /// </summary>
    public static class UserRoleFilter
    {
        /// <summary>
        /// Роли диадока.
        /// </summary>
        public const string Diadoc = "d";

        /// <summary>
        /// Простые.
        /// </summary>
        public const string Simple = "s";

        /// <summary>
        /// Все.
        /// </summary>
        public const string All = "a";
    }
}
