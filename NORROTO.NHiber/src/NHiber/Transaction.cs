using System;
using System.Collections.Generic;

using NHibernate;
using GALRIRIX.BLL;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Adapts an NHibernate transaction to the application's ITransaction interface. The NHibernate
    /// transaction is opened as soon as an instance is constructed. Commit clears the held
    /// reference after success. Rollback rolls back and then asks the home object to flush.
    /// </summary>
    internal class Transaction : GALRIRIX.BLL.ITransaction
    {
        #region Attributes

        internal IHomeBase _home;
        internal NHibernate.ITransaction _transaction;

        #endregion Attributes

        #region Public Constructors

        /// <summary>
        /// Opens the transaction on the given session right away, so each instance stands for one
        /// open NHibernate transaction.
        /// </summary>
        public Transaction(IHomeBase _home, ISession session)
        {
            this._home = _home;
            _transaction = session.BeginTransaction();
        }

        #endregion Public Constructors

        #region public methods and functions

        public GALRIRIX.BLL.ITransaction StartTransaction()
        {
            return null;
        }

        private void AssertOkTransaction()
        {
        }

        /// <summary>
        /// Exceptions are passed to DeleteException.SafeProcess, which always rethrows them, so
        /// callers can tell that a commit failed.
        /// </summary>
        public void Commit()
        {
            try
            {
                AssertOkTransaction();
                // The reference is cleared only after a successful commit. On failure it is kept,
                // and the exception goes to DeleteException.SafeProcess.
                _transaction.Commit();
                _transaction = null;
            }
            catch (Exception ex)
            {
                DeleteException.SafeProcess(ex);
            }
        }

        public void Rollback()
        {
            AssertOkTransaction();
            _transaction.Rollback();
            // Flushing happens after the rollback, not before.
            _home.Flush();
        }

        #endregion public methods and functions

        #region ITransaction Members

        /// <summary>
        /// No warnings are collected; callers receive null rather than an empty sequence.
        /// </summary>
        public System.Collections.IEnumerable Warnings
        {
            get
            {
                return null;
            }
        }

        #endregion
    }
}
