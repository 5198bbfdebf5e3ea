/*
 * Formats, copies and serializes natural persons. FIO and ShortFIO build display names from
 * surname, first name and middle name. Copying runs SubjectUtil's common fields, then the
 * name-level copy, which also copies birth, job, subordination, passport and INN when both objects
 * support them. XML is written as a NaturalPerson element and read back by child element name
 * until that element's end tag.
 */
using System.Text;
using System.Windows.Forms;
using System.Xml;

using GALRIRIX.Common;
using GALRIRIX.BLL;
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Economic.Subjects
{
    public class NaturalPersonUtil
    {
        /// <summary>
        /// ReadFromXml stops at the end tag with this name.
        /// </summary>
        public const string XmlElementName = "NaturalPerson";

        public static string FIO(INaturalPersonName np)
        {
            // Surname first; string.Format writes a null part as empty, so missing parts leave
            // extra spaces, e.g. "Abc Def " with no middle name.
            return string.Format("{0} {1} {2}", np.LastName, np.FirstName, np.MiddleName);
        }

        public static string NameForList(INaturalPerson np)
        {
            // Not trimmed here; SubjectUtil.NameForList trims the result, SubjectUtil.FullName
            // does not.
            return FIO(np);
        }

        /// <summary>
        /// Surname plus initials, with both dots always written: LastName "Abc", FirstName "Def"
        /// and an empty MiddleName give "Abc D..".
        /// </summary>
        public static string ShortFIO(INaturalPerson np)
        {
            StringBuilder sb = new StringBuilder();
            if (np.LastName != null)
                sb.Append(np.LastName);
            sb.Append(" ");
            if (np.FirstName != null && np.FirstName.Length > 0)
                sb.Append(np.FirstName[0]);
            sb.Append(".");
            if (np.MiddleName != null && np.MiddleName.Length > 0)
                sb.Append(np.MiddleName[0]);
            sb.Append(".");

            return sb.ToString();
        }

        public static void CopyFromTo(INaturalPerson from, INaturalPerson to)
        {
            SubjectUtil.CopyCommonFieldsFromTo(from, to);
            // The casts pick the name-level overload, so the common fields are copied once.
            CopyFromTo((INaturalPersonName)from, (INaturalPersonName)to);
        }

        /// <summary>
        /// Each optional block below runs only when both objects implement that interface; parts
        /// either side lacks are left untouched.
        /// </summary>
        public static void CopyFromTo(INaturalPersonName from, INaturalPersonName to)
        {
            to.FirstName = from.FirstName;
            to.LastName = from.LastName;
            to.MiddleName = from.MiddleName;

            // birth
            IBorn bfrom = from as IBorn;
            IBorn bto = to   as IBorn;
            if (bfrom != null && bto != null)
            {
                bto.BirthDate = bfrom.BirthDate;
                bto.BirthPlace = bfrom.BirthPlace;
            }

            // job;
            IJob jfrom = from as IJob;
            IJob jto = to as IJob;
            if (jfrom != null && jto != null)
            {
                jto.Organization = jfrom.Organization;
                jto.Position = jfrom.Position;
            }

            // under
            IUnder uto   = to as IUnder;
            IUnder ufrom = from as IUnder;
            if (ufrom != null && uto != null)
                {
                uto.Under = ufrom.Under;
                }

            // passport
            INaturalPersonPassported pfrom = from as INaturalPersonPassported;
            INaturalPersonPassported pto = to as INaturalPersonPassported;
            if (pfrom != null && pto != null)
            {
                INaturalPersonPassportInfo ppfrom = pfrom.Passport,
                    ppto = pto.Passport;

                // Passport data goes into the target's existing passport object, so a null
                // passport on either side skips it.
                if (ppfrom != null && ppto != null)
                {
                    NaturalPersonPassportInfoUtil.CopyFromTo(ppfrom, ppto);
                }
            }

            // taxinfo
            IRussianTaxInfo tfrom = from as IRussianTaxInfo;
            IRussianTaxInfo tto = to as IRussianTaxInfo;
            if (tfrom != null && tto != null)
            {
                // Only INN is copied for natural persons; the target's other tax codes stay as
                // they were.
                tto.INN = tfrom.INN;
            }
        }

        public static void ReadFromXml(XmlReader reader, INaturalPerson np)
        {
            // Null when only a post address exists; then Address fills np.Address and AddressPost
            // and AddressFact are ignored.
            IFullAddressed fa = np as IFullAddressed;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (("Note" == reader.Name))
                    {
                        if (!reader.IsEmptyElement && reader.Read() && (reader.NodeType == XmlNodeType.Text))
                        {
                            np.Note = reader.Value;
                        }
                        // continue stops the Note node from being tested against the later names.
                        // The reader has moved past its start tag unless the element is empty.
                        continue;
                    }
                    if (("FirstName" == reader.Name))
                    {
                        // An empty or text-less element leaves the field unchanged rather than
                        // clearing it.
                        if (!reader.IsEmptyElement && reader.Read() && (reader.NodeType == XmlNodeType.Text))
                        {
                            np.FirstName = reader.Value;
                        }
                        continue;
                    }
                    if (("MiddleName" == reader.Name))
                    {
                        if (!reader.IsEmptyElement && reader.Read() && (reader.NodeType == XmlNodeType.Text))
                        {
                            np.MiddleName = reader.Value;
                        }
                        continue;
                    }
                    if (("LastName" == reader.Name))
                    {
                        if (!reader.IsEmptyElement && reader.Read() && (reader.NodeType == XmlNodeType.Text))
                        {
                            np.LastName = reader.Value;
                        }
                        continue;
                    }
                    if (("Address" == reader.Name))
                    {
                        // For full-addressed persons this tag holds the legal address, the tag
                        // SubjectUtil.WriteFieldsToXml uses for LegalAddress.
                        AddressUtil.ReadFromXml(reader, (fa == null) ? np.Address : fa.LegalAddress, "Address"); // современный формат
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
                    // Last branch, so no continue is needed; unmatched elements are passed over by
                    // later reads.
                    if ("Email" == reader.Name && !reader.IsEmptyElement && reader.Read() && (reader.NodeType == XmlNodeType.Text))
                    {
                        np.Email = reader.Value;
                    }
                }
                else if ((reader.NodeType == XmlNodeType.EndElement) && (XmlElementName == reader.Name))
                {
                    // Returns on the NaturalPerson end tag, leaving the reader there; without that
                    // tag the loop runs to the end of input.
                    return;
                }
            }
        }

        public static void WriteToXml(XmlWriter writer, INaturalPerson np)
        {
            writer.WriteStartElement(XmlElementName);
            WriteFieldsToXml(writer, np);
            writer.WriteEndElement();
        }

        public static void WriteFieldsToXml(XmlWriter writer, INaturalPerson np)
        {
            // The write order differs from the read order, which works because ReadFromXml matches
            // elements by name.
            writer.WriteElementString("LastName", np.LastName);
            writer.WriteElementString("MiddleName", np.MiddleName);
            writer.WriteElementString("FirstName", np.FirstName);

            // Note, Email, the addresses and a non-empty Blocker follow the names.
            SubjectUtil.WriteFieldsToXml(writer, np);
        }
    }
}
