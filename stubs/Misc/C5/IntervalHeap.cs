// Stands for the C5 collections library's IntervalHeap<T>: a priority queue that the path finder
// uses as its open list (Add, DeleteMin, Count). Here a binary min-heap ordered by the items'
// IComparable<T> (or a given comparer).
using System.Collections.Generic;

namespace C5
{
    public class IntervalHeap<T>
    {
        private readonly List<T> items = new List<T>();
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
            int i = items.Count - 1;
            while (i > 0)
            {
                int parent = (i - 1) / 2;
                if (comparer.Compare(items[i], items[parent]) >= 0)
                    break;
                Swap(i, parent);
                i = parent;
            }
            return true;
        }

        public T FindMin()
        {
            // An empty heap throws InvalidOperationException in this stub, where C5 throws its own
            // NoSuchItemException.
            if (items.Count == 0)
                throw new System.InvalidOperationException("Heap is empty");
            return items[0];
        }

        public T DeleteMin()
        {
            T min = FindMin();
            int last = items.Count - 1;
            items[0] = items[last];
            items.RemoveAt(last);
            int i = 0;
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
            return min;
        }

        private void Swap(int a, int b)
        {
            T t = items[a];
            items[a] = items[b];
            items[b] = t;
        }
    }
}
