/*
 * Builds a tree node that has no source object: its ID is passed in directly and it records a bus
 * type. The physical bus accesses and frame gateways placed under it are collected in lists that
 * start empty.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    internal class Hardware : ConfigurableObject
    {
        internal Hardware(ITransformationObject parent, BusType busType, string id) : base(parent, id)
        {
            this.BusType = busType;
            this.PhysicalBusAccesses = new List<PhysicalBusAccess>();
            this.FrameGateways = new List<FrameGateway>();
        }

        internal List<PhysicalBusAccess> PhysicalBusAccesses { get; }
        internal List<FrameGateway> FrameGateways { get; }
        internal BusType BusType { get; }
    }
}
