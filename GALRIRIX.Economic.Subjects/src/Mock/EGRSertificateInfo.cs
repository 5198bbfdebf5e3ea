/*
 * Holds registration certificate data and exclusion data in one in-memory object, so the same
 * instance can serve both interfaces. Dates start at DateTime.MinValue and strings start empty;
 * these defaults stand for values not yet set.
 */
using System;
using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects.Mock
{
    public class EGRSertificateInfo : IEGRSertificateInfo, IEGRExclusionInfo
    {
        public DateTime Date
        {
            get { return _Date; }
            set { _Date = value; }
        }

        public String Registrator
        {
            get { return _Registrator; }
            set { _Registrator = value; }
        }

        public String Number
        {
            get { return _Number; }
            set { _Number = value; }
        }

        public String Series
        {
            get { return _Series; }
            set { _Series = value; }
        }

        public DateTime ExclusionDate
        {
            get { return _ExclusionDate; }
            set { _ExclusionDate = value; }
        }

        public String ExclusionNumber
        {
            get { return _ExclusionNumber; }
            set { _ExclusionNumber = value; }
        }

        private DateTime _Date = DateTime.MinValue;

        private String _Registrator = "";

        private string _Number = "";

        private string _Series = "";

        private DateTime _ExclusionDate = DateTime.MinValue;

        private String _ExclusionNumber = "";
    }
}
