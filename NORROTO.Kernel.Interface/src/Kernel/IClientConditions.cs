/*
 * Client query filter that adds client, type, contragent group and system identifiers to list and
 * correspondent conditions. DuplicateOf holds a whole client field set rather than an identifier.
 */
using System;

namespace NORROTO.Kernel
{
  public interface IClientConditions
    : IUserClientConditions, IFilteredListQueryConditions, ICorrespondentConditions
  {
    string id_Client { get; set; }
    string Type { get; set; }
    string id_ContragentGroup { get; set; }

    string id_System { get; set; }

    IClientFields DuplicateOf { get; set; }
  }
}
