/*
 * A mock bank: a legal person that also carries bank details.
 */
namespace GALRIRIX.Economic.Subjects.Mock
{
    public class Bank : LegalPerson, IBank
    {
        BankInfo _BankInfo;
        #region IBank Members

        public IBankInfo BankInfo
        {
            get
            {
                // The details object is created on first read, so callers never get null and
                // always get the same instance afterwards.
                if (this._BankInfo == null)
                {
                    this._BankInfo = new BankInfo();
                }
                return this._BankInfo;
            }
        }
        #endregion

        public Bank()
        { }

        public Bank(string aName, string aShortName)
            : base(aName, aShortName)
        { }
    }
}
