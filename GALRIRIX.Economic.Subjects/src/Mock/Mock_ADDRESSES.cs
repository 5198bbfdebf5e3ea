/*
 * Simple in-memory addresses. Address stores zip code, address line, city and province as strings
 * that start empty. AddressWithExtraFields adds street, house, building and flat, and builds the
 * line from those parts when no line was set.
 */
using System;
using System.Text;

namespace GALRIRIX.Economic.Subjects.Mock
{
    using GALRIRIX.Common;
    using GALRIRIX.Common.USettings;

    // Куда бы это вставить.. Так вроде бы подходит...
    public class Address : IAddress, IAddressWithCustomProvince, IAddressWithoutProvince
    {
        public String ZipCode
        {
            get { return _ZipCode; }
            set { _ZipCode = value; }
        }

        public virtual String AddressLine
        {
            get { return _AddressLine; }
            set { _AddressLine = value; }
        }

        public String City
        {
            get { return _City; }
            set { _City = value; }
        }

        public String Province
        {
            get { return _Province; }
            set { _Province = value; }
        }

        /// <summary>
        /// The copy itself is done by AddressUtil.CopyFromTo, with this object as the target.
        /// </summary>
        public void CopyFrom(IAddress a)
        {
            AddressUtil.CopyFromTo(a, this);
        }

        private String _ZipCode = "";

        private String _AddressLine = "";

        private String _City = "";

        private String _Province = "";
    }

    public class AddressWithExtraFields : Address
    {
        public String HouseNumber
        {
            get { return _HouseNumber; }
            set { _HouseNumber = value; }
        }

        public String FlatNumber
        {
            get { return _FlatNumber; }
            set { _FlatNumber = value; }
        }

        public String Building
        {
            get { return _Building; }
            set { _Building = value; }
        }

        public String Street
        {
            get { return _Street; }
            set { _Street = value; }
        }

        public override String AddressLine
        {
            get
            {
                // An empty stored line counts as not set, so the composed line is returned
                // instead; setting "" brings the composed form back.
                return (base.AddressLine == "") ? BuildAddress() : base.AddressLine;
            }
            set { base.AddressLine = value; }
        }

        /// <summary>
        /// Appends each non-empty part in the order street, house, building, flat, putting ", "
        /// before a part once text exists. Street "Lenina", house "5" and flat "12" give "Lenina,
        /// д. 5, кв. 12"; all parts empty gives "".
        /// </summary>
        private String BuildAddress()
        {
            StringBuilder txt = new StringBuilder();

            // put address
            if (Street != "")
            {
                txt.AppendFormat(@"{0}", Street);
            }
            if (HouseNumber != "")
            {
                txt.AppendFormat(@"{0}д. {1}", ((txt.Length > 0) ? ", " : ""), HouseNumber);
            }
            if (Building != "")
            {
                txt.AppendFormat(@"{0}корп. {1}", ((txt.Length > 0) ? ", " : ""), Building);
            }
            if (FlatNumber != "")
            {
                txt.AppendFormat(@"{0}кв. {1}", ((txt.Length > 0) ? ", " : ""), FlatNumber);
            }
            return txt.ToString();
        }

        private String _HouseNumber = "";

        private String _FlatNumber = "";

        private String _Building = "";

        private String _Street = "";
    }
}
