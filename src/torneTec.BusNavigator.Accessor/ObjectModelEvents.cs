namespace torneTec.BusNavigator.Accessor
{
    /// <summary>
    /// Tells the views that a part of the object model's tree changed.
    /// </summary>
    public class ObjectModelEvents
    {
        public event EventHandler<ObjectModelEventHandlerArgs> ObjectStructureChanged;

        /// <summary>
        /// While set, no structure change is raised (for example while user objects are restored).
        /// </summary>
        public bool SuppressTreeEvents { get; set; }

        public void OnObjectStructureChanged(ObjectModelEventHandlerArgs args)
        {
            if (!SuppressTreeEvents)
            {
                ObjectStructureChanged?.Invoke(this, args);
            }
        }
    }

    /// <summary>
    /// The node whose subtree changed, and the object that was added or removed, if one.
    /// </summary>
    public class ObjectModelEventHandlerArgs(object node, object changedObject = null) : EventArgs
    {
        public object Node { get; } = node;

        public object ChangedObject { get; } = changedObject;
    }
}
