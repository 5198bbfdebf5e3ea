/*
 * Base for predefined filter sets: subclasses assign the All filter, and Filters stays null unless
 * overridden.
 */
using System.Collections;
using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Interface;
using GALRIRIX.BLL;

namespace GALRIRIX.Filters.Predefined
{
	public class BaseFilter
	{
		protected NamedCustomDBFilter m_All;
		public NamedCustomDBFilter All { get { return m_All; } }

		virtual public ICollection Filters { get { return null; } }
	}
}
