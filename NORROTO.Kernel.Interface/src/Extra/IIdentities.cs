/*
 * A sequence of IIdentity items given its own type, with nothing beyond enumeration.
 */
using System.Collections.Generic;

namespace NORROTO.Extra
{
  public interface IIdentities : IEnumerable<IIdentity>
  {
  }
}
