/*
 * Serves as the base for the folder import and export processes. It holds the home object, the
 * current user, the XML file path and the progress counters that subclasses update and report, and
 * it leaves Do to them. CreateStringMessage wraps plain text in a private IMessageBuilder for the
 * progress callbacks.
 */
using NORROTO;
using log4net;
using GALRIRIX.Common;

namespace ImportExport
{
	public abstract class ImportExportGroupsBase : LongProcess
	{
		private static ILog log = LogManager.GetLogger(typeof(ImportExportGroupsBase));

		public IHomeBase m_Home;
		public IUser m_CurrentUser;
		public string m_FileXml = string.Empty;

		public int maxCount = 0;
		public int read_count = 0;
		public int add_count = 0;
		public int update_count = 0;
		public int delete_count = 0;

		public ImportExportGroupsBase(IHomeBase home, IUser currentUser, string fileXml)
		{
			this.m_Home = home;
			this.m_CurrentUser = currentUser;
			this.m_FileXml = fileXml;
		}

		protected IMessageBuilder CreateStringMessage(string mess)
		{
			return new StringMessageBuilder(mess);
		}

		#region Implementation of IProcessable

		public abstract override void Do();

		#endregion

		private class StringMessageBuilder : IMessageBuilder
		{
			private string m_Mess;

			public StringMessageBuilder(string mess)
			{
				m_Mess = mess;
			}

			#region Implementation of IMessageBuilder

			public string MessageText
			{
				get { return m_Mess; }
			}

			#endregion
		}
	}
}
