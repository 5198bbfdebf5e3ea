/*
 * Holds a persisted address: an id, a free-text address line, province, city, zip code and a
 * numeric address type, all through plain get/set properties with no checks. The static getters
 * give the values meant for addressType, and RussianAddress extends this class with finer fields.
 */
using System;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.Common.USettings;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Адрес
    /// </summary>
    [Serializable]
    public class Address : DeleteableEditable, IAddressProxy, IAddress, IAddressWithCustomProvince, IAddressWithoutProvince, IAddressType
    {
        #region Fields

        private Guid _addressid;
        private string _addressline;
        private string _province;
        private string _city;
        private string _zipcode;
        protected short _addressType;

        #endregion

        #region Constructors

        public Address()
        {

        }

        #endregion

        #region Properties

        public Guid AddressId
        {
            get { return _addressid; }
            set { _addressid = value; }
        }
        public string AddressLine
        {
            get { return _addressline; }
            set { _addressline = value; }
        }
        public string Province
        {
            get { return _province; }
            set { _province = value; }
        }
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }
        /// <summary>
        /// Null is stored as given but read back as an empty string, so callers never get null from
        /// this property; the other string properties may return null.
        /// </summary>
        public string ZipCode
        {
            get
            {
                if (_zipcode != null)
                {
                    return _zipcode;
                }
                return "";
            }
            set { _zipcode = value; }
        }
        public short addressType
        {
            get { return _addressType; }
            set { _addressType = value; }
        }


        #endregion



        #region IAddressType Members

        /// <summary>
        /// Fixed codes for addressType: 1, 2 and 3 from the three getters; the addressType setter
        /// does not check that a value is one of them.
        /// </summary>
        public static short address_type_Legal
        {
            get { return 1; }
        }

        public static short address_type_Post
        {
            get { return 2; }
        }

        public static short address_type_Filial
        {
            get { return 3; }
        }

        #endregion

        #region IAddress Members

        /// <summary>
        /// Reports IRussianAddress for every instance, whether or not the object is a
        /// RussianAddress.
        /// </summary>
        public Type Type
        {
            get
            {
                return typeof(IRussianAddress);
            }
        }

        #endregion
    }
}
