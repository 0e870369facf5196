/*
 * Adapts the controller and communication-matrix collections to IEnumerable so foreach and LINQ
 * can run over them, and adds null-or-empty checks for generic sequences.
 */
using torneTec.BusNavigator.Data.Model.Bus.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex
{
    public static class Extensions
    {
        public static IEnumerable<IController> Enumerate(this IControllers objects)
        {
            return new BusConfigurationDocument.EnumeratorEnumerable<IController>(objects.GetEnumerator());
        }

        public static IEnumerable<ICommunicationMatrix> Enumerate(this ICommunicationMatrices objects)
        {
            return new BusConfigurationDocument.EnumeratorEnumerable<ICommunicationMatrix>(objects.GetEnumerator());
        }

        /// <summary>
        /// Reads Count directly, so nothing is enumerated; for a List&lt;T&gt; argument the
        /// compiler picks this overload over the IEnumerable one as the more specific type.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this System.Collections.Generic.ICollection<T> input)
        {
            return input is null || input.Count == 0;
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            // Any() stops after at most one element, so a lazy sequence is not evaluated further.
            return source is null || !source.Any();
        }

    }
}
