/*
 * Combines short identity and Inn with the Kpp and OGRN string properties.
 */
namespace NORROTO.Kernel
{
	public interface IClientIdentity : IClientShortIdentity, IInnIdentity
	{
		string Kpp { get; set; }
		string OGRN { get; set; }
	}
}
