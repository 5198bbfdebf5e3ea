/*
 * Outgoing letter that adds posting status and recipient naming to Letter. NamesRecipients joins
 * live recipient names, while SaveNameRecipients snapshots each recipient as an "L1=client,
 * L2=name" string into the shared _NameTo field as XML. GetNameRecipients reads back the first
 * entry, which LetterGroupable.NameToForGrid splits for the grid. SaveNameRecipients must run
 * after the recipient list changes for that snapshot to match it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using GALRIRIX.BLL;

namespace NORROTO.NHiber
{
    [Serializable]
    public class Outcoming : Letter, IOutcoming
    {
        public override short letterType
        {
            get { return _letterType; }
            set { _letterType = value; }
        }
        public bool IsPosted
        {
            get
            {
                // Counts as posted once the outgoing date is set to something other than
                // DateTime.MinValue.
                return _DateOutcoming.HasValue && _DateOutcoming != DateTime.MinValue;
            }
        }
        /// <summary>
        /// Выводит адресата/адресатов письма
        /// </summary>
        public string NamesRecipients
        {
            get
            {
                string buildNameTo = string.Empty;
                foreach (ILetterRecipient letter_recipient in _Recipients)
                {
                    // Each recipient contributes its user, or its group when no user is set, and
                    // the names are joined with ", ". No recipients gives an empty string.
                    IFolderable em = letter_recipient.Recipient ?? (IFolderable)letter_recipient.Group;
                    buildNameTo = string.IsNullOrEmpty(buildNameTo)
                            ? em.GlobalName
                            : string.Format("{0}, {1}", buildNameTo, em.GlobalName);
                }
                return buildNameTo;
            }
        }
        
        /// <summary>
        /// Same logic as the base property, but it reads IsEncrypt and Attachments through their
        /// properties.
        /// </summary>
        public override byte[] EncryptedPackage
        {
            get
            {
                if (_EncryptedPackage != null && IsEncrypt)
                    return Convert.FromBase64String(_EncryptedPackage);
                else
                    return null;
            }
            set
            {
                _EncryptedPackage = value == null || !IsEncrypt ? null : Convert.ToBase64String(value);
                if (Attachments != null)
                    foreach (IAttachment att in Attachments)
                        att.IsEncrypt = IsEncrypt;
            }
        }

        #region Храним Recipients в xml
        private XmlSerializer CreateSerializer()
        {
            return new XmlSerializer(typeof(string[]));
        }
        private string[] ReadFromXml(string xmlData)
        {
            if (string.IsNullOrEmpty(xmlData))
                return null;
            using (StringReader sr = new StringReader(xmlData))
            {
                XmlSerializer xmlSerializer = CreateSerializer();
                return xmlSerializer.Deserialize(sr) as string[];
            }
        }
        private string ToXmlString()
        {
            int i = _Recipients.Count;
            string[] array = new string[i];
            for (int n = 0; n < _Recipients.Count; n++)
            {
                IClientList em = _Recipients[n].Recipient ?? (IClientList)_Recipients[n].Group;
                // Users give their UserName; anything else is cast to IGroup for its GroupName.
                // The client part is empty when there is no client, so an entry looks like "L1=X,
                // L2=Y" or "L1=, L2=Y".
                String buildNameRecipient = em is IUser ? ((IUser)em).UserName : ((IGroup)em).GroupName;
                array[n] = string.Format("L1={0}, L2={1}", em.Client != null ? em.Client.GlobalName : "", buildNameRecipient);
            }
            using (StringWriter textWriter = new StringWriter())
            {
                XmlSerializer xmlSerializer = CreateSerializer();
                // Serialized as string[], the same type ReadFromXml deserializes, so the two must
                // stay in step.
                xmlSerializer.Serialize(textWriter, array);
                textWriter.Flush();
                return textWriter.ToString();
            }
        }
        /// <summary>
        /// Наполняет данными строку, которая в дальнейшем отображается на гридах и в заголовке письма
        /// </summary>
        public void SaveNameRecipients()
        {
            if (this == null)
                return;
            _NameTo = ToXmlString();
        }
        public string GetNameRecipients()
        {
            string[] _recipients = ReadFromXml(_NameTo);
            // Missing or empty XML, or an empty array, gives an empty string; otherwise only the
            // first recipient entry is returned.
            return _recipients != null && _recipients.Length > 0 ? _recipients[0] : string.Empty;
        }
        #endregion
    }
}
