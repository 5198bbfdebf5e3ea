/*
 * Formats, copies and serializes legal persons. Display names fall back between the short and full
 * name. Copying runs SubjectUtil's common fields, then the name-level copy, which also copies tax
 * data, chief, subordination and bank accounts when both objects support them. XML is written as a
 * LegalPerson element and read back by child element name until its end tag.
 */
using GALRIRIX.Common.DataMap;
using GALRIRIX.BLL;
using System.Windows.Forms;
using System.Xml;

namespace GALRIRIX.Economic.Subjects
{
    public class LegalPersonUtil
    {
        /// <summary>
        /// Tag of the wrapping element; ReadFromXml stops at the end tag with this name.
        /// </summary>
        public const string XmlElementName = "LegalPerson";

        /// <summary>
        /// Prefers the short name; only an exactly empty short name falls back, e.g. ShortName ""
        /// and Name "X" gives "X".
        /// </summary>
        public static string NameForList(ILegalPerson lp)
        {
            if (lp.ShortName == string.Empty)
            {
                return lp.Name;
            }
            else
            {
                return lp.ShortName;
            }
        }

        /// <summary>
        /// Mirror of NameForList: the full name wins unless it is exactly empty.
        /// </summary>
        public static string FullName(ILegalPerson lp)
        {
            if (lp.Name == string.Empty)
            {
                return lp.ShortName;
            }
            else
            {
                return lp.Name;
            }
        }

        public static void CopyFromTo(ILegalPerson from, ILegalPerson to)
        {
            SubjectUtil.CopyCommonFieldsFromTo(from, to);
            // The casts select the name-level overload, so the common fields are not copied twice.
            CopyFromTo((ILegalPersonName)from, (ILegalPersonName)to);
        }

        /// <summary>
        /// Each optional block below runs only when both objects implement the interface; parts
        /// either side lacks are skipped.
        /// </summary>
        public static void CopyFromTo(ILegalPersonName from, ILegalPersonName to)
        {
            to.Name = from.Name;
            to.ShortName = from.ShortName;
            to.NameTo = from.NameTo;

            // taxinfo
            IRussianTaxInfoLegalPerson tfrom = from as IRussianTaxInfoLegalPerson;
            IRussianTaxInfoLegalPerson tto = to as IRussianTaxInfoLegalPerson;
            if (tfrom != null && tto != null)
            {
                // KPP and OGRN exist only on the legal-person tax interface, so they are set here
                // before the base codes.
                tto.KPP = tfrom.KPP;
                tto.OGRN = tfrom.OGRN;
                RussianTaxInfoUtil.CopyFromTo(tfrom, tto);
            }

            // chief
            IManaged mfrom = from as IManaged;
            IManaged mto = to as IManaged;
            // Copies into the target's existing chief object, so a null chief on either side skips
            // this.
            if (mfrom != null && mto != null && mfrom.Chief != null && mto.Chief != null)
            {
                ChiefInfoUtil.CopyFromTo(mfrom.Chief, mto.Chief);
            }

            IUnder uto = to as IUnder;
            IUnder ufrom = from as IUnder;
            if (ufrom != null && uto != null)
                uto.Under = ufrom.Under;

            IBankAccounted batfrom = from as IBankAccounted;
            IBankAccounted batto = to as IBankAccounted;
            if (batfrom != null && batto != null)
            {
                BankAccountedUtil.CopyFromTo(batfrom, batto);
            }
        }

        public static void ReadFromXml(XmlReader reader, ILegalPerson lp)
        {
            // Null for a subject with only a post address; then Address fills lp.Address and
            // AddressPost and AddressFact are ignored.
            IFullAddressed fa = lp as IFullAddressed;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (("Note" == reader.Name))
                    {
                        // The extra Read moves onto the element's text; an element with no text
                        // leaves the field unchanged.
                        if (!reader.IsEmptyElement && reader.Read() && (reader.NodeType == XmlNodeType.Text))
                        {
                            lp.Note = reader.Value;
                        }
                        continue;
                    }
                    if (("Name" == reader.Name))
                    {
                        if (!reader.IsEmptyElement && reader.Read() && (reader.NodeType == XmlNodeType.Text))
                        {
                            lp.Name = reader.Value;
                        }
                        continue;
                    }
                    if (("ShortName" == reader.Name))
                    {
                        if (!reader.IsEmptyElement && reader.Read() && (reader.NodeType == XmlNodeType.Text))
                        {
                            lp.ShortName = reader.Value;
                        }
                        continue;
                    }
                    if (("Address" == reader.Name))
                    {
                        // For full-addressed subjects this tag holds the legal address, matching
                        // SubjectUtil.WriteFieldsToXml.
                        AddressUtil.ReadFromXml(reader, (fa == null) ? lp.Address : fa.LegalAddress, "Address"); // современный формат
                        continue;
                    }
                    if (fa != null && ("AddressPost" == reader.Name))
                    {
                        AddressUtil.ReadFromXml(reader, fa.Address, "AddressPost");
                        continue;
                    }
                    if (fa != null && ("AddressFact" == reader.Name))
                    {
                        AddressUtil.ReadFromXml(reader, fa.RealAddress, "AddressFact");
                        continue;
                    }
                    // Unmatched elements, such as Blocker, are passed over by the loop's next
                    // reads without being stored.
                    if ("Email" == reader.Name && !reader.IsEmptyElement && reader.Read() && (reader.NodeType == XmlNodeType.Text))
                    {
                        lp.Email = reader.Value;
                        continue;
                    }
                }
                else if ((reader.NodeType == XmlNodeType.EndElement) && (XmlElementName == reader.Name))
                {
                    // Returns on the LegalPerson end tag, leaving the reader there; without that
                    // tag the loop reads to the end of input.
                    return;
                }
            }
        }

        public static void WriteToXml(XmlWriter writer, ILegalPerson lp)
        {
            writer.WriteStartElement(XmlElementName);
            WriteFieldsToXml(writer, lp);
            writer.WriteEndElement();
        }

        public static void WriteFieldsToXml(XmlWriter writer, ILegalPerson lp)
        {
            writer.WriteElementString("Name", lp.Name);
            writer.WriteElementString("ShortName", lp.ShortName);

            SubjectUtil.WriteFieldsToXml(writer, lp);
        }
    }
}
