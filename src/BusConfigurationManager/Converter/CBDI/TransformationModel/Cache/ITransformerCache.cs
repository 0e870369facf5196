using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Cache;

/// <summary>
/// The TransformerCache prevents creation of expensive objects
/// (e.g. each PDU cannot store his own reference to the Cluster)
/// </summary>            
internal interface ITransformerCache
{
    /// <summary>
    /// Each property is one keyed store for one kind of element.
    /// </summary>
    ITransformerCachedElement Cluster { get; }
    ITransformerCachedElement CommunicationControllers { get; }
    ITransformerCachedElement PduTriggerings { get; }
    ITransformerCachedElement ServiceInstanceReference { get; }
    ITransformerCachedElement EventGroupInstanceReference { get; }
    ITransformerCachedElement EventInstanceReference { get; }
    ITransformerCachedElement MethodInstanceReference { get; }
    ITransformerCachedElement VariableDataPrototypeInstanceReference { get; }
    ITransformerCachedElement ApplicationDataTypeReference { get; }
    ITransformerCachedElement ArgumentDataPrototypeInstanceReference { get; }
    ITransformerCachedElement SignalToIPduMappings { get; }
    ITransformerCachedElement GlobalTimeDomains { get; }
    ITransformerCachedElement FrameGateways { get; }
    ITransformerCachedElement FrameGatewayFilters { get; }
    ITransformerCachedElement TimeMasters { get; }
    ITransformerCachedElement TimeSlaves { get; }
}

/// <summary>
/// A key maps to a list rather than one object, so several objects under the same key are kept
/// together.
/// </summary>
internal interface ITransformerCachedElement
{
    /// <summary>
    /// Adds or updates a <see cref="configurableObject"/> as entry to the List in the dictionary when the key is already entered
    /// </summary>
    /// <param name="configurableObject">Object that is to be added to or updated in the dictionary</param>
    void AddOrUpdateConfigurableObjectToCache(IConfigurableObject configurableObject);

    /// <summary>
    /// Tries to get a list that is associated with a key from the dictionary
    /// </summary>
    /// <param name="key">key that is associated with the Dictionary</param>
    /// <param name="value">List that is associated with the key</param>
    bool TryGetValue(string key, out List<IConfigurableObject> value);
}
