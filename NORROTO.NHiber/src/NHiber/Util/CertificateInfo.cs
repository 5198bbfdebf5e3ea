/*
 * Turns a certificate subject string into short display text: the organization, plus any
 * 1.2.840.113549.1.9.2 value, for a client, or the common name for a user.
 */
using System.Text.RegularExpressions;

namespace NORROTO.NHiber.Util
{
    public class CertificateInfo
    {
        public static string GetReadableClient(string subject)
        {
            string clientName = string.Empty;
            Match matchOrganization = Regex.Match(subject, @"[Oo]\s?\=\s?[\d\w\s\-\""\""]*");
            if (matchOrganization.Success)
            {
                // Only the first match is used. The value stops at a comma. Remove(0, 2) strips
                // two characters, so "O=Romashka, C=RU" gives "Romashka".
                clientName = string.Format("{0}", matchOrganization.Value.Remove(0, 2));
            }
            else
            {
                clientName = "Без организации";
            }

            Match matchPhone = Regex.Match(subject, @"OID.1.2.840.113549.1.9.2=\s?[\d\w\s\-\""\""]*");
            if (matchPhone.Success)
            {
                // The key "OID.1.2.840.113549.1.9.2=" is 25 characters long, so Remove(0, 25)
                // leaves only its value, appended after a space.
                clientName = string.Format("{0} {1}", clientName, matchPhone.Value.Remove(0, 25));
            }
            else
            {
                clientName = string.Format("{0}", clientName);
            }

            return clientName;
        }

        public static string GetReadableUser(string subject)
        {
            string clientName = string.Empty;
         
                 Match matchCN = Regex.Match(subject, @"[Cc][Nn]\s?\=\s?[\d\w\s\-\""\""]*");
                 if (matchCN.Success)
                 {
                     // Remove(0, 3) drops "CN=" and hyphens become spaces. With no CN match the
                     // result stays empty.
                     clientName = string.Format("{0}", matchCN.Value.Remove(0, 3).Replace("-"," "));
                 }
           

       
            return clientName;
        }

    }
}
