// Stands for the C5 collections library's IntervalHeap<T>: a priority queue that the path finder
// uses as its open list (Add, DeleteMin, Count, and Add with a handle and Replace through it to
// re-place an item whose priority changed). Here a binary min-heap ordered by the items'
// IComparable<T> (or a given comparer).
using System.Collections.Generic;

namespace C5
{
    public interface IPriorityQueueHandle<T>
    {
    }

    public class IntervalHeap<T>
    {
        private class Handle : IPriorityQueueHandle<T>
        {
            public int index = -1;
        }

        private readonly List<T> items = new List<T>();
        private readonly List<Handle> handles = new List<Handle>();
        private readonly IComparer<T> comparer;

        public IntervalHeap()
            : this(Comparer<T>.Default)
        {
        }

        public IntervalHeap(IComparer<T> comparer)
        {
            this.comparer = comparer;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool Add(T item)
        {
            items.Add(item);
            handles.Add(null);
            SiftUp(items.Count - 1);
            return true;
        }

        // As C5's: a null handle gets a new one; a handle still in a heap is refused.
        public bool Add(ref IPriorityQueueHandle<T> handle, T item)
        {
            Handle myHandle = (Handle)handle ?? new Handle();
            if (myHandle.index != -1)
                throw new System.InvalidOperationException("Handle not valid for reuse");
            items.Add(item);
            handles.Add(myHandle);
            myHandle.index = items.Count - 1;
            SiftUp(myHandle.index);
            handle = myHandle;
            return true;
        }

        // Puts item in the place of the handle's item and moves it to where its priority belongs.
        public T Replace(IPriorityQueueHandle<T> handle, T item)
        {
            Handle myHandle = (Handle)handle;
            if (myHandle == null || myHandle.index == -1)
                throw new System.InvalidOperationException("Invalid handle");
            int i = myHandle.index;
            T old = items[i];
            items[i] = item;
            SiftDown(SiftUp(i));
            return old;
        }

        public T FindMin()
        {
            if (items.Count == 0)
                throw new System.InvalidOperationException("Heap is empty");
            return items[0];
        }

        public T DeleteMin()
        {
            T min = FindMin();
            if (handles[0] != null)
                handles[0].index = -1;
            int last = items.Count - 1;
            items[0] = items[last];
            handles[0] = handles[last];
            items.RemoveAt(last);
            handles.RemoveAt(last);
            if (items.Count > 0)
            {
                if (handles[0] != null)
                    handles[0].index = 0;
                SiftDown(0);
            }
            return min;
        }

        private int SiftUp(int i)
        {
            while (i > 0)
            {
                int parent = (i - 1) / 2;
                if (comparer.Compare(items[i], items[parent]) >= 0)
                    break;
                Swap(i, parent);
                i = parent;
            }
            return i;
        }

        private void SiftDown(int i)
        {
            while (true)
            {
                int left = 2 * i + 1;
                if (left >= items.Count)
                    break;
                int smallest = left;
                if (left + 1 < items.Count && comparer.Compare(items[left + 1], items[left]) < 0)
                    smallest = left + 1;
                if (comparer.Compare(items[smallest], items[i]) >= 0)
                    break;
                Swap(i, smallest);
                i = smallest;
            }
        }

        private void Swap(int a, int b)
        {
            T t = items[a];
            items[a] = items[b];
            items[b] = t;
            Handle h = handles[a];
            handles[a] = handles[b];
            handles[b] = h;
            if (handles[a] != null)
                handles[a].index = a;
            if (handles[b] != null)
                handles[b].index = b;
        }
    }
}
