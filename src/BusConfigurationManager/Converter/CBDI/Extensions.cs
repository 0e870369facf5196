/*
 * Extension helpers for the CBDI converter. They search the package tree and data model for
 * configuration data, collect J1939 node details from an ECU, filter XML references by
 * destination, and map CBDI enums onto bus-model enums. GetSpecialDataGroupProperty first calls
 * GetRootPackage to climb to the top of the package tree, then searches that root's admin data.
 * The methods keep no state. For unknown enum values, some mappings fall back to a default or null
 * while others throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.BusManager.J1939;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;
using torneTec.BusNavigator.Data.Model.Base.Interfaces;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.BusNavigator.Data.Model.Bus.Interfaces.BusManager.J1939;
using torneTec.Common.BusData.Model.Interfaces;
using ISpecialDataGroup = torneTec.Common.BusData.Model.Interfaces.ISpecialDataGroup;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI;

internal static class Extensions
{
    internal static string GetSpecialDataGroupProperty(this IPackageableElement contextObject,
        string identifier)
    {
        // Flattens every element of every special data group in the root's admin data and returns
        // the Content of the element whose GID equals identifier. A missing link anywhere in the
        // null-conditional chain yields null, and so does no match. Two or more matching elements
        // make SingleOrDefault throw. The search starts at the parent package, so a context object
        // with no parent returns null.
        return contextObject?.ParentPackage?.GetRootPackage()?.AdminData?.SpecialDataGroups?
            .SelectMany(specialDataGroup => specialDataGroup.SpecialDataElements,
                (specialDataGroup, specialDataElement) => new { specialDataGroup, specialDataElement })
            .Where(a => a.specialDataElement.GID.Equals(identifier))
            .Select(a => a.specialDataElement.Content).SingleOrDefault();
    }

    internal static IPackage GetRootPackage(this IPackage element)
    {
        // Recurses through ParentPackage until a package has no parent. A package with no parent
        // is returned as is.
        if (element.ParentPackage is not null) return GetRootPackage(element.ParentPackage);
        return element;
    }

    internal static bool TryGetJ1939NodeInfo(this IECU ecu, out IBnCollection<IJ1939NodeInfo> j1939NodeInfos)
    {
        BnCollection<IJ1939NodeInfo> bnCollection = [];
        foreach (IECUConnector ecuConnector in ecu.EcuConnectors)
            foreach (IJ1939TpNode ecuJ1939TpNode in ecuConnector.J1939TpNodes)
            {
                // Only fields flagged as set are read; an unset address or name becomes null.
                int? address = ecuJ1939TpNode.TpAddress_isSet ? ecuJ1939TpNode.TpAddress : null;
                string name = ecuJ1939TpNode.ShortName_isSet ? ecuJ1939TpNode.ShortName : null;
                // A node is skipped only when both values are missing. A node with just a name, or
                // just an address, is still added with the other value null.
                if (address is null && name is null) continue;
                J1939NodeInfo j1939NodeInfo = new(name, address);
                bnCollection.Add(j1939NodeInfo);
            }

        // Callers get either a non-empty collection with true, or null with false when no
        // connector produced a usable node.
        if (bnCollection.Any())
        {
            j1939NodeInfos = bnCollection;
            return true;
        }

        j1939NodeInfos = null;
        return false;
    }

    internal static ICluster GetClusterByIdentifier(this IModel currentDataModel, string clusterIdentifier)
    {
        // Returns null when no cluster ID matches; several matching IDs make SingleOrDefault
        // throw.
        return currentDataModel.GetClusters().SingleOrDefault(cluster => cluster.ID.Equals(clusterIdentifier));
    }

    internal static IPackage GetFrameGatewayFilterPackageByIdentifier(this IModel currentDataModel,
        string controllerReference)
    {
        // Finds the package whose ID equals controllerReference and returns its first child
        // package. The result is null if there is no such package or it has no children; duplicate
        // IDs throw.
        return currentDataModel.GetPackages().SingleOrDefault(entity => entity.ID == controllerReference)
            ?.Packages.FirstOrDefault();
    }

    internal static BusType ToBusType(this EProtocol protocol)
    {
        switch (protocol)
        {
            case EProtocol.CAN:
                return BusType.CAN;
            case EProtocol.FLEXRAY:
                return BusType.FlexRay;
            case EProtocol.ETHERNET:
                return BusType.Ethernet;
            case EProtocol.LIN:
                return BusType.Lin;
            // Any protocol not listed above is mapped to CAN rather than rejected.
            default:
                return BusType.CAN;
        }
    }

    internal static ContainerIpduHeaderType? AsContainerIpduHeaderType(this EContainerIPDUHeaderType headerType)
    {
        // Unlisted header types map to null instead of throwing, unlike the byte-order and
        // secured-header mappings below.
        return headerType switch
        {
            EContainerIPDUHeaderType.ebContainerIPDUHeaderLong => ContainerIpduHeaderType.Long,
            EContainerIPDUHeaderType.ebContainerIPDUHeaderShort => ContainerIpduHeaderType.Short,
            EContainerIPDUHeaderType.ebContainerIPDUHeaderNone => ContainerIpduHeaderType.None,
            _ => null,
        };
    }

    internal static IEnumerable<Ref> GetReferencesByDestination(this ConfiguredInstance configuredInstance,
        string destination)
    {
        // Matches use ordinal string equality. The query is lazy, so References is filtered again
        // each time the result is enumerated.
        return configuredInstance.References.Where(reference => reference.DEST == destination);
    }

    internal static IEnumerable<Ref> GetReferencesByDestinations(this ConfiguredInstance configuredInstance,
        string destination, string destination2)
    {
        return configuredInstance.References.Where(reference =>
            reference.DEST == destination || reference.DEST == destination2);
    }

    internal static IEnumerable<Ref> GetReferencesByDestinations(this ConfiguredInstance configuredInstance,
        string destination, string destination2, string destination3)
    {
        return configuredInstance.References.Where(reference =>
            reference.DEST == destination || reference.DEST == destination2 || reference.DEST == destination3);
    }

    /// <summary>
    /// Retrieves the <see cref="ContainerIPduHeaderByteOrder"/> of an <see cref="EEndianness"/>.
    /// </summary>
    /// <param name="endianness">The <see cref="EEndianness"/> to map.</param>
    /// <returns><see cref="ContainerIPduHeaderByteOrder.OPAQUE"/>, <see cref="ContainerIPduHeaderByteOrder.INTEL"/>, or <see cref="ContainerIPduHeaderByteOrder.MOTOROLA"/>.</returns>
    internal static ContainerIPduHeaderByteOrder AsContainerIPduHeaderByteOrder(this EEndianness endianness)
    {
        // An unspecified endianness is treated like Opaque, and any other unlisted value throws.
        return endianness switch
        {
            EEndianness.Explicit => ContainerIPduHeaderByteOrder.INTEL,
            EEndianness.Implicit => ContainerIPduHeaderByteOrder.MOTOROLA,
            EEndianness.Opaque or EEndianness.ebEndiannessUnspecified => ContainerIPduHeaderByteOrder
                .OPAQUE,
            _ => throw new ArgumentOutOfRangeException(nameof(endianness), endianness, null),
        };
    }

    /// <summary>
    /// Retrieves the <see cref="SecuredPduHeader"/> of an <see cref="ESecuredPduHeader"/>.
    /// </summary>
    /// <param name="securedPduHeader">The <see cref="ESecuredPduHeader"/> to map.</param>
    /// <returns><see cref="SecuredPduHeader.SHORT"/>, <see cref="SecuredPduHeader.LONG"/>, <see cref="SecuredPduHeader.PREVIOUS"/>, or <see cref="SecuredPduHeader.OFF"/>.</returns>
    internal static SecuredPduHeader AsSecuredPduHeader(this ESecuredPduHeader securedPduHeader)
    {
        // Only these four values are accepted; anything else throws ArgumentOutOfRangeException
        // naming the parameter.
        return securedPduHeader switch
        {
            ESecuredPduHeader.ebSE_SHORT => SecuredPduHeader.SHORT,
            ESecuredPduHeader.ebSE_LONG => SecuredPduHeader.LONG,
            ESecuredPduHeader.ebSE_PREVIOUS => SecuredPduHeader.PREVIOUS,
            ESecuredPduHeader.ebSE_OFF => SecuredPduHeader.OFF,
            _ => throw new ArgumentOutOfRangeException(nameof(securedPduHeader), securedPduHeader, null),
        };
    }
}
