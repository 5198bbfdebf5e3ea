using System.Configuration;
using System.Xml;

namespace GALRIRIX.UIProcess.Config
{
	/// <summary>
	/// Configuration section handler class for the uiprocess configuration section.
	/// </summary>
	public class UIProcessConfigurationSectionHandler : IConfigurationSectionHandler
	{
		#region IConfigurationSectionHandler Members

		/// <summary>
		/// Constructor
		/// </summary>
		public UIProcessConfigurationSectionHandler()
		{}

		/// <summary>
		/// Returns the section XML node as is.
		/// </summary>
		/// <param name="parent">Parent object.</param>
		/// <param name="configContext">Configuration context object.</param>
		/// <param name="section">Section XML node.</param>
		public object Create(object parent, object configContext, System.Xml.XmlNode section) 
		{
			return section;
		}

		#endregion
	}
}
