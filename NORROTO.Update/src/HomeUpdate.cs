/*
 * Checks an Access (Jet) database file's schema version against the version this program expects,
 * and upgrades the file in place by running embedded SQL scripts one version step at a time.
 * NeedUpdate compares VersionDB, which is read from the DB_scheme table, with the static
 * CurrentVersionProgram. CheckScheme acts on that result, asks the user, and calls UpdateDatabase.
 * UpdateDatabase first copies the file to a .bak backup, then parses and executes the script for
 * each matching row of the version table, restoring the backup on failure and deleting it on
 * success. ScriptParser splits a script into semicolon-terminated statements.
 */
using System;
using System.Collections;
using System.Text;
using System.Data.OleDb;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Data;

namespace NORROTO
{
	/// <summary>
	/// Summary description for HomeUpdate.
	/// </summary>
	public class HomeUpdate
	{
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(HomeUpdate));
		/// <summary>
		/// Built once in the constructor; every method opens its own connection from it, so no
		/// connection is held between calls.
		/// </summary>
		private string connString;
		/// <summary>
		/// Path of the database file as passed in; the backup path is this plus ".bak".
		/// </summary>
		private string fileName;
		/// <summary>
		/// Upgrade steps, one per row: target version, source version, and the name of the embedded
		/// script for that step. Rows are ascending and each source equals the previous target,
		/// which lets UpdateDatabase chain them in one pass.
		/// </summary>
		private object[,] version =
			{
				{42, 41, "41_to_42.sql" },
				{43, 42, "42_to_43.sql"},
                {44, 43, "43_to_44.sql"},
                {45, 44, "44_to_45.sql"},
                {46, 45, "45_to_46.sql"},
                {47, 46, "46_to_47.sql"},
                {48, 47, "47_to_48.sql"},
                {49, 48, "48_to_49.sql"},
                {50, 49, "49_to_50.sql"},
                {51, 50, "50_to_51.sql"},
                {52, 51, "51_to_52.sql"},
                {53, 52, "52_to_53.sql"},
                {54, 53, "53_to_54.sql"},
                {55, 54, "54_to_55.sql"},
                {56, 55, "55_to_56.sql"},
                {57, 56, "56_to_57.sql"},
                {58, 57, "57_to_58.sql"},
                {59, 58, "58_to_59.sql"},
                {60, 59, "59_to_60.sql"},
                {61, 60, "60_to_61.sql"},
                {62, 61, "61_to_62.sql"},
                {63, 62, "62_to_63.sql"},
			};

		/// <summary>
		/// Schema version this build works with; VersionNORROTO returns it, and rows whose target
		/// is above it are never applied.
		/// </summary>
		public static int CurrentVersionProgram = 63;

		/// <summary>
		/// Result of NeedUpdate: the versions are equal, the database is older than the program, or
		/// the database is newer than the program.
		/// </summary>
		public enum Update : byte {NotNeedUpdate, NeedUpdateDB, NeedUpdateProgram}

        public HomeUpdate(string filename)
		{
			// Jet 4.0 OLE DB provider; Share Deny None lets other connections open the same file
			// while this one is open.
			connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Mode=Share Deny None;";
			fileName = filename;
            
		}

        /// <summary>
        /// Returns the Version column of the first row of DB_scheme, or 0 when that table is
        /// absent, has no rows, or an OleDbException occurs, so a file without schema information
        /// reads as version 0.
        /// </summary>
        public int VersionDB()
        {
            OleDbConnection conn = new OleDbConnection(connString);
            try
            {
                conn.Open();

                DataTable schema = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                // The flag stays true only when no table named DB_scheme is among the user tables;
                // finding that table clears it.
                bool exists = true;
                foreach (DataRow row in schema.Rows)
                {
                    if (row[2].ToString() == "DB_scheme")
                    {
                        exists = false;
                    }
                }

                if (exists)
                {
                    return 0;
                }

                OleDbCommand cmd = new OleDbCommand("SELECT Version FROM DB_scheme", conn);
                OleDbDataReader reader = cmd.ExecuteReader();
                int version = 0;
                if (reader.Read())
                {
                    // Only the first row is read, and the value must be stored as an integer for
                    // this cast.
                    version = (int)reader[0];
                }
                reader.Close();
                return version;
            }
            catch (OleDbException ex)
            {
                log.Error("Ошибка при получении версии базы данных", ex);
                return 0;
            }        
            finally
            {
                // Runs on every path, including the early return of 0, so the file is not left
                // open.
                conn.Close();
            }
          }

