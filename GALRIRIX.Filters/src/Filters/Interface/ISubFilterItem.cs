/*
 * Contract for filter items that append their FROM parts to a shared list.
 */
using System.Collections;
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Interface
{
	public interface ISubFilterItem
	{
		void GetFromParts(ArrayList parts, int i);
	}
}
