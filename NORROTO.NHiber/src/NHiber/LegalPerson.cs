/*
 * Legal-person entity that extends EconomicMember with an id and three names, and implements two
 * ILegalPerson interfaces at once. The name getters turn a stored null into an empty string, and
 * NameForList picks the display name from those getters.
 */
using System;
using GALRIRIX.BLL;
using GALRIRIX.Economic.Subjects;

namespace NORROTO.NHiber
{
    [Serializable]
    public class LegalPerson : EconomicMember, GALRIRIX.Economic.Subjects.ILegalPerson, ILegalPerson
    {
        private Guid _legalpersonid;
        private string _name;
        private string _shortname;
        private string _nameTo = string.Empty;
        #region ILegalPerson Members
        public LegalPerson() { }

        public virtual Guid LegalPersonId { get { return _legalpersonid; } set { _legalpersonid = value; } }
        public virtual string Name
        {
            // Writes the empty string back into the field, so after the first read the field
            // itself is no longer null; ShortName and NameTo use the same pattern.
            get { return _name = _name != null ? _name : string.Empty; }
            set { _name = value; }
        }
        public virtual string ShortName
        {
            get { return _shortname = _shortname != null ? _shortname : string.Empty; }
            set { _shortname = value; }
        }
        public virtual string NameTo
        {
            get { return _nameTo = _nameTo != null ? _nameTo : string.Empty; }
            set { _nameTo = value; }
        }
        public static string NameForList(ILegalPerson lp)
        {
            // Falls back to Name when ShortName is empty. With this class's getters, an unset
            // short name reads as string.Empty and so also falls back.
            return lp.ShortName == string.Empty ? lp.Name : lp.ShortName;
        }
        #endregion
    }
}
