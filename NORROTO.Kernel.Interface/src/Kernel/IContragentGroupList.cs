/*
 * Contragent group list whose new indexer returns IContragentGroup items directly.
 */
using System;
using System.Collections.Generic;

namespace NORROTO.Kernel
{
  public interface IContragentGroupList : IEnumerable<IContragentGroup>, IGroupBaseList
  {
    new IContragentGroup this[Int32 index] { get; }
  }
}
