/*
 * Sets up user-defined filter storage through static state. SafeInit configures the UserFilter
 * library once and loads its stream from the last settings record of the given home. SaveFilters
 * writes the current buffer back inside a transaction and needs the home stored by SafeInit, so
 * SafeInit must run first.
 */
using NORROTO;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALRIRIX.Filters.UserDefined;
using log4net;
using GALRIRIX.Common;
using Correspondence.Controllers;

namespace Correspondence
{
    public class UserFilterConfig
    {
        static ILog logger = LogManager.GetLogger(typeof(UserFilterConfig));
        static IHome home = null;
        public static void SafeInit(IHome home)
        {
            // Only the first call takes effect; later calls are ignored even when they pass a
            // different home.
            if (UserFilterConfig.home != null)
                return;

            UserFilterConfig.home = home;

            //----- Конфигурирование фильтров -----
            UserFilter.ApplicationName = "SelnoRia\\NORROTO";
            UserFilter.UserFilterTypeEnum = typeof(NORROTO.Controllers.NORROTOListController.ControllerKind);
            UserFilter.FormForAlert = SplashController.Splash;
            System.Collections.IList list = home.Settings;
            // With no settings records the filter stream is filled from null; with several, the
            // last one is used.
            if (list.Count == 0)
                UserFilter.Instance.FillStreamFromBytes(null);
            else
            {
                ISettings settings = (ISettings)list[list.Count - 1];
                UserFilter.Instance.FillStreamFromBytes(settings.Filters);
            }
        }

        public static void SaveFilters(System.Windows.Forms.IWin32Window owner)
        {
            System.Collections.IList list = home.Settings;
            // Saves only when there is exactly one settings record (index 0); with zero or
            // several, nothing is written and no message is shown.
            if (list.Count == 1)
            {
                ISettings settings = (ISettings)(list[list.Count - 1]);
                GALRIRIX.BLL.ITransaction tran = home.StartTransaction();
                try
                {
                    // StartEdit joins the record to the transaction before Filters is assigned, so
                    // Commit stores the new buffer.
                    settings.StartEdit(tran);
                    settings.Filters = UserFilter.Instance.StreamBuffer;
                    tran.Commit();
                }
                catch (Exception exception)
                {
                    // The transaction is rolled back, then the error is logged and shown to the
                    // user under owner.
                    tran.Rollback();
                    logger.Error("Ошибка при сохранении настроек", exception);

                    // For a DeleteException the message shown to the user also includes its
                    // readable description.
                    if (exception is NORROTO.NHiber.DeleteException)
                    {
                        Alert.Error(owner, string.Format("Ошибка при сохранении настроек: {0}", ((NORROTO.NHiber.DeleteException)exception).description.ReadableMessage), exception);
                        logger.Error(((NORROTO.NHiber.DeleteException)exception).description.ReadableMessage);
                    }
                    else
                        Alert.Error(owner, "Ошибка при сохранении настроек", exception);
                }
            }
        }

    }
}
