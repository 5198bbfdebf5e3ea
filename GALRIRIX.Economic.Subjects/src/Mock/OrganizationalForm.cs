/*
 * An immutable pair of a classifier code and a display name for an organisational form.
 */
namespace GALRIRIX.Economic.Subjects.Mock
{
    public class OrganizationalForm : IOrganizationalForm
    {
        public OrganizationalForm(string _OKOPF, string _Name)
        {
            // The parameters share the field names, so this. is needed to reach the fields.
            this._OKOPF = _OKOPF;
            this._Name = _Name;
        }

        #region IOrganizationalForm Members

        private string _OKOPF;

        public string OKOPF
        {
            get { return _OKOPF; }
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
        }

        #endregion
    }
}
