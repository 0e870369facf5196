/*
 * Caches configurable objects by their Id and keeps every object added under an id instead of
 * replacing earlier ones.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache
{
    internal class TransformerCachedElement : ITransformerCachedElement
    {
        private readonly ConcurrentDictionary<string, List<IConfigurableObject>> configurableObjects = new ConcurrentDictionary<string, List<IConfigurableObject>>();

        public void AddOrUpdateConfigurableObjectToCache(IConfigurableObject configurableObject)
        {
            // GetOrAdd returns the list already stored for the id, or a new empty one, and the
            // object is then appended. Adding two objects with id "A" leaves a list of two under
            // "A". A null Id makes the dictionary throw.
            this.configurableObjects.GetOrAdd(configurableObject.Id, (_ => new List<IConfigurableObject>())).Add(configurableObject);
        }

        public bool TryGetValue(string key, out List<IConfigurableObject> value)
        {
            // Returns false, with value null, when nothing was ever added under key.
            return this.configurableObjects.TryGetValue(key, out value);
        }
    }
}
