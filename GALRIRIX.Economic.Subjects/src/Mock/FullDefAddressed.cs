/*
 * Keeps three addresses (postal, real and legal) in memory and picks one by address type, both for
 * the default address and for the notify address. Each address is created on first read, so the
 * getters never return null.
 */
using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects.Mock
{
    public class FullDefAddressed : IFullDefNotifyAddressed
    {
        IAddress _address;
        IAddress _addressReal;
        IAddress _addressLegal;

        /// <summary>
        /// Legal and Real map to their own addresses; Post and any other value fall back to the
        /// postal Address.
        /// </summary>
        public IAddress GetAddress(AddressType atype)
        {
            switch (atype)
            {
                case AddressType.Legal:
                    return LegalAddress;
                case AddressType.Real:
                    return RealAddress;
                case AddressType.Post:
                default:
                    return Address;
            }
        }

        public AddressType DefaultAddressType
        {
            get
            {
                return _DefaultAddressType;
            }
            set
            {
                _DefaultAddressType = value;
            }
        }

        public IAddress DefaultAddress
        {
            get
            {
                return GetAddress(DefaultAddressType);
            }
        }

        /// <summary>
        /// Both the default type and the notify type start as Legal, so DefaultAddress and
        /// AddressForNotify return LegalAddress until they are changed.
        /// </summary>
        private AddressType _DefaultAddressType = AddressType.Legal;

        public AddressType AddressTypeForNotify
        {
            get
            {
                return _AddressTypeForNotify;
            }
            set
            {
                _AddressTypeForNotify = value;
            }
        }

        public IAddress AddressForNotify
        {
            get
            {
                return GetAddress(AddressTypeForNotify);
            }
        }

        private AddressType _AddressTypeForNotify = AddressType.Legal;

        public IAddress Address
        {
            get
            {
                // Setting the property to null does not keep it null: the next read creates a
                // fresh, empty address.
                if (_address == null)
                {
                    _address = new AddressWithExtraFields();
                }
                return _address;
            }
            set { _address = value; }
        }

        public IAddress RealAddress
        {
            get
            {
                if (_addressReal == null)
                {
                    _addressReal = new AddressWithExtraFields();
                }
                return _addressReal;
            }
            set
            {
                this._addressReal = value;
            }
        }

        public IAddress LegalAddress
        {
            get
            {
                if (_addressLegal == null)
                {
                    _addressLegal = new AddressWithExtraFields();
                }
                return _addressLegal;
            }
            set
            {
                _addressLegal = value;
            }
        }

        /// <summary>
        /// The copy itself is done by AddressUtil.CopyFromTo, with this object as the target.
        /// </summary>
        public void CopyFrom(IFullDefAddressed fda)
        {
            AddressUtil.CopyFromTo(fda, this);
        }
    }
}
