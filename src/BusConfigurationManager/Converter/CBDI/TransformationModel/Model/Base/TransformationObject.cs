using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Interfaces;
using System;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Base
{
    /// <summary>
    /// Concrete implementation of a Transformation Object.
    /// </summary>
    /// <seealso cref="ITransformationObject" />
    internal class TransformationObject : ITransformationObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TransformationObject"/> class.
        /// </summary>
        /// <param name="parent">The parent transformation object.</param>
        /// <param name="id">The unique id.</param>
        internal TransformationObject(ITransformationObject parent, string id)
        {
            // Parent may be null for a root object. TryGetParent treats null as the end of the
            // chain.
            this.Parent = parent;
            this.Id = id;
        }

        #endregion

        #region Properties        

        /// <summary>
        /// Gets the parent of this reference object.
        /// </summary>
        /// <value>
        /// The parent of this reference object.
        /// </value>
        public ITransformationObject Parent { get; }

        /// <summary>
        /// Gets the unique identifier of the transformation object.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Tries the get the parent of the specified type.
        /// </summary>
        /// <typeparam name="T">The desired type.</typeparam>
        /// <param name="context">The context.</param>
        /// <returns>
        /// true, if a parent of the specified type is found, otherwise false.
        /// </returns>
        public bool TryGetParent<T>(out T context)
        {
            // The search starts at the parent, never at this object, and returns the nearest
            // match. Example: in a chain A -> B -> C where only C is of type T, searching from A
            // skips B and returns C. With no match it climbs to the root, returns false and sets
            // context to default.
            if (this.Parent != null)
            {
                if (this.Parent is T context_)
                {
                    context = context_;
                    return true;
                }

                return this.Parent.TryGetParent(out context);
            }

            context = default;
            return false;
        }
        #endregion
    }
}
