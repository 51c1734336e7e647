// Stand-in for Unity.Collections: NativeArray<T> and NativeList<T> (with its ParallelWriter and Sort) over managed
// storage, Allocator, and the [ReadOnly] / [NativeDisableParallelForRestriction] job-safety attributes (markers
// only). The containers are structs holding a reference to shared storage, so a copy inside a job struct reads and
// writes the same elements as the caller's copy, as native memory does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Collections
{
    public enum Allocator
    {
        TempJob
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NativeDisableParallelForRestrictionAttribute : Attribute
    {
    }

    public struct NativeArray<T> : IDisposable, IEnumerable<T> where T : struct
    {
        private sealed class Storage
        {
            public T[] Items;
        }

        private Storage _storage;

        public NativeArray(int length, Allocator allocator)
        {
            if (length < 0) throw new ArgumentOutOfRangeException(nameof(length), "Length must be >= 0");
            _storage = new Storage { Items = new T[length] };
        }

        /// <summary>A new array holding a copy of the managed array's elements.</summary>
        public NativeArray(T[] array, Allocator allocator)
        {
            if (array == null) throw new ArgumentNullException(nameof(array));
            _storage = new Storage { Items = (T[])array.Clone() };
        }

        public bool IsCreated => _storage != null && _storage.Items != null;

        public int Length => Items.Length;

        public T this[int index]
        {
            get => Items[index];
            set => Items[index] = value;
        }

        private T[] Items
        {
            get
            {
                if (!IsCreated) throw new ObjectDisposedException("NativeArray", "The NativeArray has been deallocated");
                return _storage.Items;
            }
        }

        public void Dispose()
        {
            if (!IsCreated) throw new ObjectDisposedException("NativeArray", "The NativeArray has already been deallocated");
            _storage.Items = null;
            _storage = null;
        }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public struct NativeList<T> : IDisposable, IEnumerable<T> where T : struct
    {
        private sealed class Storage
        {
            public List<T> Items;
            public int Capacity;
        }

        private Storage _storage;

        public NativeList(int initialCapacity, Allocator allocator)
        {
            _storage = new Storage { Items = new List<T>(initialCapacity), Capacity = initialCapacity };
        }

        public bool IsCreated => _storage != null && _storage.Items != null;

        public int Length => Items.Count;

        public T this[int index] => Items[index];

        private List<T> Items
        {
            get
            {
                if (!IsCreated) throw new ObjectDisposedException("NativeList", "The NativeList has been deallocated");
                return _storage.Items;
            }
        }

        /// <summary>A new NativeArray holding a copy of the list's elements.</summary>
        public NativeArray<T> ToArray(Allocator allocator) => new NativeArray<T>(Items.ToArray(), allocator);

        /// <summary>Sorts the elements in ascending order (NativeSortExtension.Sort in the package).</summary>
        public void Sort() => Items.Sort();

        /// <summary>A writer that parallel job indices may add through, within the list's capacity.</summary>
        public ParallelWriter AsParallelWriter() => new ParallelWriter { _list = this };

        public struct ParallelWriter
        {
            internal NativeList<T> _list;

            /// <summary>Appends without growing; past the capacity given at construction it throws.</summary>
            public void AddNoResize(T value)
            {
                if (_list.Length >= _list._storage.Capacity)
                    throw new InvalidOperationException("AddNoResize assumes that list capacity is sufficient");
                _list.Items.Add(value);
            }
        }

        public void Dispose()
        {
            if (!IsCreated) throw new ObjectDisposedException("NativeList", "The NativeList has already been deallocated");
            _storage.Items = null;
            _storage = null;
        }

        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
