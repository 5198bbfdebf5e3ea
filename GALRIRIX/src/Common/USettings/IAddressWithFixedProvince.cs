/*
 * Address shape whose province is held as an IProvince object, not text.
 */
namespace GALRIRIX.Common.USettings
{
	public interface IAddressWithFixedProvince : IAddressWithoutProvince
	{
		IProvince ProvinceForEdit { get; set; }
	}
}
