using torneTec.BusNavigator.Data.Model.Base.Interfaces;

namespace torneTec.BusNavigator.Data.Model.Extensions
{
    public static class BnObjectExtensions
    {
        /// <summary>
        /// The nearest ancestor of <paramref name="obj"/> that is a <typeparamref name="T"/>, or default.
        /// </summary>
        public static T GetParent<T>(this IBnObject obj)
        {
            for (object parent = obj?.Parent; parent != null; parent = (parent as IBnObject)?.Parent)
            {
                if (parent is T found)
                {
                    return found;
                }
            }

            return default;
        }
    }
}
