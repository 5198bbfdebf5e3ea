/*
 * Dispatches subject-wide operations to the legal or natural person helpers by testing the
 * subject's Type property against ILegalPerson and INaturalPerson. CopyCommonFieldsFromTo copies
 * what every subject shares plus optional parts, and the full copy methods here and in the person
 * helpers call it first. Both person XML writers use WriteFieldsToXml for the shared fields, and
 * WriteToCsv writes one row per subject.
 */
using System;
using System.IO;
using System.Xml;

namespace GALRIRIX.Economic.Subjects
{
    public class SubjectUtil
    {
        public static bool isFullAddressed = true; // использовать ли полное заполнение адреса (почтовый фактический юридический)

        /// <summary>
        /// The branch is chosen by em.Type, not by a type test on em; anything not legal is cast to
        /// INaturalPerson, which throws InvalidCastException if em is not one. The FIO is trimmed,
        /// e.g. "Abc Def " becomes "Abc Def".
        /// </summary>
        public static string NameForList(ISubject em)
        {
            Type t = em.Type;
            if (typeof(ILegalPerson).IsAssignableFrom(t))
            {
                ILegalPerson lp = (ILegalPerson)em;
                return LegalPersonUtil.NameForList(lp);
            } // else
            {
                INaturalPerson np = (INaturalPerson)em;
                return NaturalPersonUtil.NameForList(np).Trim();
            }
        }
        /// <summary>
        /// Same dispatch as NameForList, but the natural-person name is returned untrimmed.
        /// </summary>
        public static string FullName(ISubject em)
        {
            Type t = em.Type;
            if (typeof(ILegalPerson).IsAssignableFrom(t))
            {
                ILegalPerson lp = (ILegalPerson)em;
                return LegalPersonUtil.FullName(lp);
            } // else
            {
                INaturalPerson np = (INaturalPerson)em;
                return NaturalPersonUtil.NameForList(np);
            }
        }

        /// <summary>
        /// Addresses are copied at the most specific level both subjects share: notify-addressed,
        /// then full, else the post address alone; a full subject copied to a plain one gets only
        /// Address.
        /// </summary>
        internal static void CopyCommonFieldsFromTo(ISubject from, ISubject to)
        {
            IFullDefNotifyAddressed ffrom = from as IFullDefNotifyAddressed;
            IFullDefNotifyAddressed fto = to as IFullDefNotifyAddressed;
            if (ffrom != null && fto != null)
            {
                // Выбрано работа с полным адресом
                AddressUtil.CopyFromTo(ffrom, fto);
            }
            else
            {
                // проверим на полный адрес
                IFullAddressed fffrom = from as IFullAddressed;
                IFullAddressed ffto = to as IFullAddressed;
                if (fffrom != null && ffto != null)
                {
                    AddressUtil.CopyFromTo(fffrom, ffto);
                }
                else
                {
                    AddressUtil.CopyFromTo(from.Address, to.Address);
                }
            }

            // Note and Email exist on every ISubject; the blocks below copy phone, sender flag,
            // numbering settings and blocker only when both sides implement them.
            to.Note = from.Note;
            to.Email = from.Email;
            // phone
            IPhoned pfrom = from as IPhoned;
            IPhoned pto =   to as IPhoned;
            if (pfrom != null && pto != null)
            {
                pto.Phone = pfrom.Phone;
            }

            ISenderable sfrom = from as ISenderable;
            ISenderable sto   = to   as ISenderable;
            if (sfrom != null && sto != null)
            {
                sto.IsSender = sfrom.IsSender;
            }

            IFullNumberingSettings numbfrom = from as IFullNumberingSettings;
            IFullNumberingSettings numbto = to as IFullNumberingSettings;
            if (numbfrom != null && numbto != null)
            {
                NumberingSettingsUtil.CopyFromTo(numbfrom, numbto);
            }

            IBlocked bfrom = from as IBlocked;
            IBlocked bto = to as IBlocked;
            if (bfrom != null && bto != null)
            {
                bto.Blocker = bfrom.Blocker;
            }
        }

        /// <summary>
        /// Copies the common fields, then names only when both Types fall in the same category; a
        /// legal-to-natural copy moves only the common fields.
        /// </summary>
        public static void CopyFromTo(ISubject from, ISubject to)
        {
            CopyCommonFieldsFromTo(from, to);

            Type tfrom = from.Type, tto = to.Type;

            Type tnp = typeof(INaturalPerson),
                 tlp = typeof(ILegalPerson);

            if (tnp.IsAssignableFrom(tfrom) && tnp.IsAssignableFrom(tto))
            {
                // The name-level overload is called so the common fields are not copied again.
                NaturalPersonUtil.CopyFromTo((INaturalPersonName)from, (INaturalPersonName)to);
            }
            else if (tlp.IsAssignableFrom(tfrom) && tlp.IsAssignableFrom(tto))
            {
                LegalPersonUtil.CopyFromTo((ILegalPersonName)from, (ILegalPersonName)to);
            }
        }

        public static void WriteFieldsToXml(XmlWriter writer, ISubject em)
        {
            writer.WriteElementString("Note", em.Note);
            writer.WriteElementString("Email", em.Email);
            // Full-addressed subjects write three addresses with the legal one under the Address
            // tag; the person readers map that tag back to LegalAddress.
            IFullAddressed mfa = em as IFullAddressed;
            if (mfa == null)
            {
                AddressUtil.WriteToXml(writer, em.Address, "Address");
            }
            else
            { // Полный адрес
                AddressUtil.WriteToXml(writer, mfa.Address, "AddressPost");
                AddressUtil.WriteToXml(writer, mfa.LegalAddress, "Address");
                AddressUtil.WriteToXml(writer, mfa.RealAddress, "AddressFact");
            }
            IBlocked bl = em as IBlocked;
            // Written only when set, so an unblocked subject produces no Blocker element.
            if (bl != null && !string.IsNullOrEmpty(bl.Blocker))
            {
                writer.WriteElementString("Blocker", bl.Blocker);
            }
        }

        public static void WriteToXml(XmlWriter writer, ISubject em)
        {
            // Dispatches by Type like NameForList; every non-legal subject is written as a
            // NaturalPerson element.
            Type t = em.Type;
            if (typeof(ILegalPerson).IsAssignableFrom(t))
            {
                ILegalPerson lp = (ILegalPerson)em;
                LegalPersonUtil.WriteToXml(writer, lp);
            }
            else
            {
                INaturalPerson np = (INaturalPerson)em;
                NaturalPersonUtil.WriteToXml(writer, np);
            }
        }

        public static void WriteToCsv(TextWriter writer, ISubject em, string csv_splitter)
        {
            // A null subject writes nothing, not even an empty line.
            if(em != null)
            {
                writer.Write(NameForList(em));
                writer.Write(csv_splitter);
                // The columns hold the legal address, which ImporterFromCSV reads back into the
                // legal address of a full-addressed subject.
                IFullAddressed fa = em as IFullAddressed;
                AddressUtil.WriteToCsv(writer, fa == null ? em.Address : fa.LegalAddress, csv_splitter);
                writer.WriteLine(em.Email);
            }
        }
    }
}
