/*
 * Holds the XML text an importer reads from, leaving parsing and adding to each subclass's Do.
 */
using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects
{
	public abstract class AbstractImporterFromXmlBase : AbstractImporterBase
	{
		protected string m_XmlString;

		public AbstractImporterFromXmlBase(IHome home, string xmlstring) : base(home)
		{
			m_XmlString = xmlstring;
		}

		public abstract override void Do();
	}
}
