namespace NORROTO.Kernel
{
	/// <summary>
	/// A client recipient with its registration codes.
	/// </summary>
	public interface IRecipientClient: IRecipientBase
	{
		string Inn { get; set; }
		string Kpp { get; set; }
		string OGRN { get; set; }
	}
}
