// Stand-in for the correspondence web service: its storage, one XML file per record in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace NORROTO.ServiceStandIn
{
    public class Storage
    {
        readonly string root;

        public Storage(string root)
        {
            this.root = root;
            Directory.CreateDirectory(root);
        }

        public string Folder(string kind)
        {
            var dir = Path.Combine(root, kind);
            Directory.CreateDirectory(dir);
            return dir;
        }

        static string FileName(string id)
        {
            foreach (var c in Path.GetInvalidFileNameChars())
                id = id.Replace(c, '_');
            return id + ".xml";
        }

        public void Save<T>(string kind, string id, T item)
        {
            using (var s = File.Create(Path.Combine(Folder(kind), FileName(id))))
                new XmlSerializer(typeof(T)).Serialize(s, item);
        }

        public T Load<T>(string kind, string id) where T : class
        {
            var path = Path.Combine(Folder(kind), FileName(id ?? ""));
            if (!File.Exists(path))
                return null;
            using (var s = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(s);
        }

        public List<T> All<T>(string kind)
        {
            var serializer = new XmlSerializer(typeof(T));
            var list = new List<T>();
            foreach (var path in Directory.GetFiles(Folder(kind), "*.xml").OrderBy(p => p))
                using (var s = File.OpenRead(path))
                    list.Add((T)serializer.Deserialize(s));
            return list;
        }

        public void Delete(string kind, string id)
        {
            File.Delete(Path.Combine(Folder(kind), FileName(id)));
        }
    }
}
