/*
 * An immutable pair of a classifier code and a display name for an ownership form.
 */
namespace GALRIRIX.Economic.Subjects.Mock
{
    public class OwnershipForm : IOwnershipForm
    {
        public OwnershipForm(string _OKFS, string _Name)
        {
            // The parameters shadow the fields, hence the this. qualifiers.
            this._OKFS = _OKFS;
            this._Name = _Name;
        }

        #region IOwnershipForm Members
        private string _OKFS;

        public string OKFS
        {
            get { return _OKFS; }
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
        }
        #endregion
    }
}
