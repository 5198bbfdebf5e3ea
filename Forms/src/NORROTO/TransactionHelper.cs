using System.Windows.Forms;
using System;

namespace NORROTO
{
    public class TransactionHelper
    {
        #region SafeCommitOnDelete
        /// <summary>
        /// Rolls back on any failure; warns when the failure text matches a foreign-key conflict and
        /// rethrows any other failure.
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
                tr.Rollback();
                Exception inner = exc.InnerException ?? exc;
                if (!inner.Message.Contains("related records") && !inner.Message.Contains("связанные записи"))
                    throw;

                GALRIRIX.Common.Alert.Warning(owner, "Объект не может быть удален, так как существует объект в базе, ссылающийся на него.");
            }
        }
        #endregion

        #region SafeCommitOnAddUnique
        /// <summary>
        /// Rolls back on any failure; warns when the failure text matches a unique-key conflict and
        /// rethrows any other failure.
        /// </summary>
        public static void SafeCommitOnAddUnique(IWin32Window owner, GALRIRIX.BLL.ITransaction tr)
        {
            try
            {
                tr.Commit();
            }
            catch (Exception exc)
            {
                tr.Rollback();
                Exception inner = exc.InnerException ?? exc;
                if (!inner.Message.Contains("duplicate values") && !inner.Message.Contains("повторяющиеся значения"))
                    throw;

                GALRIRIX.Common.Alert.Warning(owner, "Объект не может быть добален, так как содержит неуникальное значение поля.");
            }
        }
        #endregion
    }
}