        /// <summary>
        /// Reports the compiled-in CurrentVersionProgram as the program's version.
        /// </summary>
        public int VersionNORROTO(string MainEXE)
        {
            return CurrentVersionProgram;
        }

        /// <summary>
        /// Example: a database at 60 with program 63 gives NeedUpdateDB; a file without DB_scheme
        /// reads as 0 and also gives NeedUpdateDB; a database at 64 gives NeedUpdateProgram.
        /// </summary>
        public HomeUpdate.Update NeedUpdate(string fileNORROTO)
		{
			int dbver = VersionDB();
			int norroto = VersionNORROTO(fileNORROTO);
            log.ErrorFormat("VersionDB = {0}", dbver);
            log.ErrorFormat("VersionNORROTO = {0}", norroto);

            if (dbver == norroto)
				return Update.NotNeedUpdate;
            if (dbver > norroto)
                return Update.NeedUpdateProgram;
            return Update.NeedUpdateDB;
		}

        void ExecuteCmd(OleDbConnection conn, string str)
        {
            OleDbCommand cmd = conn.CreateCommand();
            cmd.CommandText = str;
            cmd.ExecuteNonQuery();
            // Pumps the message loop after each statement so the progress window stays responsive.
            Application.DoEvents();
            log.ErrorFormat("ok query |{0}|", str);
        }


