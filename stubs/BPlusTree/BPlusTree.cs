// Stand-in for CSharpTest.Net.BPlusTree, which no registry serves: a B+tree whose nodes live in
// the node storage the caller hands it (INodeStorage), with only the members NORROTO.API calls.
using System;
using System.Collections.Generic;
using System.IO;
using CSharpTest.Net.Serialization;

namespace CSharpTest.Net.Collections
{
    public interface IStorageHandle : IEquatable<IStorageHandle>
    {
    }

    /// <summary>Keeps the tree's nodes; it also writes and reads the handles that nodes refer to.</summary>
    public interface INodeStorage : ISerializer<IStorageHandle>, IDisposable
    {
        IStorageHandle OpenRoot(out bool isNew);
        bool TryGetNode<TNode>(IStorageHandle handle, out TNode node, ISerializer<TNode> serializer);
        IStorageHandle Create();
        void Destroy(IStorageHandle handle);
        void Update<TNode>(IStorageHandle handle, ISerializer<TNode> serializer, TNode node);
        void Reset();
    }

    public enum CachePolicy
    {
        Recent,
    }

    /// <summary>
    /// Nothing in this tree is synchronized, unlike the library's tree, which locks so that several
    /// threads can read and write at once.
    /// </summary>
    public class BPlusTree<TKey, TValue>
    {
        public class Options
        {
            public Options(ISerializer<TKey> keySerializer, ISerializer<TValue> valueSerializer)
            {
                KeySerializer = keySerializer;
                ValueSerializer = valueSerializer;
            }

            public ISerializer<TKey> KeySerializer { get; private set; }
            public ISerializer<TValue> ValueSerializer { get; private set; }
            /// <summary>Most entries a node holds before it splits.</summary>
            public int BTreeOrder { get; set; }
            public INodeStorage StorageSystem { get; set; }
            /// <summary>
            /// This tree never reads the policy: every lookup reads its nodes from the storage
            /// again, whereas the library keeps recently used nodes in memory under
            /// CachePolicy.Recent.
            /// </summary>
            public CachePolicy CachePolicy { get; set; }
        }

        /// <summary>A leaf holds keys and values; an inner node holds the first key of each child and the child handles.</summary>
        class Node
        {
            public bool IsLeaf;
            public List<TKey> Keys = new List<TKey>();
            public List<TValue> Values = new List<TValue>();
            public List<IStorageHandle> Children = new List<IStorageHandle>();
        }

        class NodeSerializer : ISerializer<Node>
        {
            readonly Options options;
            public NodeSerializer(Options options) { this.options = options; }

            public void WriteTo(Node node, Stream stream)
            {
                stream.WriteByte(node.IsLeaf ? (byte)1 : (byte)0);
                PrimitiveSerializer.UInt64.WriteTo((ulong)node.Keys.Count, stream);
                for (int i = 0; i < node.Keys.Count; i++)
                {
                    options.KeySerializer.WriteTo(node.Keys[i], stream);
                    if (node.IsLeaf)
                        options.ValueSerializer.WriteTo(node.Values[i], stream);
                    else
                        options.StorageSystem.WriteTo(node.Children[i], stream);
                }
            }

            public Node ReadFrom(Stream stream)
            {
                var node = new Node { IsLeaf = stream.ReadByte() == 1 };
                ulong count = PrimitiveSerializer.UInt64.ReadFrom(stream);
                for (ulong i = 0; i < count; i++)
                {
                    node.Keys.Add(options.KeySerializer.ReadFrom(stream));
                    if (node.IsLeaf)
                        node.Values.Add(options.ValueSerializer.ReadFrom(stream));
                    else
                        node.Children.Add(options.StorageSystem.ReadFrom(stream));
                }
                return node;
            }
        }

        readonly Options options;
        readonly INodeStorage storage;
        readonly NodeSerializer serializer;
        readonly IStorageHandle root;
        readonly IComparer<TKey> comparer = Comparer<TKey>.Default;

        public BPlusTree(Options options)
        {
            this.options = options;
            storage = options.StorageSystem;
            serializer = new NodeSerializer(options);
            bool isNew;
            root = storage.OpenRoot(out isNew);
            if (isNew)
                storage.Update(root, serializer, new Node { IsLeaf = true });
        }

        Node Read(IStorageHandle handle)
        {
            Node node;
            if (!storage.TryGetNode(handle, out node, serializer))
                throw new InvalidDataException("The node of the tree is missing in its storage.");
            return node;
        }

