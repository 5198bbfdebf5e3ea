namespace NORROTO
{
    /// <summary>
    /// Входящее сообщение.
    /// </summary>
    public interface IIncoming : ILetter
    {
    }
}
