/*
 * Replaces the target's bank accounts with fresh copies of the source's, each a new
 * Mock.BankAccount owned by the target; clearing first means a null source list leaves the target
 * empty.
 */
namespace GALRIRIX.Economic.Subjects
{
    class BankAccountedUtil
    {
        public static void CopyFromTo(IBankAccounted from, IBankAccounted to)
        {
            to.BankAccounts.Clear();
            if (from.BankAccounts != null)
                foreach (IBankAccount ba in from.BankAccounts)
                {
                    IBankAccount newba = new GALRIRIX.Economic.Subjects.Mock.BankAccount((to as ISubject));
                    BankAccountUtil.CopyFromTo(ba, newba);
                    to.BankAccounts.Add(newba);
                }
        }
    }
}
