/*
 * Declares filter-field specifications for address records. Each class lazily creates its own
 * FilterItemsNhSpecs bound to "Address" and registers static SFNhISpec entries against it. Each
 * entry pairs a property name with a Russian display caption, a SQL type and a ":" argument. The
 * Russian class covers the structured address parts, and the foreign class covers a country and a
 * free-form line.
 */
using System;
using System.Data;
using GALRIRIX.Filters.InterfaceNhibernate;

namespace NORROTO.FO
{
  public class AddressRussianFO
  {
    /// <summary>
    /// Has no initializer, so it is still null when the static ff_ field initializers below run;
    /// the first of them creates it through F.
    /// </summary>
    private static FilterItemsNhSpecs _F;
    public static FilterItemsNhSpecs F {
      get {
        if (_F == null) _F = new FilterItemsNhSpecs("Address");
        return _F;
      }
    }
    public static SFNhISpec ff_Province = new SFNhISpec(F,"Province","Регион",SqlDbType.VarChar,":");
    public static SFNhISpec ff_Area = new SFNhISpec(F,"Area","Район",SqlDbType.VarChar,":");
    public static SFNhISpec ff_City = new SFNhISpec(F,"City","Город",SqlDbType.VarChar,":");
    public static SFNhISpec ff_Locality = new SFNhISpec(F,"Locality","Населенный пункт",SqlDbType.VarChar,":");
    public static SFNhISpec ff_Street = new SFNhISpec(F,"Street","Улица",SqlDbType.VarChar,":");
    public static SFNhISpec ff_HouseNumber = new SFNhISpec(F,"HouseNumber","Дом",SqlDbType.VarChar,":");
    public static SFNhISpec ff_HousingNumber = new SFNhISpec(F,"HousingNumber","Корпус",SqlDbType.VarChar,":");
    public static SFNhISpec ff_FlatNumber = new SFNhISpec(F,"FlatNumber","Офис/квартира",SqlDbType.VarChar,":");
    public static SFNhISpec ff_ZipCode = new SFNhISpec(F,"ZipCode","Почтовый индекс",SqlDbType.Char,":");
  }
  public class AddressForeignFO
  {
    private static FilterItemsNhSpecs _F;
    public static FilterItemsNhSpecs F {
      get {
        if (_F == null) _F = new FilterItemsNhSpecs("Address");
        return _F;
      }
    }
    public static SFNhISpec ff_Country = new SFNhISpec(F,"Country","Страна",SqlDbType.VarChar,":");
    public static SFNhISpec ff_AddressLine = new SFNhISpec(F,"AddressLine","Строка адреса",SqlDbType.VarChar,":");
  }
}
