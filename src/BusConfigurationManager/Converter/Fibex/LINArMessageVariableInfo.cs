/*
 * Holds, for one LIN message, a set of variable references exposed through ILinMessageVariableInfo
 * and tied to a parent LINArMessage through the BnObject base. The class has no logic of its own:
 * callers fill the settable properties, and readers get back whatever was last assigned.
 */
using System;

using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationDocument.LIN;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.Fibex
{
    class LINArMessageVariableInfo : BnObject, ILinMessageVariableInfo
    {
        /// <summary>
        /// The owning message goes to the BnObject base. No property is set here, so each one stays
        /// null until a caller assigns it.
        /// </summary>
        public LINArMessageVariableInfo(LINArMessage parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Every property is a plain auto-property with no checks, so an assignment replaces the
        /// earlier value and null is accepted.
        /// </summary>
        public IVariable En
        {
            get;
            set;
        }

        public IVariable CRCSw
        {
            get;
            set;
        }

        public IVariable CRCAlg
        {
            get;
            set;
        }

        public IVariable CRCDyCnt
        {
            get;
            set;
        }

        public IVariable CRCDyAlg
        {
            get;
            set;
        }

        public IVariable Tout
        {
            get;
            set;
        }

        public IVariable MsgLen
        {
            get;
            set;
        }

        public IVariable MsgLenDynVal
        {
            get;
            set;
        }
        public IVariable MsgLenDynCd
        {
            get;
            set;
        }

        public IVariable Switch
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike its neighbours, this holds an IVariablePaths rather than a single IVariable.
        /// </summary>
        public IVariablePaths RawBytes
        {
            get;
            set;
        }

        public IVariable Time
        {
            get;
            set;
        }

        public IVariable DeltaTime
        {
            get;
            set;
        }

        public IVariable CRC
        {
            get;
            set;
        }

        public IVariable DLCSetpoint
        {
            get;
            set;
        }
    }
}
