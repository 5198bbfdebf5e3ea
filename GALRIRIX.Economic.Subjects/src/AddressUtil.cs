/*
 * Static helpers that copy, compare, serialize and format address values reached through IAddress.
 * The CopyFromTo overloads chain from the most derived addressed interface down: the notify
 * address type, then the default address type, then the three nested addresses, each copied field
 * by field into the target's existing objects. ReadFromXml consumes child elements until the end
 * tag named by tag. WriteToXml emits that tag only when some field has text, and WriteToCsv always
 * emits two columns. The text builders join the non-empty parts with ", " in different orders.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;

namespace GALRIRIX.Economic.Subjects
{
	public class AddressUtil
	{
		/// <summary>
		/// Overwrites the four fields of an existing target instead of replacing it, so other
		/// references to the target see the new values; both arguments must be non-null.
		/// </summary>
		public static void CopyFromTo(IAddress from, IAddress to)
		{
			to.AddressLine = from.AddressLine;
			to.City = from.City;
			to.Province = from.Province;
			to.ZipCode = from.ZipCode;
		}

		/// <summary>
		/// Uses string ==, so the comparison is by value and case-sensitive; null equals null but
		/// differs from "".
		/// </summary>
		public static bool AreEqual(IAddress a1, IAddress a2)
		{
			return a1.AddressLine == a2.AddressLine &&
				a1.City == a2.City &&
				a1.Province == a2.Province &&
				a1.ZipCode == a2.ZipCode;
		}

		public static void CopyFromTo(IFullDefNotifyAddressed from, IFullDefNotifyAddressed to)
		{
			to.AddressTypeForNotify = from.AddressTypeForNotify;
			// The casts select the next less derived overload; without them this call would
			// resolve to this same method and recurse without end.
			CopyFromTo((IFullDefAddressed)from, (IFullDefAddressed)to);
		}

		public static void CopyFromTo(IFullDefAddressed from, IFullDefAddressed to)
		{
			to.DefaultAddressType = from.DefaultAddressType;
			CopyFromTo((IFullAddressed)from, (IFullAddressed)to);
		}

		public static void CopyFromTo(IFullAddressed from, IFullAddressed to)
		{
			// Copies into the address objects the target already holds, so its LegalAddress,
			// Address and RealAddress must be non-null.
			CopyFromTo(from.LegalAddress, to.LegalAddress);
			CopyFromTo(from.Address, to.Address);
			CopyFromTo(from.RealAddress, to.RealAddress);
		}

		/// <summary>
		/// Reads forward from the current reader position and returns on the first end element
		/// named tag. Fields whose elements are absent keep their previous values, and element
		/// names are matched case-sensitively.
		/// </summary>
		public static void ReadFromXml(XmlReader reader, IAddress adr, string tag)
		{
			while(reader.Read())
			{
				if(reader.NodeType == XmlNodeType.Element)
				{
					if("ZipCode" == reader.Name)
					{
						// Read() moves onto the element's content; for a form like
						// <ZipCode></ZipCode> the next node is the end element, not Text, so the
						// field is left unchanged.
						if(!reader.IsEmptyElement && reader.Read() && reader.NodeType == XmlNodeType.Text)
							adr.ZipCode = reader.Value;
					}
					else if("Province" == reader.Name)
					{
						if(!reader.IsEmptyElement && reader.Read() && reader.NodeType == XmlNodeType.Text)
							adr.Province = reader.Value;
					}
					else if("City" == reader.Name)
					{
						if(!reader.IsEmptyElement && reader.Read() && reader.NodeType == XmlNodeType.Text)
							adr.City = reader.Value;
					}
					else if("AddressLine" == reader.Name)
					{
						if(!reader.IsEmptyElement && reader.Read() && reader.NodeType == XmlNodeType.Text)
							adr.AddressLine = reader.Value;
					}
				}
				else if(reader.NodeType == XmlNodeType.EndElement && tag == reader.Name)
				{
					return;
				}
			}
		}

		public static void WriteToXml(XmlWriter writer, IAddress adr, string tag)
		{
			// A null address, or one whose four fields are all null or empty, writes nothing at
			// all, so a later ReadFromXml finds no element and keeps its defaults.
			if(adr != null)
			{
				bool notNullNotEmptyZipCode = adr.ZipCode != null && adr.ZipCode != "";
				bool notNullNotEmptyProvince = adr.Province != null && adr.Province != "";
				bool notNullNotEmptyCity = adr.City != null && adr.City != "";
				bool notNullNotEmptyAddressLine = adr.AddressLine != null && adr.AddressLine != "";

				if(notNullNotEmptyZipCode ||
					notNullNotEmptyProvince ||
					notNullNotEmptyCity ||
					notNullNotEmptyAddressLine)
				{
					// Children are written in the order ZipCode, Province, City, AddressLine;
					// ReadFromXml accepts them in any order.
					writer.WriteStartElement(tag);

					if(notNullNotEmptyZipCode)
						writer.WriteElementString("ZipCode", adr.ZipCode);
					if(notNullNotEmptyProvince)
						writer.WriteElementString("Province", adr.Province);
					if(notNullNotEmptyCity)
						writer.WriteElementString("City", adr.City);
					if(notNullNotEmptyAddressLine)
						writer.WriteElementString("AddressLine", adr.AddressLine);

					writer.WriteEndElement();
				}
			}
		}

		/// <summary>
		/// Writes exactly two separators in both branches, so the column count does not depend on
		/// whether the address is null.
		/// </summary>
		public static void WriteToCsv(TextWriter writer, IAddress a, string csv_splitter)
		{
			if(a == null)
			{
				writer.Write(csv_splitter);
				writer.Write(csv_splitter);
			}
			else
			{
				writer.Write(a.ZipCode);
				writer.Write(csv_splitter);
				// Empty outer parts are trimmed but inner ones are not: ("", "Moscow", "") gives
				// ", Moscow, " and then "Moscow", while ("P", "", "L") stays "P, , L".
				writer.Write(
					String.Format("{0}, {1}, {2}", a.Province, a.City, a.AddressLine)
					.Trim(new char[]{',', ' '}));
				writer.Write(csv_splitter);
			}
		}

		/// <summary>
		/// Each value is preceded by ", " only when res already has text, so the result never
		/// starts with a separator. Only "" counts as empty, so a null field still adds a separator
		/// while Append(null) adds no text.
		/// </summary>
		private static void AddCityAddressLine(IAddress address, StringBuilder res)
		{
			string value = address.City;
			if (value != "")
			{
				if (res.Length != 0)
					res.Append(", ");
				res.Append(value);
			}
			value = address.AddressLine;
			if (value != "")
			{
				if (res.Length != 0)
					res.Append(", ");
				res.Append(value);
			}
		}

		/// <summary>
		/// Same as AddCityAddressLine but with AddressLine before City.
		/// </summary>
		private static void AddCityAddressLineRevert(IAddress address, StringBuilder res)
		{
			string value = address.AddressLine;
			if (value != "")
			{
				if (res.Length != 0)
					res.Append(", ");
				res.Append(value);
			}
			value = address.City;
			if (value != "")
			{
				if (res.Length != 0)
					res.Append(", ");
				res.Append(value);
			}
		}

		/// <summary>
		/// Order is Province, City, AddressLine; for example ("Region", "", "Main St 1") gives
		/// "Region, Main St 1".
		/// </summary>
		public static string AddressText(IAddress address)
		{
			StringBuilder res = new StringBuilder();
			string value = address.Province;
			if (value != "")
			{
				res.Append(value);
			}
			AddCityAddressLine(address, res);
			return res.ToString();
		}

		/// <summary>
		/// Order is ZipCode, Province, City, AddressLine.
		/// </summary>
		public static string AddressTextWithZipCode(IAddress address)
		{
			StringBuilder res = new StringBuilder();
			string value = address.ZipCode;
			if (value != "")
			{
				res.Append(value);
			}
			value = address.Province;
			if (value != "")
			{
				if (res.Length != 0)
					res.Append(", ");
				res.Append(value);
			}
			AddCityAddressLine(address, res);
			return res.ToString();
		}

		public static string AddressTextWithZipCodeRevert(IAddress address)
		{
			StringBuilder res = new StringBuilder();
			// Uses the non-reversed helper, so the order is City, AddressLine, Province, ZipCode:
			// only Province and ZipCode move to the end.
			AddCityAddressLine(address, res);
			string value = address.Province;
			if (value != "")
			{
				if (res.Length != 0)
					res.Append(", ");
				res.Append(value);
			}
			value = address.ZipCode;
			if (value != "")
			{
				if (res.Length != 0)
					res.Append(", ");
				res.Append(value);
			}
			return res.ToString();
		}

		public static string AddressTextRevert(IAddress address)
		{
			StringBuilder res = new StringBuilder();
			// Order is AddressLine, City, Province, with no zip code.
			AddCityAddressLineRevert(address, res);
			string value = address.Province;
			if (value != "")
			{
				if (res.Length != 0)
					res.Append(", ");
				res.Append(value);
			}
			return res.ToString();
		}
	}
}
