using System.Windows.Forms;
using System;

namespace NORROTO
{
    public class TransactionHelper
    {
        #region SafeCommitOnDelete
        /// <summary>
        /// Rolls back and warns only when the failure text matches a foreign-key conflict.
        /// </summary>
        public static void SafeCommitOnDelete(IWin32Window owner, GALRIRIX.BLL.ITransaction tr)
        {
            try
            {
                tr.Commit();
            }
            catch (Exception exc)
            {
                // Matches the provider message in both English and Russian, since the text depends
                // on the server language.
                if (exc.InnerException.Message.Contains("related records") || exc.InnerException.Message.Contains("связанные записи"))
                {
                    tr.Rollback();

                    GALRIRIX.Common.Alert.Warning(owner, "Объект не может быть удален, так как существует объект в базе, ссылающийся на него.");
                }
            }
        }
        #endregion

        #region SafeCommitOnAddUnique
        /// <summary>
        /// Rolls back and warns only when the failure text matches a unique-key conflict.
        /// </summary>
        public static void SafeCommitOnAddUnique(IWin32Window owner, GALRIRIX.BLL.ITransaction tr)
        {
            try
            {
                tr.Commit();
            }
            catch (Exception exc)
            {
                if (exc.InnerException.Message.Contains("duplicate values") || exc.InnerException.Message.Contains("повторяющиеся значения"))
                {
                    tr.Rollback();

                    GALRIRIX.Common.Alert.Warning(owner, "Объект не может быть добален, так как содержит неуникальное значение поля.");
                }
            }
        }
        #endregion
    }
}
