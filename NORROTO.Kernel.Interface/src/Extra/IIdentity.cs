/*
 * Base naming contract: a settable Name inherited by table, field and index identities.
 */
namespace NORROTO.Extra
{
  public interface IIdentity
  {
    string Name { get; set; }
  }
}
