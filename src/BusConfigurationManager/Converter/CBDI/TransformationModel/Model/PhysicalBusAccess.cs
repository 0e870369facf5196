using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.Common.BusData.Model.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model
{
    /// <summary>
    /// Class representing a physical bus access ("physicalBus").
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal class PhysicalBusAccess : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PhysicalBusAccess"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="id">The unique id</param>
        internal PhysicalBusAccess(ITransformationObject parent, string id) : base(parent, id)
        {
            // The Id comes from the caller, not from a referenced object.
            // WasUpdatedFromMappingFile starts false.
            this.Clusters = new List<Cluster>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the clusters that belongs to the <see cref="PhysicalBusAccess"/>.
        /// </summary>
        internal List<Cluster> Clusters { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this access point was already updated from the mapping file or not.
        /// </summary>
        internal bool WasUpdatedFromMappingFile { get; set; }

        #endregion
    }
}
