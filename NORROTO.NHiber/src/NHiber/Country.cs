/*
 * Wraps a code-name pair under a Guid id. CountryCodeName is created empty on first read when
 * unset, so Code, Name and ToString always get a pair; a new country reports code 0 and a null
 * name.
 */
using System;

namespace NORROTO.NHiber
{
	[Serializable]
	public class Country : DeleteableEditable, ICountryProxy, ICountry
	{
        private Guid _Id;
        private ICodeName _CountryCodeName;

        public ICodeName CountryCodeName
        {
            get
            {
                if (_CountryCodeName == null)
                    _CountryCodeName = new CodeName();
                return _CountryCodeName;
            }
            set { _CountryCodeName = value; }
        }

        public Guid Id
        {
            set{_Id = value;}
            get { return _Id; }
        }

        public int Code
        {
            get { return CountryCodeName.Code; }
        }

        public string Name
        {
            get { return CountryCodeName.Name; }
        }

        public override string ToString()
        {
            return CountryCodeName.Name;
        }

    }
}
