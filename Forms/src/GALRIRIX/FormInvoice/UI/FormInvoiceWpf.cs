/*
 * Converts NORROTO user and economic-member objects into serializable classes that hold only plain
 * strings, lists and nested address objects. ContactsSource, Contacts and ContactsList each copy
 * an incoming untyped IList into a new ArrayList, converting every element into their item class.
 * ContactsSource and Contacts expect IEconomicMember elements, and ContactsList expects IUser
 * elements. Contact also builds a ContactAddress for each address the member has. Each class keeps
 * a parameterless constructor that leaves every property null.
 */
using System;


namespace GALRIRIX.FormInvoice.UI
{
    [System.Serializable]
    public class UserInfo
    {
        public string id { get; set; }
        public string full_name { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string middle_name { get; set; }
        public string client { get; set; }
        public string inn { get; set; }
        public string kpp { get; set; }
        public string diadoc { get; set; }

        public UserInfo() { }
        /// <summary>
        /// Name and id fields come from the user itself, while client, inn and kpp come from
        /// user.Client, so both the user and its Client must be non-null.
        /// </summary>
        public UserInfo(NORROTO.IUser user)
        {
            id = user.id_User;
            full_name = user.UserName;
            first_name = user.FirstName;
            last_name = user.LastName;
            middle_name = user.MiddleName;
            client = user.Client.id_Client;
            inn = user.Client.INN;
            kpp = user.Client.KPP;
            diadoc = user.id_Diadoc;
        }
    }

    [System.Serializable]
    public class ContactsSource
    {
        public System.Collections.IList contacts { get; set; }

        public ContactsSource() { }
        public ContactsSource(System.Collections.IList _contacts)
        {
            // Builds a fresh ArrayList, so later changes to the caller's list do not affect it;
            // any element that is not an IEconomicMember makes the foreach cast throw
            // InvalidCastException.
            contacts = new System.Collections.ArrayList();
            foreach (NORROTO.IEconomicMember c in _contacts)
            {
                contacts.Add(new ContactSource(c));
            }
        }
    }

    [System.Serializable]
    public class ContactSource
    {
        public string value { get; set; }
        public string label { get; set; }
        public string desc { get; set; }

        public ContactSource() { }
        public ContactSource(NORROTO.IEconomicMember em)
        {
            // value and label carry the client id and display name, and desc adds a short tax-id
            // line under them.
            value = em.id_Client;
            label = em.GlobalName;

            // Blank or null INN and KPP become null here, so the next line can pick the format
            // from which parts are present.
            string Inn1 = String.IsNullOrEmpty(em.INN) ? null : String.Format("ИНН:{0}", em.INN);
            string Kpp2 = String.IsNullOrEmpty(em.KPP) ? null : String.Format("КПП:{0}", em.KPP);
            // Both present gives "ИНН:7701,КПП:770101001", only one gives that part alone, and
            // neither gives an empty string rather than null.
            desc = (Inn1 != null && Kpp2 != null) ? String.Format("{0},{1}", Inn1, Kpp2) : (Inn1 == null && Kpp2 != null) ? Kpp2 : ((Inn1 != null && Kpp2 == null) ? Inn1 : String.Empty);
        }
    }


    [System.Serializable]
    public class Contacts
    {
        public System.Collections.IList contacts { get; set; }

        public Contacts() { }
        public Contacts(System.Collections.IList _contacts)
        {
            contacts = new System.Collections.ArrayList();
            foreach (NORROTO.IEconomicMember c in _contacts)
            {
                contacts.Add(new Contact(c));
            }
        }
    }

    [System.Serializable]
    public class Contact
    {
        public string id_Client { get; set; }
        public string Name { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }

        public string id_Diadoc { get; set; }

        public ContactAddress AddressLegal { get; set; }
        public ContactAddress AddressPost { get; set; }

        public Contact() { }
        public Contact(NORROTO.IEconomicMember em)
        {
            id_Client = em.id_Client;
            Name = em.GlobalName;
            Inn = em.INN;
            Kpp = em.KPP;
            id_Diadoc = em.id_Diadoc;
            // A missing address leaves the matching property null; the "l" and "p" tags record
            // whether a ContactAddress is the legal or the postal one.
            if (em.LegalAddress != null)
            {
                 AddressLegal = new ContactAddress(em.LegalAddress as NORROTO.IRussianAddress, "l");
            }
            if (em.PostAddress != null)
            {
                AddressPost = new ContactAddress(em.PostAddress as NORROTO.IRussianAddress, "p");
            }
        }
    }

    [System.Serializable]
    public class ContactAddress
    {
        public string Type { get; set; }
        public string ZipIndex { get; set; }
        public string Province { get; set; }
        public string Area { get; set; }
        public string City { get; set; }
        public string Locality { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string HousingNumber { get; set; }
        public string FlatNumber { get; set; }
        public string Country { get; set; }
        public string AddressText { get; set; }
        public string Affiliate { get; set; }
        public string id_Address { get; set; }

        public ContactAddress() { }
        /// <summary>
        /// The address must be non-null; most names map one to one, but ZipCode, AddressLine and
        /// Filial land in ZipIndex, AddressText and Affiliate.
        /// </summary>
        public ContactAddress(NORROTO.IRussianAddress address, string type)
        {
            Type = type;
            ZipIndex = address.ZipCode;
            Province = address.Province;
            Area = address.Area;
            City = address.City;
            Locality = address.Locality;
            Street = address.Street;
            HouseNumber = address.HouseNumber;
            HousingNumber = address.HousingNumber;
            FlatNumber = address.FlatNumber;
            Country = address.Country;
            AddressText = address.AddressLine;
            Affiliate = address.Filial;
            id_Address = address.id_Address;
        }
    }


    [System.Serializable]
    public class ContactsList
    {
        public System.Collections.IList contacts { get; set; }

        public ContactsList() { }
        public ContactsList(System.Collections.IList _contacts)
        {
            contacts = new System.Collections.ArrayList();
            // Unlike the two lists above, this one takes IUser elements and builds each row from
            // the user's Client.
            foreach (NORROTO.IUser c in _contacts)
            {
                contacts.Add(new ContactForList(c));
            }
        }
    }

    [System.Serializable]
    public class ContactForList
    {
        public string id_Client { get; set; }
        public string Name { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string id_Diadoc { get; set; }

        public System.Collections.IList User { get; set; }
        public System.Collections.IList Group { get; set; }

        public ContactForList() { }
        public ContactForList(NORROTO.IUser user)
        {
            // Every field comes from user.Client rather than from the user, so two users of the
            // same client yield identical rows.
            id_Client = user.Client.id_Client;
            Name = user.Client.GlobalName;
            Inn = user.Client.INN;
            Kpp = user.Client.KPP;
            id_Diadoc = user.Client.id_Diadoc;
            // User and Group start as empty, non-null lists; they are fixed-size arrays, so
            // calling IList.Add on them throws NotSupportedException.
            User = new object[] { };
            Group = new object[] { };
        }
    }
}
