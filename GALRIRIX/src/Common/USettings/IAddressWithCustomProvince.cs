/*
 * Address shape whose province is free text, alongside the inherited fields.
 */
namespace GALRIRIX.Common.USettings
{
	public interface IAddressWithCustomProvince : IAddressWithoutProvince
	{
        string Province { get; set; }
	    			

	}
}
