/*
 * Extends ITransformationObject with a settable Configured flag, a list of XML Feature objects and
 * a MarkParentsAsConfigured method that takes a bool.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;

internal interface IConfigurableObject : ITransformationObject
{
    bool Configured { get; set; }

    List<Feature> Features { get; }

    void MarkParentsAsConfigured(bool configured);
}
