/*
 * Describes an index by its IIdentity name plus index and contract identifiers, a field identity
 * set, a revision and a next-chunk identifier.
 */
namespace NORROTO.Extra.Description
{
  public interface IIndex : IIdentity
  {
    string id_Index { get; set; }
    IIdentities Fields { get; set; }
    string id_IndexContract { get; set; }
    long Revision { get; set; }
    string id_NextChunk { get; set; }
  }
}
