/*
 * Postal address as flat settable strings: structured parts from zip index down to flat number, a
 * free-text form, a country, an affiliate and a type code.
 */
using System;

namespace NORROTO.Kernel
{
  /// <summary>
  /// Адреса
  /// </summary>
  public interface IAddress
  {
    /// <summary>
    /// Тип адреса - <see cref="Kernel.AddressType"/>
    /// </summary>
    string Type { get; set; }
    string id_Address { get; set; }
    /// <summary>
    /// ZipIndex and the number fields are strings, so leading zeros or house numbers with letters
    /// keep their exact form.
    /// </summary>
    string ZipIndex { get; set; }
    string Province { get; set; }
    string Area { get; set; }
    string City { get; set; }
    string Locality { get; set; }
    string Street { get; set; }
    string HouseNumber { get; set; }
    string HousingNumber { get; set; }
    string FlatNumber { get; set; }
    string Country { get; set; }
    string AddressText { get; set; }
    string Affiliate { get; set; }
  }
}
