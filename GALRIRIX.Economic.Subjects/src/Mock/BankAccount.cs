/*
 * A mock bank account that belongs to one subject, with a bank, a note and an account string, and
 * can detach itself from its owner.
 */
using System.Collections.Generic;

namespace GALRIRIX.Economic.Subjects.Mock
{
    public class BankAccount : IBankAccount
    {
        internal ISubject _Subject;

        public BankAccount(ISubject em)
        { _Subject = em; }

        /// <summary>
        /// Субъект, которому принадлежит этот банковский счет 
        /// </summary>
        public ISubject Subject
        { get { return _Subject; } }

        internal IBank _Bank;

        public IBank Bank
        {
            get { return _Bank; }
            set { _Bank = value; }
        }

        private string _Note = "";

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }

        private string _RS = "";

        public string RS
        {
            get { return _RS; }
            set { _RS = value; }
        }

        public void Delete()
        {
            // Delete only does anything when the owner is the mock Subject, because it reaches
            // that class's internal lists directly. For any other owner it does nothing.
            Subject eng = _Subject as Subject;
            if (eng != null)
            {
                eng._BankAccounts.Remove(this);

                // If this account was the owner's main account, that reference is cleared too, so
                // it does not point to a removed account.
                if (eng._MainBankAccount == this)
                {
                    eng._MainBankAccount = null;
                }
            }
        }
    }
}
