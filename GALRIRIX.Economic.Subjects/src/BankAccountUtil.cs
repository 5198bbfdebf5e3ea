/*
 * Copies Bank, Note and RS from one bank account onto another; the target's Subject is left as it
 * was.
 */
namespace GALRIRIX.Economic.Subjects
{
    class BankAccountUtil
    {
        public static void CopyFromTo(IBankAccount from, IBankAccount to)
        {
            to.Bank = from.Bank;
            to.Note = from.Note;
            to.RS = from.RS;
        }
    }
}
