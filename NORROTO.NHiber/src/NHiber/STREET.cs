/*
 * Street reference entity with an id, names, a code and an index, plus a combined uppercase label
 * for lists.
 */
using System;
using NORROTO.NHiber;
using GALRIRIX.BLL;

namespace NORROTO.NHiber
{
    [Serializable]
    public class STREET : DeleteableEditable, ISTREET
    {
        private long _Id;
        private string _Name;
        private string _ShortName;
        private string _Code;
        private string _Index;

        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string ShortName
        {
            get { return _ShortName; }
            set { _ShortName = value; }
        }

        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        public string Index
        {
            get { return _Index; }
            set { _Index = value; }
        }
        public string NameForList
        {
            get
            {
                // Joins Name and ShortName with a space and uppercases the result with the current
                // culture, so "Abc" and "xy" give "ABC XY". A null part formats as empty, leaving
                // a single space at that end.
                return string.Format("{0} {1}", Name, ShortName).ToUpper();
            }
        }
    }
}
