using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using System.Collections.Generic;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet
{
    /// <summary>
    /// Class representing a base ethernet data type element.
    /// </summary>
    /// <seealso cref="ConfigurableObject" />
    internal abstract class EthernetDataTypeElementBase : ConfigurableObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetDataTypeElementBase"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="id">The Id of this object.</param>
        internal EthernetDataTypeElementBase(ITransformationObject parent, string id) 
                    : base(parent, id)
        {
            // Both collections start empty rather than null, so callers can add or iterate without
            // checks. A fresh element has no child elements.
            this.EthernetDataTypeElements = new List<EthernetDataTypeElementBase>();
            // Entries are strings because a dimension may be a literal value or a reference.
            // Unlike the child list, this one has a public setter and can be replaced after
            // construction.
            this.ArrayDimensions = new List<string>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the ethernet data type elements that build a complex type.
        /// </summary>
        internal List<EthernetDataTypeElementBase> EthernetDataTypeElements { get; }

        /// <summary>
        /// Gets or sets either signal instance or an application element are referred, this is the type of the reference.
        /// </summary>
        internal EthernetDataTypeCategory EthernetDataTypeCategory { get; set; }
        
        /// <summary>
        /// Gets or sets the array dimensions, could be a value or a reference.
        /// </summary>
        public IList<string> ArrayDimensions { get; set; }

        /// <summary>
        /// Gets or sets the array size semantic.
        /// </summary>
        public EthernetParameterSizeSemantic ArraySizeSemantic { get; set; }

        /// <summary>
        /// Gets or sets the type of the array element.
        /// The network transformation would create an own type element, because the type is an alias w/o direction information then, but this type is an reference to the type itself.
        /// </summary>
        public EthernetDataTypeCategory ArrayElementType { get; set; }

        /// <summary>
        /// Gets or sets the parameter (direction) type.
        /// </summary>
        public ParameterType ParameterDirectionType { get; set; }
        
        /// <summary>
        /// Gets the short name of this data type element.
        /// </summary>
        /// <value>
        /// The short name.
        /// </value>
        /// <remarks>
        /// Shortname is not stored here, because objects could be referenced from different objects.
        /// </remarks>
        internal abstract string ShortName { get; }

        #endregion
    }
}
