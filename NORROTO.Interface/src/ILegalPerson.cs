namespace NORROTO
{
    /// <summary>
    /// Контрагент - юридическое лицо.
    /// </summary>
    public interface ILegalPerson : IEconomicMember, GALRIRIX.Economic.Subjects.ILegalPerson
    {
    }
}
