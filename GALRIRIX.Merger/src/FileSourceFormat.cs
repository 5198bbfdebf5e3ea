/*
 * Numbers the two source file formats: CSV from 1, XML as 2.
 */
namespace GALRIRIX.Merger
{
	internal enum FileSourceFormat
	{
		CSV = 1,
		XML
	}
}
