/*
 * A mock natural person with name parts, tax codes, a lazily created passport, birth data, job
 * data and an Under string. All strings start empty, except BirthPlace, which starts null. Type
 * reports NaturalPerson, so Smart.Transaction copies it through the natural-person path.
 */
using System;

namespace GALRIRIX.Economic.Subjects.Mock
{
    public class NaturalPerson : Subject, INaturalPerson, IAdditionalDataNaturalPerson, IRussianTaxInfoNaturalPerson, IUnder
    {
        #region INaturalPerson Members

        /// <summary>
        /// The three name parts are stored separately. Whatever SubjectUtil.NameForList builds from
        /// them is what duplicate search and name filtering compare.
        /// </summary>
        private string _FirstName = "";

        public string FirstName
        {
            get
            { return _FirstName; }
            set
            { _FirstName = value; }
        }

        private string _MiddleName = "";

        public string MiddleName
        {
            get
            { return _MiddleName; }
            set
            { _MiddleName = value; }
        }

        private string _LastName = "";

        public string LastName
        {
            get
            { return _LastName; }
            set
            { _LastName = value; }
        }

        #region IRussianTaxInfo Members

        /// <summary>
        /// These codes are kept as raw strings with no validation.
        /// </summary>
        private string _INN = "";

        public string INN
        {
            get
            {
                return _INN;
            }
            set
            {
                _INN = value;
            }
        }

        private string _OKFS = "";

        public string OKFS
        {
            get
            {
                return _OKFS;
            }
            set
            {
                _OKFS = value;
            }
        }

        private string _OKOPF = "";

        public string OKOPF
        {
            get
            {
                return _OKOPF;
            }
            set
            {
                _OKOPF = value;
            }
        }

        private string _OKPO = "";

        public string OKPO
        {
            get
            {
                return _OKPO;
            }
            set
            {
                _OKPO = value;
            }
        }

        private string _OKVED = "";

        public string OKVED
        {
            get
            {
                return _OKVED;
            }
            set
            {
                _OKVED = value;
            }
        }

        /// <summary>
        /// OGRNIP exists only here and not on LegalPerson, which has KPP and OGRN instead.
        /// </summary>
        private string _OGRNIP = "";

        public string OGRNIP
        {
            get
            {
                return _OGRNIP;
            }
            set
            {
                _OGRNIP = value;
            }
        }

        #endregion

        private NaturalPersonPassport _Passport;

        public INaturalPersonPassportInfo Passport
        {
            get
            {
                // The passport is created on first access, so it is never null and is always the
                // same instance afterwards.
                if (this._Passport == null)
                {
                    this._Passport = new NaturalPersonPassport();
                }
                return this._Passport;
            }
        }
        #endregion

        /// <summary>
        /// Smart.Transaction sends any subject whose Type is not an ILegalPerson to the
        /// natural-person copy, so this value decides the branch.
        /// </summary>
        public override Type Type
        {
            get { return typeof(NaturalPerson); }
        }

        #region Constructors

        public NaturalPerson()
            :base()
        { }

        /// <summary>
        /// The parameterless Subject constructor still runs implicitly. The argument order is
        /// first, middle, last.
        /// </summary>
        public NaturalPerson(string aFirstName, string aMiddleName, string aLastName)
        {
            this._FirstName = aFirstName;
            this._MiddleName = aMiddleName;
            this._LastName = aLastName;
        }

        #endregion

        #region implement IBorn

        /// <summary>
        /// MinValue is the default when no birth date has been set.
        /// </summary>
        private DateTime _BirthDate = DateTime.MinValue;

        /// <summary>
        /// Unlike the other strings, there is no initialiser, so BirthPlace reads as null until it
        /// is set.
        /// </summary>
        private string _BirthPlace;

        public string BirthPlace
        {
            get
            {
                return _BirthPlace;
            }
            set
            {
                _BirthPlace = value;
            }
        }

        public DateTime BirthDate
        {
            get
            {
                return _BirthDate;
            }
            set
            {
                _BirthDate = value;
            }
        }
#endregion

        #region IJob Members

        private string _Organization = "";

        public string Organization
        {
            get
            {
                return _Organization;
            }
            set
            {
                _Organization = value;
            }
        }

        private string _Position = "";

        public string Position
        {
            get 
            { 
                return _Position; 
            }
            set 
            { 
                _Position = value; 
            }
        }
        #endregion

        /// <summary>
        /// Declared outside its region but backs Under, empty by default.
        /// </summary>
        private string _Under = "";
        #region IUnder Members

        public string Under
        {
            get
            {
                return _Under;
            }
            set
            {
                _Under = value;
            }
        }

        #endregion
    }
}
