// Stand-in for the CSharpTest.Net library, written for this project: BPlusTree, an ordered
// dictionary stored in a file. The stand-in keeps the entries in memory in key order; a change is
// appended to a transaction log beside the file ("<file>.tlog") at once, and Commit writes the whole
// file and empties the log, so uncommitted changes survive a crash by replaying the log at open.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CSharpTest.Net.Serialization;
using CSharpTest.Net.Synchronization;

namespace CSharpTest.Net.Collections
{
    public class BPlusTree<TKey, TValue> : IConcurrentDictionary<TKey, TValue>
    {
        /// <summary>The options of a tree: its serializers, key order and file.</summary>
        public class OptionsV2
        {
            public OptionsV2(ISerializer<TKey> keySerializer, ISerializer<TValue> valueSerializer)
                : this(keySerializer, valueSerializer, Comparer<TKey>.Default)
            {
            }

            public OptionsV2(ISerializer<TKey> keySerializer, ISerializer<TValue> valueSerializer, IComparer<TKey> comparer)
            {
                KeySerializer = keySerializer;
                ValueSerializer = valueSerializer;
                KeyComparer = comparer ?? Comparer<TKey>.Default;
                CreateFile = CreatePolicy.Never;
                ExistingLogAction = ExistingLogAction.Default;
                TransactionLogLimit = long.MaxValue;
            }

            public ISerializer<TKey> KeySerializer { get; private set; }
            public ISerializer<TValue> ValueSerializer { get; private set; }
            public IComparer<TKey> KeyComparer { get; private set; }

            /// <summary>The tree's file; null keeps it in memory only.</summary>
            public string FileName { get; set; }
            public CreatePolicy CreateFile { get; set; }
            public ExistingLogAction ExistingLogAction { get; set; }
            /// <summary>When the log grows past this many bytes the tree commits.</summary>
            public long TransactionLogLimit { get; set; }
            /// <summary>
            /// This stub stores the lock but never reads it. Every call here takes the tree's own
            /// monitor, whereas the library takes this lock strategy around each call.
            /// </summary>
            public ILockStrategy CallLevelLock { get; set; }

            // Tuning of the library's storage, kept for the callers that set them.
            public int BTreeOrder { get; set; }
            /// <summary>
            /// None of these tuning values is read by this stub, which keeps no nodes, blocks or
            /// cache. In the library they set node sizes, file block size and cache behaviour.
            /// </summary>
            public int CacheKeepAliveTimeout { get; set; }
            public int CacheKeepAliveMinimumHistory { get; set; }
            public int CacheKeepAliveMaximumHistory { get; set; }
            public CachePolicy CachePolicy { get; set; }
            public int FileBlockSize { get; set; }
            public StoragePerformance StoragePerformance { get; set; }
            public int MaximumChildNodes { get; set; }
            public int MinimumChildNodes { get; set; }
            public int MaximumValueNodes { get; set; }
            public int MinimumValueNodes { get; set; }
        }

        private const byte OpSet = 1, OpRemove = 2, OpClear = 3;

        private readonly object _sync = new object();
        private readonly OptionsV2 _options;
        private readonly SortedDictionary<TKey, TValue> _data;
        private FileStream _log;
        private bool _disposed;

        public BPlusTree(OptionsV2 options)
        {
            _options = options;
            _data = new SortedDictionary<TKey, TValue>(options.KeyComparer);
            if (options.FileName != null)
                Open();
        }

        private string LogName { get { return _options.FileName + ".tlog"; } }

        private void Open()
        {
            string file = _options.FileName;
            bool exists = File.Exists(file);
            if (_options.CreateFile == CreatePolicy.Never && !exists)
                throw new FileNotFoundException("The file was not found.", file);

            if (_options.CreateFile == CreatePolicy.Always || !exists)
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(file));
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                WriteFile();
            }
            else
                ReadFile();

