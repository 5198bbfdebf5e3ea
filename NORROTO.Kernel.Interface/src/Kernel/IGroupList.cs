/*
 * Group list whose new indexer returns IGroup items directly.
 */
using System;
using System.Collections.Generic;

namespace NORROTO.Kernel
{
  public interface IGroupList : IEnumerable<IGroup>, IGroupBaseList
  {
    new IGroup this[Int32 index] { get; }
  }
}
