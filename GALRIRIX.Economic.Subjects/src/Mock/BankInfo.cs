/*
 * Mutable holder for three bank identification strings, used by the mock Bank.
 */
namespace GALRIRIX.Economic.Subjects.Mock
{
    public class BankInfo : IBankInfo
    {
        /// <summary>
        /// Each string defaults to empty rather than null.
        /// </summary>
        private string _BIK = "";

        public string BIK
        {
            get
            {
                return _BIK;
            }
            set
            {
                _BIK = value;
            }
        }

        private string _KS = "";

        public string KS
        {
            get
            {
                return _KS;
            }
            set
            {
                _KS = value;
            }
        }

        private string _RKC = "";

        public string RKC
        {
            get
            {
                return _RKC;
            }
            set
            {
                _RKC = value;
            }
        }
    }
}
