/*
 * A mock legal person that stores plain string tax codes, names and a chief, on top of the mock
 * Subject base. Every string field starts empty instead of null. The chief object is created
 * lazily. Type reports LegalPerson, which is how the Smart transaction recognises legal persons
 * before copying them.
 */
using System;

namespace GALRIRIX.Economic.Subjects.Mock
{
    public class LegalPerson : Subject, ILegalPerson, IAdditionalDataLegalPerson, IUnder
    {
        #region ILegalPerson Members

         #region IRussianTaxInfo Members

        /// <summary>
        /// The tax and classifier codes are stored as given, with no format or length checks.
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

        #endregion

        #region IRussianTaxInfoLegalPerson Members

        private string _KPP = "";

        public string KPP
        {
            get
            {
                return _KPP;
            }
            set
            {
                _KPP = value;
            }
        }

        private string _OGRN = "";

        public string OGRN
        {
            get
            {
                return _OGRN;
            }
            set
            {
                _OGRN = value;
            }
        }

        #endregion

        #region ILegalPersonName Members

        private string _Name = "";

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        private string _ShortName = "";

        public string ShortName
        {
            get
            {
                return _ShortName;
            }
            set
            {
                _ShortName = value;
            }
        }

        /// <summary>
        /// Initialised with string.Empty, the same value as the "" used by the other fields.
        /// </summary>
        private string _NameTo = string.Empty;

        public string NameTo
        {
            get
            {
                return _NameTo;
            }
            set
            {
                _NameTo = value;
            }
        }
        #endregion

        #region IChiefInfo Members

        private ChiefInfo _ChiefInfo;

        public IChiefInfo Chief
        {
            get
            {
                // Created on first read so Chief never returns null. Later edits go to the same
                // instance.
                if (this._ChiefInfo == null)
                {
                    this._ChiefInfo = new ChiefInfo();
                }
                return this._ChiefInfo;
            }
        }

        #endregion
        #endregion

        #region override not implement Type

        /// <summary>
        /// Smart.Transaction checks typeof(ILegalPerson).IsAssignableFrom(Type) to choose the
        /// legal-person copy path. Bank inherits this override, so a Bank also reports LegalPerson
        /// there.
        /// </summary>
        public override Type Type
        {
            get { return typeof(LegalPerson); }
        }
        #endregion

        #region конструкторы

        public LegalPerson()
            :base()
            { }

        /// <summary>
        /// There is no explicit base call here, so the parameterless Subject constructor still runs
        /// first. Then the full and short names are set.
        /// </summary>
        public LegalPerson(string aName, string aShortName)
        {
            this._Name = aName;
            this._ShortName = aShortName;
        }
        #endregion

        #region IUnder Members

        /// <summary>
        /// Empty by default, like the other strings.
        /// </summary>
        private string _Under = "";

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
