/*
 * Imports address data from two dBase files into the application's Jet database.
 * ImportKLADR.Initialize must run first: it stores the database path and builds a
 * ConnectionManagerADOX from the string made by DatabaseUtil.GetConnectionString. LinkTable then
 * drops the previous KLADR1 and STREET1 tables and opens an ADOX catalog through that manager,
 * which calls ADOXUtil.OpenAdoxConnection. It links the two dBase tables, closes the catalog, and
 * copies their rows into the kladr and street tables with SQL. The manager keeps the open catalog
 * in one field, so each close acts on whatever the last open stored.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using ADOX;

using Microsoft.Win32;
using System.Windows.Forms;
using System.Reflection;
using GALRIRIX.Common;
using NORROTO;
using NORROTO.FO;

using Microsoft.VisualBasic;


namespace KLADR
{
    /// <summary>
    /// Exception class that is thrown by application based on this library when a process
    /// ends but some warning should be displayed to the user.
    /// </summary>
    public class WarningException : Exception
    {
        /// <summary>
        /// Both constructors pass their arguments straight to Exception; ConnectionManagerADOX
        /// throws the two-argument form to wrap a failed open.
        /// </summary>
        public WarningException(String message) : base(message)
        {}

        public WarningException(String message, Exception innerException) : base(message, innerException)
        {}
    }

    public class DatabaseUtil
    {
        public const string ADATABASE_USER = "Admin";

        #region Connection String Formatting

        /// <summary>
        /// Gets a connection string that can be used to open a Jet (Access) database.
        /// </summary>
        public static String GetConnectionString(String ADatabasePath, String AShareMode)
        {
            // Builds a Jet OLEDB 4.0 string of semicolon-separated parts: provider, quoted data
            // source path, a password entry and the encryption flag.
            System.Text.StringBuilder szConn = new System.Text.StringBuilder();
            szConn.Append("Provider=Microsoft.Jet.OLEDB.4.0;");
            szConn.Append("Data Source=\"" + ADatabasePath + " \";");
            szConn.Append("Jet OLEDB:Database Password=\"" + "" + "\";");
            szConn.Append("Jet OLEDB:Encrypt Database=True;");
            return szConn.ToString();
        }

        #endregion

        #region Creating Linked Tables

        /// <summary>
        /// Creates a linked table in a database using ADOX.
        /// </summary>
        public static void CreateLinkedTable(Catalog adoxCat, String ATableName, String ARemoteTableName, string ADatabasePath, String AProviderString)
        {
            // The table is bound to the catalog before any property is set, because ADOX exposes
            // the Jet provider properties only through a table that has a parent catalog.
            Table tblNew = new Table();
            tblNew.ParentCatalog = adoxCat;
            tblNew.Name = ATableName;
            // For dBase, the link data source is the folder and the remote name is the file's
            // table name. For example, "KLADR" with pathStr links kladr.dbf in that folder.
            tblNew.Properties["Jet OLEDB:Link Datasource"].Value = ADatabasePath;
            tblNew.Properties["Jet OLEDB:Remote Table Name"].Value = ARemoteTableName;
            tblNew.Properties["Jet OLEDB:Create Link"].Value = true;
            // With null, the Link Provider String property is not set at all.
            if (AProviderString != null)
                tblNew.Properties["Jet OLEDB:Link Provider String"].Value = AProviderString;
            // Appending to Tables is what creates the link in the database; LinkTable drops KLADR1
            // and STREET1 beforehand so these names are free.
            adoxCat.Tables.Append(tblNew);
        }

        #endregion
    }

    /// <summary>
    /// OpenConnection returns m_Connection rather than the override's return value, so every
    /// subclass must store its connection in that field inside InternalOpenConnection.
    /// </summary>
    public abstract class ConnectionManagerBase
    {
        protected String m_ConnectionString;
        protected Object m_Connection;

        public ConnectionManagerBase(String connectionString)
        {
            m_ConnectionString = connectionString;
        }

        protected abstract Object InternalOpenConnection();
        protected abstract void InternalCloseConnection();

        public Object OpenConnection()
        {
            InternalOpenConnection();
            return m_Connection;
        }

        public void CloseConnection()
        {
            InternalCloseConnection();
        }
    }

    public class ConnectionManagerADOX : ConnectionManagerBase
    {
        public ConnectionManagerADOX(String connectionString) : base(connectionString)
        {}

        /// <summary>
        /// A failure in OpenAdoxConnection is rethrown as WarningException with the original as its
        /// inner exception, and m_Connection keeps its previous value.
        /// </summary>
        protected override Object InternalOpenConnection()
        {
            try
            {
                m_Connection = ADOXUtil.OpenAdoxConnection(m_ConnectionString);
            }
            catch (Exception ex)
            {
                throw new WarningException("Failed to open ADOX connection", ex);
            }

            return m_Connection;
        }

        protected override void InternalCloseConnection()
        {
            // With no open connection the cast yields null and CloseAdoxConnection's catch absorbs
            // the resulting error; the field is cleared so AdoxCatalog returns null after a close.
            ADOXUtil.CloseAdoxConnection((Catalog) m_Connection);
            m_Connection = null;
        }

        /// <summary>
        /// Null before the first OpenConnection and after each CloseConnection.
        /// </summary>
        public ADOX.Catalog AdoxCatalog
        {
            get {return (ADOX.Catalog) m_Connection;}
        }
    }

    /// <summary>
    /// All state is static, so Initialize must run before LinkTable and every caller shares one
    /// connection manager and path.
    /// </summary>
    public class ImportKLADR
    {

        #region Private Member Variables

        /// <summary>
        /// The current database connection, or null if there is no current connection.
        /// </summary>
        public static ConnectionManagerADOX g_ADOXConnection = null;

        public static string g_DatabasePath = "";

        public static string g_ShareMode = "Share Deny None";
        #endregion

        public static void Initialize(string databasePath)
        {
            g_DatabasePath = databasePath ;

            string connectionString = DatabaseUtil.GetConnectionString(g_DatabasePath, g_ShareMode);

            // creates and initialize ADOXConnection
            g_ADOXConnection = new ConnectionManagerADOX(connectionString);
        }


        /// <summary>
        /// pathStr must be the folder holding kladr.dbf and street.dbf, not the path of a file.
        /// </summary>
        public static void LinkTable(string pathStr)
        {
            ADOX.Catalog ADOx;

            // If either file is missing, a warning naming the folder is shown and the database is
            // left untouched.
            if (!(System.IO.File.Exists(System.IO.Path.Combine(pathStr, "kladr.dbf")))  ||
                !(System.IO.File.Exists(System.IO.Path.Combine(pathStr, "street.dbf"))))
            {
                Alert.Warning(null, string.Format("Директория \"{0}\" не содержит файлы базы КЛАДР: kladr.dbf и street.dbf. Укажите путь до базы КЛАДР и попробуйте еще раз.", pathStr));
                return;
            }

            try
            {
                // HomeUpdate works on the same database path; the catalog is opened only after the
                // old tables are dropped and closed again before the row copy.
                HomeUpdate upd = new HomeUpdate(g_DatabasePath);
                upd.DoSQLCommand( "drop table kladr1");
                upd.DoSQLCommand("drop table street1");

                // Needs g_ADOXConnection, which is null until Initialize has run.
                ADOx = (ADOX.Catalog)g_ADOXConnection.OpenConnection();

                // KLADR1 links kladr.dbf and STREET1 links street.dbf in pathStr; the provider
                // string selects the dBase 5.0 driver.
                DatabaseUtil.CreateLinkedTable(ADOx, "KLADR1", "KLADR", pathStr,
                            "dBase 5.0;HDR=NO;IMEX=2;");
                DatabaseUtil.CreateLinkedTable(ADOx, "STREET1", "STREET", pathStr,
                            "dBase 5.0;HDR=NO;IMEX=2;");
                g_ADOXConnection.CloseConnection();

                // The targets are emptied first, so the inserts replace their content instead of
                // adding to it.
                upd.DoSQLCommand("delete from kladr");
                upd.DoSQLCommand("delete from street");

                // The dBase column index is aliased to kladrindex or streetindex, and socr to
                // shortname, to match the target columns; code and name copy across unchanged.
                upd.DoSQLCommand("insert into kladr (code, kladrindex, name, shortname) select code, index as kladrindex, name, socr as shortname from kladr1");
                upd.DoSQLCommand("insert into street (code, streetindex, name, shortname) select code, index as streetindex, name, socr as shortname from street1");

                // Reached only when both inserts have run without throwing.
                KLADRFO.ClearCash();
                STREETFO.ClearCash();
            }
            catch (Exception ex)
            {
            }


        }

    }

    /// <summary>
    /// Static helpers only; the private constructor prevents instances.
    /// </summary>
    public class ADOXUtil {
        private ADOXUtil(){}

        /// <summary>
        /// Creates an ADODB connection by late binding, opens it and attaches it to a new ADOX
        /// Catalog. An error from Open propagates to the caller unchanged.
        /// </summary>
        public static Catalog OpenAdoxConnection(String AConnectionString)
        {
            object ADOConnObj;
            object[] aParams;
            Catalog Result = null;

            ADOConnObj = null;
            System.Type ADOConnType;
            // ADODB.Connection is created late-bound; the ADOX stand-in carries the class, as
            // there is no COM registration on this host.
            ADOConnType = typeof(ADODB.Connection);
            ADOConnObj = Activator.CreateInstance(ADOConnType);
            // Open is called through reflection with the connection string as its only argument.
            ADOConnType.InvokeMember("Open", BindingFlags.InvokeMethod, null, ADOConnObj, aParams = new object[] { AConnectionString });
            Result = new Catalog();
            // The catalog reads and changes schema through the connection assigned here.
            Result.ActiveConnection = ADOConnObj;
            return Result; // ADOX catalog
        }


        /// <summary>
        /// Closes the catalog's ADODB connection, detaches it, releases the catalog's COM
        /// reference, then forces a garbage collection and waits for finalizers. Any exception,
        /// including one caused by a null catalog, is swallowed.
        /// </summary>
        public static void CloseAdoxConnection(Catalog adoxCatalog) {
            try {
                object ADOConnObj = adoxCatalog.ActiveConnection;
                System.Type ADOConnType = ADOConnObj.GetType();
                //call the internal Close method
                ADOConnType.InvokeMember("Close", BindingFlags.InvokeMethod, null, ADOConnObj, new object[] { });
                //dispose connection objects
                adoxCatalog.ActiveConnection = null;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(adoxCatalog);
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            } catch {
                // ignore exceptions
            }
        }
    }

}
