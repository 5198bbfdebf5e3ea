namespace NORROTO.Kernel
{
	/// <summary>
	/// Shared by IClientIdentity so INN lookups need only this interface.
	/// </summary>
	public interface IInnIdentity
	{
		/// <summary>
		/// ИНН организации - владельца набора фондов
		/// </summary>
		string Inn { get; set; }
	}
}
