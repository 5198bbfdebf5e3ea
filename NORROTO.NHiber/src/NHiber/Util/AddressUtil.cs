/*
 * Copies every field of a Russian address into another existing address object, including the
 * address type read through IAddressType. It then hands both objects to the library's own
 * AddressUtil.CopyFromTo, so any field that call also sets ends with the library's value.
 */
using GALRIRIX.Economic.Subjects;
using GALRIRIX.BLL;

namespace NORROTO.NHiber.Util
{
    public class AddressUtil
    {
        public static void CopyFromTo(IRussianAddress from, IRussianAddress to)
        {
            to.id_Address = from.id_Address;
            to.id_Client = from.id_Client;
            to.Filial = from.Filial;
            to.Country = from.Country;
            to.Area = from.Area;
            to.Locality = from.Locality;
            to.Street = from.Street;
            to.HouseNumber = from.HouseNumber;
            to.HousingNumber = from.HousingNumber;
            to.FlatNumber = from.FlatNumber;
            ((IAddressType)to).addressType = ((IAddressType)from).addressType;
            GALRIRIX.Economic.Subjects.AddressUtil.CopyFromTo(from, to);
        }
    }
}
