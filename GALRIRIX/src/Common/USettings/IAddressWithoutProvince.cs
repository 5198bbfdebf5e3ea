/*
 * Base address shape with zip code, address line and city, without province.
 */
namespace GALRIRIX.Common.USettings
{
	public interface IAddressWithoutProvince
	{
		string ZipCode { get; set; }
		string AddressLine { get; set; }
		string City { get; set; }
	}
}
