/*
 * Builds display text for economic members and their addresses. NameForList picks the legal-person
 * or natural-person formatter from em_type, and GlobalName and NameTo expose that name for an
 * instance. The address helpers either hand off to AddressUtil or put province, city and address
 * line on separate lines.
 */
using System;
using System.Text;
using GALRIRIX.Economic.Subjects;

namespace NORROTO
{
	public class EconomicMember
	{
		#region "Статический функционал"
		/// <summary>
		/// Name contragent for list
		/// </summary>
		/// <param name="em">economic member</param>
		/// <returns>Name contragent for list</returns>
		public static string NameForList(IEconomicMember em)
		{
			string result = "";

			// Any em_type other than LEGAL_PERSON is cast to INaturalPerson, which throws
			// InvalidCastException if the object does not implement that interface.
			if (em.em_type == EconomicMemberType.LEGAL_PERSON)
			{
				result = LegalPerson.NameForList((ILegalPerson)em);
			}
			else
			{
				result = NaturalPerson.NameForList((INaturalPerson)em).Trim();
			}

			return result;
		}

		#endregion

		#region "Свойства"
		public string GlobalName
		{
			// EconomicMember does not itself implement IEconomicMember, so the cast goes through
			// object to compile. It succeeds only on instances whose runtime type implements the
			// interface.
			get { return NameForList((IEconomicMember)(object)this); }
		}

		public static string AddressText(IAddress address, bool revert)
		{
			if (!revert) return GALRIRIX.Economic.Subjects.AddressUtil.AddressText(address);
			return GALRIRIX.Economic.Subjects.AddressUtil.AddressTextRevert(address);
		}

		public static string AddressTextLineDivided(IAddress address, bool revert)
		{
			var sb = new StringBuilder();
			// Every part, the last one too, is followed by CRLF. With Province P, City C and
			// AddressLine A, the non-reverted text is "P\r\nC\r\nA\r\n".
			if (revert)
			{
				var div = "\r\n";
				StringBuilderAppend(div, sb, address.AddressLine, address.City, address.Province);
			}
			else
			{
				var div = "\r\n";
				StringBuilderAppend(div, sb, address.Province, address.City, address.AddressLine);
			}
			return sb.ToString();
		}

		private static void StringBuilderAppend(string strDividing, StringBuilder sb, params string[] items)
		{
			foreach (var strItem in items)
			{
				sb.AppendFormat("{0}{1}", strItem, strDividing);
			}
		}

		#endregion

		#region IEmFolderable Members

		public static string NameTo(IEconomicMember em)
		{
			return em.GlobalName.Trim();
		}

		#endregion
	}
}
