/*
 * A province is represented here only by its settable name string.
 */
namespace GALRIRIX.Common.USettings
{
	public interface IProvince
	{
        string Name { get; set; }
        			
	}
}
