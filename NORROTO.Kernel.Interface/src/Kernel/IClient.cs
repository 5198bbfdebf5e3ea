/*
 * Client record that joins blockable state with the identity, type and INN interfaces, and adds
 * four settable boolean flags.
 */
namespace NORROTO.Kernel
{
  public interface IClient : IBlockable, ITypeIdentity, IClientIdentity, IClientShortIdentity, IInnIdentity
  {
    bool cmdEnabled { get; set; }
    bool inAddressBook { get; set; }
    bool hasLetters { get; set; }
    bool hasContract { get; set; }
  }
}
