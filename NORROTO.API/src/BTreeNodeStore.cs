/*
 * Implements node storage for a CSharpTest.Net BPlusTree on top of index chunks that are addressed
 * by string ids and fetched through the Connection. Reads check the in-memory buffer first.
 * Otherwise they load the chunk from the server and decrypt it with Cryptography.Instance; the
 * root always sits at id "0". Writes only serialize into m_NodeBuffer. FillChunksToSave later
 * turns every buffered node into an IndexChunk stamped with a revision, and Commit then empties
 * the buffer and marks those handles as existing. The class also serializes handles as their id
 * string, and CreateOptions plugs an instance into tree options with string keys and string-array
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSharpTest.Net.Collections;
using CSharpTest.Net.Serialization;
using NORROTO.Extra;
using NORROTO.Kernel;
using NORROTO.Extra.Description;
using System.Security.Cryptography.X509Certificates;
using log4net;


namespace NORROTO.API
{
    class BTreeNodeStore : INodeStorage, ISerializer<IStorageHandle>, IDisposable
    {
        static private ILog log = LogManager.GetLogger(typeof(BTreeNodeStore));
        MethodTracer Tracer(string mname) 
        { 
            return new MethodTracer(log, mname);
        }

        /// <summary>
        /// Holds pending serialized nodes until Commit clears them. Handle equality and hashing use
        /// only Id, so a different Handle object with the same id still finds the buffered entry.
        /// </summary>
        private Dictionary<Handle, Byte[]> m_NodeBuffer = new Dictionary<Handle, Byte[]>();
        ITable table;
        IIndex index;
        Connection connection;
        IInitiator initiator;
        /// <summary>
        /// Holds the last id that Create handed out. It starts from index.id_NextChunk, or 0 when
        /// that is null, so with no stored value the first Create yields "1" and "0" stays free for
        /// the root.
        /// </summary>
        ulong nextId;

        public BTreeNodeStore(Connection connection,IInitiator initiator, ITable table, IIndex index, string basePath)
        {
            this.connection = connection;
            this.table = table;
            this.index = index;
            this.initiator = initiator;
            // id_NextChunk must parse as a ulong, otherwise ulong.Parse throws here.
            nextId = null==index.id_NextChunk? 0 : ulong.Parse(index.id_NextChunk);
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
        }

        #endregion

        #region INodeStorage Members

        /// <summary>
        /// The root is always chunk "0". isNew is copied onto the handle so that FillChunksToSave
        /// can flag the root chunk as new when the server has none.
        /// </summary>
        IStorageHandle INodeStorage.OpenRoot(out bool isNew)
        {
            using (Tracer("OpenRoot"))
            {
                string idRoot = "0";
                // When id_IndexContract is null or empty, no server call is made and the root
                // counts as new.
                IIndexChunk ic = string.IsNullOrEmpty(index.id_IndexContract)?null : connection.GetExtraIndexChunk(initiator, new IndexChunkIdentity(index.id_IndexContract, idRoot));
                Handle res = new Handle(idRoot);
                isNew = res.isNew = (null==ic);

                log.DebugFormat("   isNew={0}", isNew);

                return res;
            }
        }

        /// <summary>
        /// The counter is incremented before use, so nextId 5 yields handle "6". The new value is
        /// not written back to the index by this method.
        /// </summary>
        IStorageHandle INodeStorage.Create()
        {
            nextId += 1;

            return new Handle((nextId).ToString()) { isNew=true};

        }

        void INodeStorage.Destroy(IStorageHandle handle)
        {
            string id = ((Handle)handle).Id;
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Deserializes a node from raw bytes. The result is always true, and any serializer error
        /// propagates to the caller.
        /// </summary>
        private bool TryGetNode<TNode>(out TNode node, CSharpTest.Net.Serialization.ISerializer<TNode> serializer, byte[] RawData)
        {
            using (Tracer("TryGetNode from rawdata"))
            {
                using (MemoryStream m = new MemoryStream(RawData))
                {
                    node = serializer.ReadFrom(m);
                    return true;
                }
            }
        }

        /// <summary>
        /// Buffered bytes win over the server copy, so a node updated in this session reads back in
        /// its latest state before it is saved. A missing server chunk yields false and a default
        /// node.
        /// </summary>
        bool INodeStorage.TryGetNode<TNode>(IStorageHandle ahandle, out TNode node, CSharpTest.Net.Serialization.ISerializer<TNode> serializer)
        {
            using (Tracer("TryGetNode by handle"))
            {
                Handle handle = (Handle)ahandle;
                string idChunk = handle.Id;

                log.DebugFormat("  handle.id={0},handle.isNew={1}", handle.Id, handle.isNew);

                Byte[] arr;
                if (this.m_NodeBuffer.TryGetValue(handle, out arr))
                {
                    log.Debug("     return from buffer..");
                    return TryGetNode<TNode>(out node, serializer, arr);
                }

                IIndexChunk ic = connection.GetExtraIndexChunk(initiator, new IndexChunkIdentity(index.id_IndexContract, idChunk));
                if (null == ic)
                {
                    log.Debug("     return null..");
                    node = default(TNode);
                    return false;
                }

                using (Tracer("TryGetNode by handle from db"))
                {
                    // Server chunks are decrypted before deserializing, whereas buffered bytes are
                    // used as they are.
                    return TryGetNode<TNode>(out node, serializer, Cryptography.Instance.Decrypt(ic.RawData) );
                }
            }
        }

        /// <summary>
        /// Nothing reaches the server here. The serialized node replaces any earlier buffered bytes
        /// for the same id and waits for FillChunksToSave.
        /// </summary>
        void INodeStorage.Update<TNode>(IStorageHandle ahandle, CSharpTest.Net.Serialization.ISerializer<TNode> serializer, TNode node)
        {
            using (Tracer("Update"))
            {
                Handle handle = (Handle)ahandle;
                string idChunk = handle.Id;
                log.DebugFormat("  handle.id={0},handle.isNew={1}", handle.Id, handle.isNew);

                using (MemoryStream m = new MemoryStream())
                {
                    serializer.WriteTo(node, m);
                    this.m_NodeBuffer[handle] = m.ToArray();
                    return;
                }
            }
        }

        #endregion


        #region ISerializer<IStorageHandle> Members

        /// <summary>
        /// A handle read from a stream keeps isNew false, its field default.
        /// </summary>
        IStorageHandle ISerializer<IStorageHandle>.ReadFrom(Stream stream)
        {
            using (Tracer("ReadFrom (read handle from stream)"))
            {
                Handle res = new Handle(CSharpTest.Net.Serialization.PrimitiveSerializer.String.ReadFrom(stream));

                log.DebugFormat("  handle.id={0},handle.isNew={1}", res.Id, res.isNew);

                return res;
            }
        }

        /// <summary>
        /// Only the id is persisted; the isNew flag is not written.
        /// </summary>
        void ISerializer<IStorageHandle>.WriteTo(IStorageHandle value, Stream stream)
        {
            CSharpTest.Net.Serialization.PrimitiveSerializer.String.WriteTo(((Handle)value).Id, stream);
        }

        #endregion

        /// <summary>
        /// Identity is Id alone. Both Equals overloads cast the argument to Handle before
        /// comparing.
        /// </summary>
        private class Handle : IStorageHandle, IEquatable<IStorageHandle>
        {
            public bool isNew;

            public readonly string Id;
            public Handle(string id) { Id = id; }
            
            public bool Equals(IStorageHandle other) { return ((Handle)other).Id == Id; }

            public override bool Equals(object other) { return ((Handle)other).Id == Id; }
            
            public override int GetHashCode() { return Id.GetHashCode(); }
        }

        /// <summary>
        /// Keys use PrimitiveSerializer and string[] values use KeysSerializer. 0x0100 sets the
        /// tree order to 256, and node storage goes through the given storage.
        /// </summary>
        public static BPlusTree<string, string[]>.Options CreateOptions(INodeStorage storage)
        {
            BPlusTree<string, string[]>.Options treeOptions =
                new BPlusTree<string, string[]>.Options(
                    new PrimitiveSerializer(),
                    new KeysSerializer());
            treeOptions.BTreeOrder = 0x0100;
            treeOptions.StorageSystem = storage;
            treeOptions.CachePolicy = CachePolicy.Recent;
            return treeOptions;
        }

        /// <summary>
        /// Writes a UInt64 count followed by each string, and ReadFrom reads them back in the same
        /// order; for example {"a","b"} becomes 2, "a", "b".
        /// </summary>
        private class KeysSerializer: ISerializer<string[]>
        {

            #region ISerializer<string[]> Members

            public string[] ReadFrom(Stream stream)
            {
                ulong len = CSharpTest.Net.Serialization.PrimitiveSerializer.UInt64.ReadFrom(stream);
                string[] res = new string[len];
                for (ulong i = 0; i < len; i++)
                    res[i] = CSharpTest.Net.Serialization.PrimitiveSerializer.String.ReadFrom(stream);
                return res;
            }

            public void WriteTo(string[] value, Stream stream)
            {
                ulong len = (ulong)value.Length;
                CSharpTest.Net.Serialization.PrimitiveSerializer.UInt64.WriteTo(len, stream);
                for (ulong i = 0; i < len; i++)
                    CSharpTest.Net.Serialization.PrimitiveSerializer.String.WriteTo(value[i], stream);
            }

            #endregion
        }

        /// <summary>
        /// Reuses res.Chunks when it exists but clears it first, so repeated calls return only the
        /// current buffer. Every chunk gets the given Revision, the index contract id and the
        /// handle's isNew flag, with isDeleted always false. RawData is the buffered serializer
        /// output, copied as it is.
        /// </summary>
        internal void FillChunksToSave(long Revision, IndexChangeSet res)
        {
            if (null == res.Chunks)
            {
                res.Chunks = new IndexChunks();
            }
            else
            {
                res.Chunks.Clear();
            }

            foreach (KeyValuePair<Handle, byte[]> pair in m_NodeBuffer)
            {

                IndexChunk ic = new IndexChunk();

                ic.id_Chunk = pair.Key.Id;

                ic.id_IndexContract = index.id_IndexContract;
                ic.isNew = pair.Key.isNew;
                ic.isDeleted = false;
                ic.RawData = pair.Value;
                ic.Revision = Revision;


                res.Chunks.Add(ic);

            }
        }

        /// <summary>
        /// isNew is cleared on the handle objects themselves before the buffer is emptied. Any of
        /// those objects still in use will then report an existing chunk on later updates.
        /// </summary>
        internal void Commit()
        {
            foreach (Handle h in m_NodeBuffer.Keys)
                h.isNew = false;
            m_NodeBuffer.Clear();
        }
    }
}
