/*
 * Lets the user pick an .mdb file and accepts it only after SettingsHelper.ValidateFile, a
 * HomeUpdate scheme check and a successful settings save. It then restarts the application on the
 * new database. The dialog result is passed out by ref, so the caller can tell a cancel, which
 * shows nothing, from a rejected file, which shows a message.
 */
using System;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Common.Sys;

namespace NORROTO.Common
{
    public class ChooseAndOpenDBTool
    {
        #region Private

        private static log4net.ILog flog = log4net.LogManager.GetLogger(typeof(ChooseAndOpenDBTool)); 
        /// <summary>
        /// Выбор и открытие новой базы данных
        /// </summary>
        private static bool SetChooseAndOpenDatabase(Control parent, SettingsHelper settings, ref DialogResult DBDialogResult )
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // Starts in the folder of the current database, or in the user's Personal folder when
            // no database file name is set.
            dlg.InitialDirectory = 
                settings.DBFileName == "" ?
                System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) :
                System.IO.Path.GetDirectoryName(settings.DBFileName);
            dlg.DefaultExt = "mdb";
            dlg.FileName = System.IO.Path.GetFileName( settings.DBFileName );
            dlg.Filter = "Файлы баз данных (*.mdb)|*.mdb";
            dlg.Title = "Выберите базу данных";

            DBDialogResult = dlg.ShowDialog();

            if ( DBDialogResult != DialogResult.OK ) 
                return false;

            string checkedFileName = dlg.FileName;

            // A failed name check shows its own warning. Because the dialog result is still OK,
            // the caller then also shows its structure message.
            if( !settings.ValidateFile(checkedFileName) )
            {
                Alert.Warning( parent, "Указано неверное имя базы данных" );
                return false;
            }

            HomeUpdate hu = new HomeUpdate(checkedFileName);
            if( !hu.CheckScheme() )
            {
                flog.Error("!hu.CheckScheme()");
                return false;
            }

            settings.DBFileName = dlg.FileName;

            if ( settings.Save() )				
                return true;

            flog.Error("!settings.Save()");
            return false;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Выбор и откртие новой базы данных
        /// </summary>
        public static void DoChooseAndOpenDB()
        {
            // Entry point with no owner window: every alert gets a null parent.
            ChooseAndOpen(null);
        }
        
        internal static void ChooseAndOpen(Control parent)
        {
            DialogResult DBDialogResult = DialogResult.Cancel;
            SettingsHelper settings = SettingsHelper.Instance;

            bool chooseDBSuccess = 
                SetChooseAndOpenDatabase( parent, settings, ref DBDialogResult );

            if ( !chooseDBSuccess ) 
            {
                if ( DBDialogResult == DialogResult.OK ) 
                {
                    Alert.Info(parent, 
                        "Указанная база данных имеет не корректную структуру " + 
                        "и не может быть использована в качестве рабочей базы данных." );
                }
                
                return;
            }

            Alert.Info( parent, 
                "Новая база данных успешно установлена.\r\n" + 
                "Будет произведена перезагрузка приложения.\r\n" + 
                "Если программа не загрузится автоматически, " + 
                "необходимо будет запустить её вручную.");

            // Закрыть ( отпустить ) экземпляр программы
            SingleInstanceHelper.ReleaseInstance();
            // The single-instance hold is released before the new process starts, and the new
            // process starts while this one is still shutting down through Application.Exit.
            System.Diagnostics.Process.Start( Application.ExecutablePath );

            Application.Exit();
        }
        #endregion    
    }

}
