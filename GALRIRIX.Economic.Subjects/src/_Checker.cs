/*
 * Cuts subject fields that are longer than their storage limits and records which fields were cut.
 * LengthFieldsChecker checks note and email itself. Optional helper checkers then check each
 * address the subject has and the name fields of a natural or legal person. Each helper truncates
 * in place and adds the field's display name to a shared list. That list is created only on the
 * first cut, so a list passed in as null that is still null afterwards means nothing was
 * shortened.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GALRIRIX.Economic.Subjects
{
    public class FieldChecker_base
    {
        /// <summary>
        /// Returns the text unchanged when it fits. Otherwise it keeps the first MaxLength
        /// characters and adds name to cut_fields: for MaxLength 6, "1234567" becomes "123456".
        /// text must not be null, since its Length is read first.
        /// </summary>
        static protected String FixLengthField(String text, String name, int MaxLength, ref ArrayList cut_fields)
        {
            if (text.Length <= MaxLength)
            {
                return text;
            }
            if (cut_fields == null)
            {
                cut_fields = new ArrayList();
            }
            cut_fields.Add(name);
            return text.Remove(MaxLength, text.Length - MaxLength);
        }
    }

    public class AddressLengthFieldsChecker : FieldChecker_base
    {
        /// <summary>
        /// The limits are public fields, so callers can change them before Check runs.
        /// </summary>
        public int MaxLength_AddresLine = 250;  // адрес, город , регион
        public int MaxLength_City = 60;
        public int MaxLength_Province = 250;
        public int MaxLength_ZipCode = 6;

        /// <summary>
        /// Each of the four fields is cut in place, so one call can add up to four names.
        /// </summary>
        public void Check(IAddress address, ref ArrayList cut_fields)
        {
            address.AddressLine = FixLengthField(address.AddressLine, "Адрес", MaxLength_AddresLine, ref cut_fields);
            address.City = FixLengthField(address.City, "Город", MaxLength_City, ref cut_fields);
            address.Province = FixLengthField(address.Province, "Регион", MaxLength_Province, ref cut_fields);
            address.ZipCode = FixLengthField(address.ZipCode, "Индекс", MaxLength_ZipCode, ref cut_fields);
        }
        /// <summary>
        /// Gives the address picker's text boxes the same limits, so typed input already fits what
        /// Check keeps.
        /// </summary>
        public void SetMaxLengthForControls(GALRIRIX.Common.Controls.AddressPicker ctl)
        {
            ctl.textBoxRegion.MaxLength = MaxLength_Province;
            ctl.txtCity.MaxLength = MaxLength_City;
            ctl.txtAddr.MaxLength = MaxLength_AddresLine;
            ctl.txtIndex.MaxLength = MaxLength_ZipCode;
        }
    }

    public class LegalPersonLengthFieldsChecker : FieldChecker_base
    {
        public int MaxLength_Name = 250;
        public int MaxLength_ShortName = 200;
        public int MaxLength_NameTo = 250;

        /// <summary>
        /// Name, short name and addressee fields are cut in place against their limits.
        /// </summary>
        public void Check(ILegalPerson lp, ref ArrayList cut_fields)
        {
            lp.Name = FixLengthField(lp.Name, "Наименование", MaxLength_Name, ref cut_fields);
            lp.ShortName = FixLengthField(lp.ShortName, "Сокр. наименование", MaxLength_ShortName, ref cut_fields);
            lp.NameTo = FixLengthField(lp.NameTo, "Кому", MaxLength_NameTo, ref cut_fields);
        }
    }

    public class NaturalPersonLengthFieldsChecker : FieldChecker_base
    {
        public int MaxLength_FirstName = 100;
        public int MaxLength_MiddleName = 100;
        public int MaxLength_LastName = 100;

        /// <summary>
        /// Last, first and middle names are cut in place, in that order, so their names are added
        /// to cut_fields in that order.
        /// </summary>
        public void Check(INaturalPerson np, ref ArrayList cut_fields)
        {
            np.LastName = FixLengthField(np.LastName, "Фамилия", MaxLength_LastName, ref cut_fields);
            np.FirstName = FixLengthField(np.FirstName, "Имя", MaxLength_FirstName, ref cut_fields);
            np.MiddleName = FixLengthField(np.MiddleName, "Отчество", MaxLength_MiddleName, ref cut_fields);
        }
    }

    public class LengthFieldsChecker : FieldChecker_base
    {
        public int MaxLength_Note = 255;
        public int MaxLength_EMail = 100;
        public int MaxLength_Phone = 12;

        public AddressLengthFieldsChecker address_checker;

        public LegalPersonLengthFieldsChecker legal_person_checker;
        public NaturalPersonLengthFieldsChecker natural_person_checker;

        /// <summary>
        /// With this constructor all helpers stay null, so Check only handles note and email.
        /// </summary>
        public LengthFieldsChecker()
        {
        }

        public LengthFieldsChecker(AddressLengthFieldsChecker address_checker,
                                   LegalPersonLengthFieldsChecker legal_person_checker,
                                   NaturalPersonLengthFieldsChecker natural_person_checker)
        {
            this.address_checker = address_checker;
            this.legal_person_checker = legal_person_checker;
            this.natural_person_checker = natural_person_checker;
        }

        /// <summary>
        /// Builds a checker with all three helpers in place, each using its default limits.
        /// </summary>
        public static LengthFieldsChecker CreateForPePro()
        {
            return new LengthFieldsChecker(
                        new AddressLengthFieldsChecker(),
                        new LegalPersonLengthFieldsChecker(),
                        new NaturalPersonLengthFieldsChecker()
                        );
        }

        public void Check(ISubject em, ref ArrayList cut_fields)
        {
            em.Note = FixLengthField(em.Note, "Примечания", MaxLength_Note, ref cut_fields);
            em.Email = FixLengthField(em.Email, "email", MaxLength_EMail, ref cut_fields);
            // Addresses are checked only when an address checker is set. The legal and real
            // addresses are also checked when the subject implements those interfaces.
            if (address_checker != null)
            {
                address_checker.Check(em.Address, ref cut_fields);
                ILegalAddressed lad = em as ILegalAddressed;
                if (lad != null)
                {
                    address_checker.Check(lad.LegalAddress, ref cut_fields);
                }
                IRealAddressed rad = em as IRealAddressed;
                if (rad != null)
                {
                    address_checker.Check(rad.RealAddress, ref cut_fields);
                }
            }
            // The subject's Type decides the branch. A subject whose Type is not a natural person
            // type is cast to ILegalPerson, so em must implement one of the two.
            if (typeof(INaturalPerson).IsAssignableFrom(em.Type))
            {
                INaturalPerson np = (INaturalPerson)em;
                if (natural_person_checker != null)
                {
                    natural_person_checker.Check(np, ref cut_fields);
                }
            }
            else
            {
                ILegalPerson lp = (ILegalPerson)em;
                if (legal_person_checker != null)
                {
                    legal_person_checker.Check(lp, ref cut_fields);
                }
            }
        }
    }
}
