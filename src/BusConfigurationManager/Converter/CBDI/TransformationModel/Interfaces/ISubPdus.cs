/*
 * Lets a type expose its nested Pdu objects as a List. The property has only a getter, but the
 * List itself is mutable, so callers can still add to it.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;

internal interface ISubPdus
{
    List<Pdu> SubPdus { get; }
}
