/*
 * Extends Address with the parts of a Russian address: country, area, locality, street, house,
 * housing and flat numbers, filial, plus string references to an address and a client. It inherits
 * AddressLine, Province, City, ZipCode and addressType, and the inherited Type property reports
 * IRussianAddress. All fields here are plain strings with no checks and start as null.
 */
using System;

namespace NORROTO.NHiber
{
	/// <summary>
	/// Адрес Российского объекта (юр. лица или физ. лица)
	/// </summary>
	[Serializable]
	public class RussianAddress : Address, IRussianAddressProxy, IRussianAddress
	{
		#region Fields

		private Guid _russianAddressId;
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

		#endregion

		#region Constructors

		public RussianAddress()
		{

		}

		#endregion

		#region Properies
		/// <summary>
		/// A key of its own, separate from the inherited AddressId; nothing here links the two
		/// Guids.
		/// </summary>
		public Guid RussianAddressId
		{
			get { return this._russianAddressId; }
			set { this._russianAddressId = value; }
		}
		public string id_Address
		{
			get { return this._idAddress; }
			set { this._idAddress = value; }
		}
		public string Country
		{
			get { return this._country; }
			set { this._country = value; }
		}
		public string Area
		{
			get { return this._area; }
			set { this._area = value; }
		}
		public string Locality
		{
			get { return this._locality; }
			set { this._locality = value; }
		}
		public string Street
		{
			get { return this._street; }
			set { this._street = value; }
		}
		public string HouseNumber
		{
			get { return this._housenumber; }
			set { this._housenumber = value; }
		}
		public string HousingNumber
		{
			get { return this._housingnumber; }
			set { this._housingnumber = value; }
		}
		public string FlatNumber
		{
			get { return this._flatnumber; }
			set { this._flatnumber = value; }
		}
		public string Filial
		{
			get { return this._filial; }
			set { this._filial = value; }
		}
		public string id_Client
		{
			get { return this._idClient; }
			set { this._idClient = value; }
		}

		#endregion
	}
}
