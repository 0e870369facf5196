/*
 * Models the services of an Ethernet network node as a tree: a service owns event groups and
 * methods, an event group owns events, and events and methods own parameters, which can own
 * further parameters. Every constructor creates its child collections itself and passes the new
 * object to each, so a tree is built top-down by adding children to those collections. The
 * collections are getter-only and are never replaced. Scalar settings such as the instance type,
 * event type and time-domain role are mutable. A parameter's descriptive data is fixed once it is
 * constructed.
 */
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.Common;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.Ethernet;

namespace torneTec.BusNavigator.BusConfigurationDocument.BusManager.Ethernet
{
    /// <summary>
    /// A SOME/IP service instance that a network node provides or consumes.
    /// </summary>
    public class BmEthernetService : BmNamedObject, IBmEthernetService
    {
        /// <summary>
        /// The parent comes before the name here, whereas the other classes in this file take the
        /// name first. Both orders end up as (parent, name) in BmNamedObject, so callers must match
        /// each constructor's own order.
        /// </summary>
        public BmEthernetService(object parent, string name)
            : base(parent, name)
        {
            // Both collections exist from construction on, so the collection properties are never
            // null on a new service.
            EthernetEventGroups = new BnCollection<IBmEthernetEventGroup>(this);
            EthernetMethods = new BnCollection<IBmEthernetMethod>(this);
        }

        /// <summary>
        /// This keeps its enum default until a caller sets it.
        /// </summary>
        public ServiceInstanceType ServiceInstanceType { get; set; }

        public IBnCollection<IBmEthernetEventGroup> EthernetEventGroups { get; }

        public IBnCollection<IBmEthernetMethod> EthernetMethods { get; }
    }

    public class BmEthernetEventGroup : BmNamedObject, IBmEthernetEventGroup
    {
        public BmEthernetEventGroup(string name, object parent)
            : base(parent, name)
        {
            EthernetEvents = new BnCollection<IBmEthernetEvent>(this);
        }

        public IBnCollection<IBmEthernetEvent> EthernetEvents { get; }
    }

    public class BmEthernetEvent : BmNamedObject, IBmEthernetEvent
    {
        public BmEthernetEvent(string name, object parent)
            : base(parent, name)
        {
            EthernetParameters = new BnCollection<IBmEthernetParameter>(this);
        }

        /// <summary>
        /// This is mutable, unlike a parameter's data category, which is fixed in its constructor.
        /// </summary>
        public EthernetSerializationType EventType { get; set; }

        public IBnCollection<IBmEthernetParameter> EthernetParameters { get; }
    }

    public class BmEthernetMethod : BmNamedObject, IBmEthernetMethod
    {
        public BmEthernetMethod(string name, object parent)
            : base(parent, name)
        {
            EthernetParameters = new BnCollection<IBmEthernetParameter>(this);
        }

        public IBnCollection<IBmEthernetParameter> EthernetParameters { get; }
    }

    /// <summary>
    /// The array properties of a parameter: its dimensions ("[4][2]"), their count, size semantic and element type.
    /// </summary>
    public record ArrayDataTypeProperties(string Dimensions, int DimensionCount, EthernetParameterSizeSemantic SizeSemantic, EthernetDataTypeCategory ElementType);

    /// <summary>
    /// A parameter of an event or method, or an element of a parameter of a record type.
    /// </summary>
    public class BmEthernetParameter : BmNamedObject, IBmEthernetParameter
    {
        /// <summary>
        /// Every descriptive value is stored in a get-only property, so a different type or array
        /// shape needs a new parameter object. Only the contents of Parameters change after
        /// construction.
        /// </summary>
        public BmEthernetParameter(string name, object parent, string bmIdentifier, ParameterType parameterType, EthernetDataTypeCategory dataTypeCategory,
            ArrayDataTypeProperties arrayDataTypeProperties, bool isSignalGroup)
            : base(parent, name)
        {
            BmIdentifier = bmIdentifier;
            ParameterType = parameterType;
            DataTypeCategory = dataTypeCategory;
            ArrayDataTypeProperties = arrayDataTypeProperties;
            IsSignalGroup = isSignalGroup;
            // This holds the child parameters, such as the elements of a record-type parameter.
            // The summary above describes that case, and the nesting can go to any depth.
            Parameters = new BnCollection<IBmEthernetParameter>(this);
        }

        public ParameterType ParameterType { get; }

        public EthernetDataTypeCategory DataTypeCategory { get; }

        public ArrayDataTypeProperties ArrayDataTypeProperties { get; }

        public bool IsSignalGroup { get; }

        public IBnCollection<IBmEthernetParameter> Parameters { get; }
    }

    /// <summary>
    /// The primary constructor hands (parent, name) on to the base. Role is set afterwards and
    /// stays at its default until then.
    /// </summary>
    public class BmEthernetGlobalTimeDomain(string name, object parent) : BmNamedObject(parent, name), IBmEthernetGlobalTimeDomain
    {
        public GlobalTimeDomainRole Role { get; set; }
    }
}
