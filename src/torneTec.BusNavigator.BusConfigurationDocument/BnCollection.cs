using System.Collections;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument
{
    /// <summary>
    /// A collection of the object model's tree; it is the parent of its items.
    /// </summary>
    public class BnCollection<T>(object parent) : IBnCollection<T>
    {
        private readonly List<T> items = [];

        public BnCollection()
            : this(null)
        {
        }

        public object Parent { get; set; } = parent;

        public int Count => items.Count;

        public T this[int index] => items[index];

        public void Add(T item)
        {
            items.Add(item);
        }

        public bool Remove(T item)
        {
            return items.Remove(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Lets LINQ run over a collection that hands out a plain enumerator.
    /// </summary>
    public class EnumeratorEnumerable<T>(IEnumerator enumerator) : IEnumerable<T>
    {
        public IEnumerator<T> GetEnumerator()
        {
            while (enumerator.MoveNext())
            {
                yield return (T)enumerator.Current;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
