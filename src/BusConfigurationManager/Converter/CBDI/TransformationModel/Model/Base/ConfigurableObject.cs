using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base
{
    /// <summary>
    /// This class represents a configurable object.
    /// </summary>
    /// <seealso cref="TransformationObject" />
    /// <seealso cref="IConfigurableObject" />
    internal class ConfigurableObject : TransformationObject, IConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurableObject"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="id">The unique id.</param>
        internal ConfigurableObject(ITransformationObject parent, string id) : base(parent, id)
        {           
            // A new object starts unconfigured and without features. The flag changes through the
            // setter or through a child's MarkParentsAsConfigured.
            this.Configured = false;
            this.Features = new List<Feature>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the instance was configured or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [was configured]; otherwise, <c>false</c>.
        /// </value>
        public bool Configured { get; set; }

        /// <summary>
        /// Gets the features that belong to this instance.
        /// </summary>
        /// <value>
        /// The features.
        /// </value>
        public List<Feature> Features { get; }

        #endregion
        #region Methods

        /// <summary>
        /// Marks all parent elements as configured =  <paramref name="configured"/>.
        /// Triggered by one of the children is changed.
        /// </summary>
        /// <param name="configured">if set to <c>true</c> [configured].</param>
        public void MarkParentsAsConfigured(bool configured)
        {
            // Walks upward only while each parent is a configurable object. The walk stops at the
            // first parent that is not, even if objects above it are. This object's own flag is
            // left unchanged.
            if (this.Parent is IConfigurableObject parent)
            {
                parent.Configured = configured;
                parent.MarkParentsAsConfigured(configured);
            }
        }

        #endregion
    }
}
