/*
 * Holds a mock address as plain string fields, plus a short type code that the person classes set
 * through IAddressType when they build legal or postal addresses. ZipCode is the only field whose
 * read value differs from what is stored, since it turns null into an empty string. The three
 * static properties supply the type codes 1, 2 and 3, and the edit and delete hooks are empty.
 */
using System;

using GALRIRIX.BLL;
using GALRIRIX.Common.USettings;
using GALRIRIX.Economic.Subjects;

namespace NORROTO.Mock
{
	public class RussianAddress : IRussianAddress, IAddressType
	{
		private string _idAddress;
		private string _country;
		private string _area;
		private string _locality;
		private string _street;
		private string _housenumber;
		private string _housingnumber;
		private string _flatnumber;
		private string _filial;
		private string _idClient;
		private string _addressline;
		private string _province;
		private string _city;
		private string _zipcode;

		public RussianAddress()
		{
		}
		
		public string id_Address
		{
			get
			{
				return _idAddress;
			}
			set
			{
				_idAddress = value;
			}
		}

		public string Country
		{
			get
			{
				return _country;
			}
			set
			{
				_country = value;
			}
		}

		public string Area
		{
			get
			{
				return _area;
			}
			set
			{
				_area = value;
			}
		}

		public string Locality
		{
			get
			{
				return _locality;
			}
			set
			{
				_locality = value;
			}
		}

		public string Street
		{
			get
			{
				return _street;
			}
			set
			{
				_street = value;
			}
		}

		public string HouseNumber
		{
			get
			{
				return _housenumber;
			}
			set
			{
				_housenumber = value;
			}
		}

		public string HousingNumber
		{
			get
			{
				return _housingnumber;
			}
			set
			{
				_housingnumber = value;
			}
		}

		public string FlatNumber
		{
			get
			{
				return _flatnumber;
			}
			set
			{
				_flatnumber = value;
			}
		}

		public string Filial
		{
			get
			{
				return _filial;
			}
			set
			{
				_filial = value;
			}
		}

		public string id_Client
		{
			get
			{
				return _idClient;
			}
			set
			{
				_idClient = value;
			}
		}

		public string AddressLine
		{
			get
			{
				return _addressline;
			}
			set
			{
				_addressline = value;
			}
		}

		public string Province
		{
			get
			{
				return _province;
			}
			set
			{
				_province = value;
			}
		}

		public string City
		{
			get
			{
				return _city;
			}
			set
			{
				_city = value;
			}
		}

		public string ZipCode
		{
			get
			{
				// A null zip code reads as "", while every other field returns null when unset.
				if (_zipcode != null)
					return _zipcode;
				return "";
			}
			set
			{
				_zipcode = value;
			}
		}

		/// <summary>
		/// Zero until it is set, which matches none of the three type constants below.
		/// </summary>
		protected short _addressType;

		public short addressType
		{
			get
			{
				return _addressType;
			}

			set
			{
				_addressType = value;
			}
		}

		/// <summary>
		/// LegalPerson and NaturalPerson use the legal and postal codes when they create addresses
		/// on demand. The filial code is not used in these files.
		/// </summary>
		static public short address_type_Legal
		{
			get
			{
				return 1;
			}
		}
		static public short address_type_Post
		{
			get
			{
				return 2;
			}
		}
		static public short address_type_Filial
		{
			get
			{
				return 3;
			}
		}

		#region IRussianAddress Members

		public Type Type
		{
			get
			{
				// Reports the interface type, not RussianAddress, even for a subclass.
				return typeof(IRussianAddress);
			}
		}

		public virtual void StartEdit(ITransaction t)
		{
		}

		public virtual void Delete(ITransaction t)
		{
		}

		#endregion
	}
}