        /// <summary>Position of the child whose range holds the key.</summary>
        int ChildIndex(Node node, TKey key)
        {
            int i = node.Keys.Count - 1;
            while (i > 0 && comparer.Compare(key, node.Keys[i]) < 0)
                i--;
            return i;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            Node node = Read(root);
            while (!node.IsLeaf)
            {
                if (node.Children.Count == 0)
                    break;
                node = Read(node.Children[ChildIndex(node, key)]);
            }
            int i = node.IsLeaf ? node.Keys.BinarySearch(key, comparer) : -1;
            if (i < 0)
            {
                value = default(TValue);
                return false;
            }
            value = node.Values[i];
            return true;
        }

        public TValue this[TKey key]
        {
            set
            {
                Node rootNode = Read(root);
                Node split = Insert(rootNode, root, key, value);
                if (split == null)
                    return;
                // The root keeps its handle: its left half moves to a new node and the root
                // becomes an inner node over the two halves.
                IStorageHandle left = storage.Create();
                storage.Update(left, serializer, rootNode);
                IStorageHandle right = storage.Create();
                storage.Update(right, serializer, split);
                var newRoot = new Node { IsLeaf = false };
                newRoot.Keys.Add(rootNode.Keys[0]);
                newRoot.Children.Add(left);
                newRoot.Keys.Add(split.Keys[0]);
                newRoot.Children.Add(right);
                storage.Update(root, serializer, newRoot);
            }
        }

        /// <summary>
        /// Puts the key into the subtree and writes the changed nodes. When the node overflows it
        /// keeps its lower half and the upper half is returned (not yet written) for the parent.
        /// </summary>
        Node Insert(Node node, IStorageHandle handle, TKey key, TValue value)
        {
            if (node.IsLeaf)
            {
                int i = node.Keys.BinarySearch(key, comparer);
                if (i >= 0)
                {
                    node.Values[i] = value;
                    storage.Update(handle, serializer, node);
                    return null;
                }
                node.Keys.Insert(~i, key);
                node.Values.Insert(~i, value);
            }
            else
            {
                int c = ChildIndex(node, key);
                if (comparer.Compare(key, node.Keys[c]) < 0)
                    node.Keys[c] = key;
                Node child = Read(node.Children[c]);
                Node split = Insert(child, node.Children[c], key, value);
                if (split != null)
                {
                    IStorageHandle h = storage.Create();
                    storage.Update(h, serializer, split);
                    node.Keys.Insert(c + 1, split.Keys[0]);
                    node.Children.Insert(c + 1, h);
                }
            }

            Node upper = null;
            if (node.Keys.Count > Math.Max(options.BTreeOrder, 4))
            {
                int half = node.Keys.Count / 2;
                upper = new Node { IsLeaf = node.IsLeaf };
                upper.Keys.AddRange(node.Keys.GetRange(half, node.Keys.Count - half));
                node.Keys.RemoveRange(half, node.Keys.Count - half);
                if (node.IsLeaf)
                {
                    upper.Values.AddRange(node.Values.GetRange(half, node.Values.Count - half));
                    node.Values.RemoveRange(half, node.Values.Count - half);
                }
                else
                {
                    upper.Children.AddRange(node.Children.GetRange(half, node.Children.Count - half));
                    node.Children.RemoveRange(half, node.Children.Count - half);
                }
            }
            if (handle != root || upper == null)
                storage.Update(handle, serializer, node);
            return upper;
        }

        /// <summary>Every value of the tree, in key order.</summary>
        public IEnumerable<TValue> Values
        {
            get
            {
                var result = new List<TValue>();
                CollectValues(Read(root), result);
                return result;
            }
        }

        void CollectValues(Node node, List<TValue> result)
        {
            if (node.IsLeaf)
                result.AddRange(node.Values);
            else
                foreach (var child in node.Children)
                    CollectValues(Read(child), result);
        }

        /// <summary>The entries whose keys lie from start to end, both included, in key order.</summary>
        public IEnumerable<KeyValuePair<TKey, TValue>> EnumerateRange(TKey start, TKey end)
        {
            var result = new List<KeyValuePair<TKey, TValue>>();
            Collect(Read(root), start, end, result);
            return result;
        }

        void Collect(Node node, TKey start, TKey end, List<KeyValuePair<TKey, TValue>> result)
        {
            for (int i = 0; i < node.Keys.Count; i++)
            {
                if (node.IsLeaf)
                {
                    if (comparer.Compare(node.Keys[i], start) >= 0 && comparer.Compare(node.Keys[i], end) <= 0)
                        result.Add(new KeyValuePair<TKey, TValue>(node.Keys[i], node.Values[i]));
                    continue;
                }
                // a child holds keys from its first key up to the next child's first key
                if (comparer.Compare(node.Keys[i], end) > 0)
                    break;
                if (i + 1 < node.Keys.Count && comparer.Compare(node.Keys[i + 1], start) < 0)
                    continue;
                Collect(Read(node.Children[i]), start, end, result);
            }
        }
    }
}
