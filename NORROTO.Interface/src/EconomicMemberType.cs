namespace NORROTO
{
    /// <summary>
    /// Значения IEconomicMember.em_type.
    /// </summary>
    public static class EconomicMemberType
    {
        /// <summary>
        /// Юридическое лицо.
        /// </summary>
        public const short LEGAL_PERSON = 2;
    }
}
