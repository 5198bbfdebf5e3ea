/*
 * Persistent entity for a natural-person counterpart, adding name parts, birth details,
 * organization and position to EconomicMember. The three name getters never return null: a null
 * field is replaced with an empty string and stored back.
 */
using System;
using GALRIRIX.BLL;
using GALRIRIX.Economic.Subjects;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Физическое лицо: контрагент, названный по фамилии, имени и отчеству.
    /// </summary>
    [Serializable]
    public class NaturalPerson : EconomicMember, INaturalPersonProxy
    {
        private Guid _naturalpersonid;
        private string _firstname;
        private string _middlename;
        private string _lastname;
        private string _birthPlace;
        /// <summary>
        /// Left at DateTime.MinValue when never set.
        /// </summary>
        private DateTime _birthDate;
        private string _organization;
        private string _position;

        public NaturalPerson() { }

        public virtual Guid NaturalPersonId { get { return _naturalpersonid; } set { _naturalpersonid = value; } }
        public virtual string FirstName
        {
            // The assignment inside the getter writes "" into the field, so after one read of an
            // unset FirstName the field itself is no longer null. MiddleName and LastName behave
            // the same way.
            get { return _firstname = _firstname != null ? _firstname : string.Empty; }
            set { _firstname = value; }
        }
        public virtual string MiddleName
        {
            get { return _middlename = _middlename != null ? _middlename : string.Empty; }
            set { _middlename = value; }
        }
        public virtual string LastName
        {
            get { return _lastname = _lastname != null ? _lastname : string.Empty; }
            set { _lastname = value; }
        }
        /// <summary>
        /// Unlike the name parts, BirthPlace, Organization and Position return null when unset.
        /// </summary>
        public virtual string BirthPlace { get { return _birthPlace; } set { _birthPlace = value; } }
        public virtual DateTime BirthDate { get { return _birthDate; } set { _birthDate = value; } }
        public virtual string Organization { get { return _organization; } set { _organization = value; } }
        public virtual string Position { get { return _position; } set { _position = value; } }
    }
}