            bool replayed = false;
            if (File.Exists(LogName))
            {
                ExistingLogAction action = _options.ExistingLogAction;
                if (_options.CreateFile == CreatePolicy.Always || action == ExistingLogAction.Truncate)
                    File.Delete(LogName);
                else if (action != ExistingLogAction.Ignore)
                {
                    ReplayLog();
                    replayed = true;
                }
            }
            _log = new FileStream(LogName, FileMode.Append, FileAccess.Write, FileShare.Read);
            if (replayed && _options.ExistingLogAction != ExistingLogAction.Replay)
                Commit();
        }

        private void ReadFile()
        {
            using (FileStream fs = new FileStream(_options.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (fs.Length == 0)
                    return;
                BinaryReader reader = new BinaryReader(fs);
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    TKey key = _options.KeySerializer.ReadFrom(fs);
                    _data[key] = _options.ValueSerializer.ReadFrom(fs);
                }
            }
        }

        private void WriteFile()
        {
            string temp = _options.FileName + ".new";
            using (FileStream fs = new FileStream(temp, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // The file holds an entry count, then each key and value written by the
                // serializers in key order. This is not the library's block-based node storage, so
                // the files are not interchangeable.
                new BinaryWriter(fs).Write(_data.Count);
                foreach (KeyValuePair<TKey, TValue> item in _data)
                {
                    _options.KeySerializer.WriteTo(item.Key, fs);
                    _options.ValueSerializer.WriteTo(item.Value, fs);
                }
                fs.Flush(true);
            }
            if (File.Exists(_options.FileName))
                File.Delete(_options.FileName);
            File.Move(temp, _options.FileName);
        }

        private void ReplayLog()
        {
            using (FileStream fs = new FileStream(LogName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                try
                {
                    int op;
                    while ((op = fs.ReadByte()) >= 0)
                    {
                        if (op == OpClear)
                            _data.Clear();
                        else
                        {
                            TKey key = _options.KeySerializer.ReadFrom(fs);
                            if (op == OpSet)
                                _data[key] = _options.ValueSerializer.ReadFrom(fs);
                            else
                                _data.Remove(key);
                        }
                    }
                }
                catch (EndOfStreamException)
                {
                    // a record cut short by a crash: the changes before it are kept
                }
            }
        }

        private void Log(byte op, TKey key, TValue value)
        {
            if (_log == null)
                return;
            _log.WriteByte(op);
            if (op != OpClear)
            {
                _options.KeySerializer.WriteTo(key, _log);
                if (op == OpSet)
                    _options.ValueSerializer.WriteTo(value, _log);
            }
            _log.Flush();
            if (_log.Length > _options.TransactionLogLimit)
                CommitLocked();
        }

        private void CheckOpen()
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>Writes every entry to the file and empties the log.</summary>
        public void Commit()
        {
            lock (_sync)
                CommitLocked();
        }

        private void CommitLocked()
        {
            CheckOpen();
            if (_options.FileName == null)
                return;
            WriteFile();
            _log.SetLength(0);
            _log.Flush();
        }

        /// <summary>The entries whose key is at or after <paramref name="start"/>, in key order (a snapshot).</summary>
        public IEnumerable<KeyValuePair<TKey, TValue>> EnumerateFrom(TKey start)
        {
            List<KeyValuePair<TKey, TValue>> list = new List<KeyValuePair<TKey, TValue>>();
            lock (_sync)
            {
                CheckOpen();
                foreach (KeyValuePair<TKey, TValue> item in _data)
                    if (_options.KeyComparer.Compare(item.Key, start) >= 0)
                        list.Add(item);
            }
            return list;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_sync)
            {
                CheckOpen();
                return _data.TryGetValue(key, out value);
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                if (!TryGetValue(key, out value))
                    throw new KeyNotFoundException();
                return value;
            }
            set
            {
                lock (_sync)
                {
                    CheckOpen();
                    _data[key] = value;
                    Log(OpSet, key, value);
                }
            }
        }

        public TValue GetOrAdd(TKey key, Func<TKey, TValue> fnCreate)
        {
            lock (_sync)
            {
                CheckOpen();
                TValue value;
                if (!_data.TryGetValue(key, out value))
                {
                    value = fnCreate(key);
                    _data.Add(key, value);
                    Log(OpSet, key, value);
                }
                return value;
            }
        }

        public TValue AddOrUpdate(TKey key, Func<TKey, TValue> fnCreate, KeyValueUpdate<TKey, TValue> fnUpdate)
        {
            lock (_sync)
            {
                CheckOpen();
                TValue value;
                value = _data.TryGetValue(key, out value) ? fnUpdate(key, value) : fnCreate(key);
                _data[key] = value;
                Log(OpSet, key, value);
                return value;
            }
        }

        public bool TryUpdate(TKey key, KeyValueUpdate<TKey, TValue> fnUpdate)
        {
            lock (_sync)
            {
                CheckOpen();
                TValue value;
                if (!_data.TryGetValue(key, out value))
                    return false;
                value = fnUpdate(key, value);
                _data[key] = value;
                Log(OpSet, key, value);
                return true;
            }
        }

        public bool TryRemove(TKey key, out TValue value)
        {
            lock (_sync)
            {
                CheckOpen();
                if (!_data.TryGetValue(key, out value))
                    return false;
                _data.Remove(key);
                Log(OpRemove, key, default(TValue));
                return true;
            }
        }

        public bool Remove(TKey key)
        {
            TValue value;
            return TryRemove(key, out value);
        }

        public void Add(TKey key, TValue value)
        {
            lock (_sync)
            {
                CheckOpen();
                _data.Add(key, value);
                Log(OpSet, key, value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            TValue value;
            return TryGetValue(key, out value);
        }

        public void Clear()
        {
            lock (_sync)
            {
                CheckOpen();
                _data.Clear();
                Log(OpClear, default(TKey), default(TValue));
            }
        }

        public int Count { get { lock (_sync) return _data.Count; } }
        public bool IsReadOnly { get { return false; } }

        public ICollection<TKey> Keys { get { lock (_sync) return new List<TKey>(_data.Keys); } }
        public ICollection<TValue> Values { get { lock (_sync) return new List<TValue>(_data.Values); } }

        void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item) { Add(item.Key, item.Value); }

        bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
        {
            TValue value;
            return TryGetValue(item.Key, out value) && EqualityComparer<TValue>.Default.Equals(value, item.Value);
        }

        void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            lock (_sync)
                ((ICollection<KeyValuePair<TKey, TValue>>)_data).CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item) { return Remove(item.Key); }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            lock (_sync)
                return new List<KeyValuePair<TKey, TValue>>(_data).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>Closes the file; changes not committed stay in the log for the next open.</summary>
        public void Dispose()
        {
            lock (_sync)
            {
                if (_disposed)
                    return;
                _disposed = true;
                if (_log != null)
                {
                    _log.Dispose();
                    _log = null;
                }
            }
        }
    }
}
