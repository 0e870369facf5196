namespace torneTec.BusNavigator.Data.Model.Base.Interfaces
{
    /// <summary>
    /// An object of the Bus Navigator's object model: it knows its parent in the tree.
    /// </summary>
    public interface IBnObject
    {
        object Parent { get; set; }
    }

    /// <summary>
    /// An object of the tree with a name.
    /// </summary>
    public interface IBnNamedObject : IBnObject
    {
        string Name { get; set; }
    }

    /// <summary>
    /// An object that the user objects refer to by a unique identifier.
    /// </summary>
    public interface IBnUniqueIdentifier
    {
        string UniqueObjectIdentifier { get; set; }
    }

    /// <summary>
    /// A collection of the tree: it is the parent of its items.
    /// </summary>
    public interface IBnCollection<T> : IBnObject, IEnumerable<T>
    {
        int Count { get; }

        T this[int index] { get; }

        void Add(T item);

        bool Remove(T item);
    }

    /// <summary>
    /// Hardware whose signals are loaded on demand.
    /// </summary>
    public interface IDelayLoadable
    {
        bool Loaded { get; }

        void Load();

        void Unload();
    }
}
