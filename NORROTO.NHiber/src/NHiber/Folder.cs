/*
 * Carries folder (group) data in a serializable form and stores it as XML. PrepareFolderData
 * flattens a client or letter group into a FolderData whose Objects list the ids of its members.
 * CopyToGroup writes the scalar fields back into a group. FoldersData is a list of FolderData that
 * XmlSerializer reads from and writes to a file, with ChildFolders allowing nested folders.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.Linq;

namespace NORROTO.NHiber
{
    #region implementation
    [Serializable]
    public class FolderObject : IFolderObject
    {
        #region IFolderObject Members

        /// <summary>
        /// Pairs the entity's Guid key with its string id: id_Client for clients and id_Message for
        /// letters.
        /// </summary>
        public Guid ObjectId
        {
            get;
            set;
        }

        public string id_Object
        {
            get;
            set;
        }

        #endregion

    }

    [Serializable]
    public class FolderData : IFolderData
    {


        #region IFolderData Members

        public string GroupName
        {
            get;
            set;
        }

        public string Note
        {
            get;
            set;
        }

        public string id_Group
        {
            get;
            set;
        }

        public string id_System
        {
            get;
            set;
        }

        /// <summary>
        /// Set to "c" for client groups; letter groups supply their own value.
        /// </summary>
        public string TypeGroup
        {
            get;
            set;
        }

        public string FilterXml
        {
            get;
            set;
        }

        public FolderObject[] Objects
        {
            get;
            set;
        }

        public FoldersData ChildFolders
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Any group that is not a ClientGroup is cast to LetterGroup and throws on other kinds.
        /// Client folders get TypeGroup "c". ChildFolders are not filled in here.
        /// </summary>
        public static FolderData PrepareFolderData(IGroupBase group) //Extract data from the group object
        {
            return new FolderData()
            {
                GroupName = group.GroupName,
                Note = group.Note,
                id_Group = group.id_Group,
                id_System = group.id_System,
                FilterXml = group.FilterXml,
                TypeGroup = group is ClientGroup ? "c" : ((LetterGroup)group).TypeGroup,
                Objects = (group is ClientGroup) ? GetIdClients(((ClientGroup)group).Clients) : GetIdLetters(((LetterGroup)group).Letters)
            };
        }
            
        private static FolderObject[] GetIdClients(IList<IEconomicMember> clients) //Extract  data from the list of clients
        {
            int i = 0;

            // The array is sized from Count before the loop; each slot pairs EconomicMemberId with
            // id_Client.
            FolderObject[] rez = new FolderObject[clients.Count];
            FolderObject _folderObject;

            foreach (IEconomicMember s in clients)
            {
                _folderObject = new FolderObject();

                _folderObject.ObjectId = s.EconomicMemberId;
                _folderObject.id_Object = s.id_Client;

                rez[i] = _folderObject;
                i++;
            }

            return rez;
        }

        private static FolderObject[] GetIdLetters(IList<ILetter> letters) //Extract  data from the list of letters
        {
            int i = 0;

            FolderObject[] rez = new FolderObject[letters.Count];
            FolderObject _folderObject;

            foreach (ILetter s in letters)
            {
                _folderObject = new FolderObject();

                // Each letter must also be an ILetterProxy to supply LetterId, or the cast throws.
                _folderObject.ObjectId = ((ILetterProxy)s).LetterId;
                _folderObject.id_Object = s.id_Message;
                rez[i] = _folderObject;
                i++;
            }

            return rez;
        }

        /// <summary>
        /// Copies only the scalar fields, leaving TypeGroup, Objects and ChildFolders unapplied,
        /// and always marks the group local and assigns it to the given user.
        /// </summary>
        public static void CopyToGroup(IGroupBase group, FolderData folder, IUser user) 
        {
            group.GroupName = folder.GroupName;
            group.Note = folder.Note;
            group.id_Group = folder.id_Group;
            group.id_System = folder.id_System;
            group.FilterXml = folder.FilterXml;
            group.User = user;
            group.isLocalGroup = true;
        }
    }


    /// <summary>
    /// Folder Data
    /// </summary>
    [Serializable]
    public class FoldersData : List<FolderData>, IFoldersData, IEnumerable<IFolderData>
    {
        #region IFoldersData Members

        #region IEnumerable<IFolderData> Implementation
        /// <summary>
        /// OfType upcasts each FolderData and skips null entries, so this view can be shorter than
        /// Count.
        /// </summary>
        IEnumerator<IFolderData> IEnumerable<IFolderData>.GetEnumerator()
        {
            return this.OfType<IFolderData>().GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Explicit interface indexer that returns the same element as the list's own indexer.
        /// </summary>
        IFolderData IFoldersData.this[int index]
        {
            get
            {
                return this[index];
            }
        }

        #endregion

        /// <summary>
        /// Builds a new serializer on each call, for both reading and writing.
        /// </summary>
        private static XmlSerializer CreateSerializer()
        {
            return new XmlSerializer(typeof(FoldersData));
        }

        /// <summary>
        /// Create FoldersData from XML file
        /// </summary>
        /// <param name="xmlFileName">Path to XML file</param>
        /// <returns></returns>
        public static FoldersData ReadFromXmlFile(string xmlFileName)
        {
            // Throws if the file is missing or its XML does not match the FoldersData shape.
            using (TextReader reader = new StreamReader(xmlFileName))
            {
                XmlSerializer sr = CreateSerializer();
                return (FoldersData)sr.Deserialize(reader);
            }
        }

        /// <summary>
        /// Saving a list of groups in XML file
        /// </summary>
        /// <param name="xmlFileName">Path to XML file</param>
        public void WriteToXmlFile(string xmlFileName)
        {
            // StreamWriter opens the file for overwriting, so existing content is replaced rather
            // than appended.
            using (TextWriter writer = new StreamWriter(xmlFileName))
            {
                XmlSerializer sr = CreateSerializer();
                sr.Serialize(writer, this);
                writer.Flush();
            }
        }
    }


    #endregion
}
