namespace NORROTO
{
    /// <summary>
    /// Контрагент - физическое лицо.
    /// </summary>
    public interface INaturalPerson : IEconomicMember, GALRIRIX.Economic.Subjects.INaturalPerson
    {
    }
}