        /// <summary>
        /// Returns the first column of the first row as an int; returns 0 when there is no row or
        /// an OleDbException is raised, which is only logged.
        /// </summary>
        int SafeExecuteCmdResultInt(OleDbConnection conn, string str)
        {
            int res = 0;
            try
            {
                OleDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = str;
                OleDbDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    res = (int)reader[0];
                }
                reader.Close();
            }
            catch (OleDbException ex)
            {
                log.Error("Ошибка при обновлении базы данных", ex);
                log.Error(string.Format("была попытка выполнения команды: |{0}|", str));
            }
            return res;
        }

        /// <summary>
        /// Like ExecuteCmd, but an OleDbException is logged and swallowed, so the caller carries
        /// on.
        /// </summary>
        void SafeExecuteCmd(OleDbConnection conn, string str)
        {
            try
            {
                ExecuteCmd(conn, str);
            }
            catch (OleDbException ex)
            {
                log.Error("Ошибка при обновлении базы данных", ex);
                log.Error(string.Format("была попытка выполнения команды: |{0}|", str));
            }
        }

		/// <summary>
		/// Returns true only if at least one step was applied and every applied step succeeded; a
		/// file that no row starts from returns false after the backup is made and removed.
		/// </summary>
		public bool UpdateDatabase(string fileNORROTO)
		{
            bool wasSucceeded = false;
            int norroto = VersionNORROTO(fileNORROTO);
            int db = VersionDB();
            log.ErrorFormat("UpdateDatabase : VersionDB = {0}", db);
            log.ErrorFormat("UpdateDatabase : VersionNORROTO = {0}", norroto);
			FormProgress fp = new FormProgress();
			// Each row holds three elements, so this is the row count (22); the bar has one extra
			// slot for the backup.
			int count = version.Length/3;
			fp.progressBar.Maximum = count + 1;
			fp.Show();
			Application.DoEvents();
            fp.labelStatus.Text = "Резервное копирование базы данных";
            // The backup is taken before any step, so a rollback returns the file to its state
            // before the first step and undoes earlier successful steps too. A null result means
            // the copy succeeded.
            string err = BackupDB();
            if(err != null)
            {
                string a = string.Format("Резервное копирование базы данных закончилось с ошибкой.\n{0}\n Обновление базы невозможно!",err);
                SplashController.AlertInfoSplash(a);
                fp.Close();
                return false;
            }
			fp.progressBar.Value++;
            fp.labelStatus.Text = "Обновление базы данных";
            for (int i = 0; i < count; i++)
            {
                // проверка номера версии для каждого конкретного обновления
                if ((int)version[i, 0] <= norroto && ((int)version[i, 1] == db))
                {
                    wasSucceeded = true; // мы начали обновления физическое
                    OleDbConnection conn = new OleDbConnection(connString);
                    // здесь фиксации команды исполнения SQL
                    String currentSQL = "";
                    
                    try
                    {
                        conn.Open();
                        // Runs the version-specific data repair, keyed by the version being
                        // upgraded from, before that step's script.
                        SafeAdditionalyUpdating(db, conn);

                        // If no resource has this name, the stream is null and the ScriptParser
                        // constructor throws; the catch below turns that into a rollback.
                        Stream st = Assembly.GetExecutingAssembly().GetManifestResourceStream("Contact.Update.DBUpdate." + version[i, 2]);

                        ScriptParser sp = new ScriptParser(st);
                        if (!sp.Parse())
                        {
                            log.ErrorFormat("can not parse update script {0}", i);
                            // The connection is closed before RestoreDB because the copy replaces
                            // the database file itself.
                            conn.Close();
                            RestoreDB();
                            fp.Close();
                            return false;
                        }
                        foreach (string s in sp.Statements)
                        {
                            currentSQL = s;
                            OleDbCommand cmd = conn.CreateCommand();
                            cmd.CommandText = s;
                            cmd.ExecuteNonQuery();
                            Application.DoEvents();
                            log.ErrorFormat("ok query |{0}|", s);
                        }

                        // Advancing db is what makes the next row in the table match.
                        db++;
                    }
                    catch (Exception ex)
                    {
                        log.Error("Ошибка при обновлении базы данных", ex);
                        log.Error(string.Format("была попытка выполнения команды: |{0}|", currentSQL));
                        fp.labelStatus.Text = "Откат изменений";
                        conn.Close();
                        RestoreDB();
                        fp.Close();
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                // The bar advances for every row, applied or skipped, so it reaches its maximum.
                fp.progressBar.Value++;
				Application.DoEvents();
			}
            // Reached only when every applied step succeeded, so the backup is no longer needed.
            DropBackupDB();
			fp.Close();
            Application.DoEvents();
            return wasSucceeded; 
		}

        private string get_bak_file()
        {
            return fileName + ".bak";
        }

        private void DropBackupDB()
        {
            string bakfile = get_bak_file();
            try
            {
                File.Delete(bakfile);
            }
            catch (Exception ex)
            {
                log.Error("Ошибка при удалении резервной копии", ex);
            }
        }

        private string BackupDB()
        {
            string bakfile = get_bak_file();
            try
            {
                // Overwrite is false, so a leftover .bak from an earlier run makes the copy fail
                // and blocks the update instead of being replaced.
                File.Copy(fileName, bakfile, false);
            }
            catch (Exception ex)
            {
                log.Error("Ошибка при резервном копировании базы данных", ex);
                string s = string.Format(
                    "Не могу скопировать файл базы данных\r\n \"{0}\"\r\n в резервный файл. Возможно резервный файл\r\n \"{1}\"\r\n уже существует.",
                    fileName,
                    bakfile);
                return s;
            }
            return null;
        }

        /// <summary>
        /// Copies the backup over the database file and then removes the backup; returns false if
        /// either file operation throws.
        /// </summary>
        private bool RestoreDB()
        {
            string bakfile = get_bak_file();
            try
            {
                File.Copy(bakfile, fileName, true);
                File.Delete(bakfile);
            }
            catch (Exception ex)
            {
                log.Error("Ошибка при восстановалении базы данных из резервной копии", ex);
                return false;
            }
            return true;
        }

         /// <summary>
		/// This method is called after the main form is activated. It checks the base scheme and either
		/// updates it or tells user to upgrade the program to the appropriate version.
		/// </summary>
		/// <returns></returns>
		public bool CheckScheme()
		{
			// Works on a separate instance built from the absolute path, so the backup is created
			// beside the resolved file.
			HomeUpdate update = new HomeUpdate(Path.GetFullPath(fileName));
			// NotNeedUpdate matches no case and falls through to return true.
			switch(update.NeedUpdate("NORROTO.exe"))
			{
				case HomeUpdate.Update.NeedUpdateDB:
                    if (!SplashController.AlertYesNoSplash("Требуется обновление базы данных. Продолжить?"))
					{
						return false;
					}

					if (!update.UpdateDatabase("NORROTO.exe"))
					{
						SplashController.AlertInfoSplash("Обновление базы данных произведено некорректно.");
						return false;
					}
					break;

				case HomeUpdate.Update.NeedUpdateProgram:
					SplashController.AlertInfoSplash("Требуется более новая версия программы «КриптоВеб АРМ» для работы с этой базой данных");
					return false;
			}

			return true;
		}

        /// <summary>
        /// Runs a single non-query on its own connection; failures are logged and not reported to
        /// the caller.
        /// </summary>
        public void DoSQLCommand(string command)
        {
            OleDbConnection conn = null;
            try
            {
                conn = new OleDbConnection(connString);
                OleDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = command;
                conn.Open();
                // CommandTimeout is in seconds, so a statement may run for up to 3000 seconds.
                cmd.CommandTimeout = 3000;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                log.Error("Ошибка при выполнении импорта", ex);
                return;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Отсебятина для исправления косяков прошлых обновлений
        /// </summary>
        void SafeAdditionalyUpdating(int versionNORROTO, OleDbConnection conn)
        {
            // The argument is the database version passed in by UpdateDatabase; only the upgrade
            // from 58 has a repair.
            int version = versionNORROTO;

            switch (version)
            {
                case 58:
                    SafeAdditionalyUpdatingVer59(conn);
                    break;
            }
        }

        /// <summary>
        /// Испавление проблемы с некорректным отображением выпадающих списков типов групп
        /// </summary>
        void SafeAdditionalyUpdatingVer59(OleDbConnection conn)
        {
            string query1 = @"
select count(*) from LetterGroup gr1 inner join LetterGroup gr2 on gr1.ParentGroup = gr2.LetterGroupId
where (gr1.TypeGroup = '' or gr1.TypeGroup is null) and gr1.isLocalGroup = -1 and gr2.TypeGroup is not null and gr2.TypeGroup <> '';";

            string query2 = @"
update LetterGroup gr1 
inner join LetterGroup gr2 on gr1.ParentGroup = gr2.LetterGroupId
set gr1.TypeGroup = gr2.TypeGroup 
where (gr1.TypeGroup = '' or gr1.TypeGroup is null) and gr1.isLocalGroup = -1 and gr2.TypeGroup is not null and gr2.TypeGroup <> '';";

            // Each update fills a child group only from its direct parent, so a chain of empty
            // groups needs one pass per level. The loop repeats until the count finds no such
            // child; the count helper returns 0 on error, which also ends the loop.
            while (SafeExecuteCmdResultInt(conn, query1) > 0)
            {
                SafeExecuteCmd(conn, query2);
            }
        }
	}

	public class ScriptParser {

		String _ScriptPath;
		StreamReader _Reader;
		ArrayList _Statements;

		#region Constructors

		/// <summary>
		/// Reads a script file from disk in the system's default ANSI code page.
		/// </summary>
		public ScriptParser (String scriptPath) {
			_ScriptPath = scriptPath;
			_Statements = new ArrayList ();
			_Reader = new StreamReader (_ScriptPath, System.Text.Encoding.Default);
		}

		public ScriptParser (Stream stream) {
			// Stream scripts use StreamReader's default handling: UTF-8 with byte-order-mark
			// detection.
			_Reader = new StreamReader (stream);
			_Statements = new ArrayList ();
		}

        /// <summary>
        /// Only spaces and line feeds are trimmed; tabs stay.
        /// </summary>
        char [] SPACES = new char [] {' ', '\n'};
		#endregion

		#region metod Compile

		/// <summary>
		/// Splits the script into statements and returns true when reading completes. On any
		/// exception it prints the exception and returns false, leaving the statements collected so
		/// far in the list.
		/// </summary>
		public bool Parse (){

			try{
				String readLine = null;
				long lineCounter = 1;

                System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
				while ((readLine = _Reader.ReadLine ()) != null){
					
                    readLine = readLine.TrimEnd(SPACES);
					// Blank lines and lines whose first non-space text is "--" are dropped; a "--"
					// later in a line stays in the statement.
					if ((readLine.TrimStart(SPACES)).Equals (String.Empty) || (readLine.TrimStart(SPACES).StartsWith ("--")) ) {
						lineCounter++;
						continue;
					}

                    // Lines of one statement are joined with a line feed. For example, "UPDATE T"
                    // followed by "  SET A = 1;" becomes "UPDATE T\n  SET A = 1;" and is stored
                    // once the semicolon is seen.
                    if ( tempStr.Length > 0 ) tempStr.Append('\n');
                    tempStr.Append(readLine);

					// A statement ends only at a line whose last character is a semicolon. A
					// semicolon mid-line does not split a statement, and text after the last such
					// line is never added.
					if (readLine.EndsWith (";")) {
                        _Statements.Add(tempStr.ToString());
                        tempStr.Length = 0;
					}
					lineCounter++;
				}

				// With the reader released, a second Parse call throws inside the try and returns
				// false.
				_Reader = null;
				return true;
			}
			catch (Exception Ex){
                System.Console.WriteLine(Ex);
				return false;
			}
		}

		#region property Statements

		public ArrayList Statements {
			get { return _Statements; }
		}

		#endregion


		#endregion
	}
}
