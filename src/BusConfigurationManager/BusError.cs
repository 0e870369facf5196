/*
 * Holds the fields of one error record behind the IBnError interface, with every property
 * implemented explicitly, so the members are reachable only through an IBnError reference and not
 * through a BusError variable. Each getter returns its backing field and each setter stores the
 * value given, with no checks.
 */
using System;
using torneTec.BusNavigator.Internal;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    public class BusError : IBnError
    {
        /// <summary>
        /// Starts at -1, so a fresh instance reports -1 until a caller sets a code.
        /// </summary>
        int m_MessageCode = -1;
        /// <summary>
        /// A new instance defaults to Error severity and an OK dialog until these are set.
        /// </summary>
        Severity m_Severity = Severity.Error;
        DialogFormat m_DialogFormat = DialogFormat.OK;
        /// <summary>
        /// Stays null until assigned, and the getter hands back the same array reference, so a
        /// caller's changes to the elements show through.
        /// </summary>
        string[] m_MessageParameter;
        /// <summary>
        /// Empty rather than null by default, so reading the module name before setting it gives an
        /// empty string.
        /// </summary>
        string m_ModuleName = String.Empty;
        /// <summary>
        /// Lets one error point at another IBnError, so errors can be linked into a chain.
        /// </summary>
        IBnError m_Parent;
        /// <summary>
        /// Both module numbers default to 0 until set.
        /// </summary>
        int m_MainModuleNumber;
        int m_SubModuleNumber;

        #region IBnError Members
        int IBnError.MessageCode
        {
            get
            {
                return m_MessageCode;
            }
            set
            {
                m_MessageCode = value;
            }
        }

        Severity IBnError.Severity
        {
            get
            {
                return m_Severity;
            }
            set
            {
                if (m_Severity != value)
                {
                    m_Severity = value;
                }
            }
        }

        DialogFormat IBnError.DialogInfo
        {
            get
            {
                return m_DialogFormat;
            }
            set
            {
                if (m_DialogFormat != value)
                {
                    m_DialogFormat = value;
                }
            }
        }

        string[] IBnError.MessageParameter
        {
            get
            {
                return m_MessageParameter;
            }
            set
            {
                m_MessageParameter = value;
            }
        }

        IBnError IBnError.Parent
        {
            get
            {
                return m_Parent;
            }
            set
            {
                m_Parent = value;
            }
        }

        string IBnError.ModulName
        {
            get
            {
                return m_ModuleName;
            }
            set
            {
                m_ModuleName = value;
            }
        }

        int IBnError.MainModulNumber
        {
            get
            {
                return m_MainModuleNumber;
            }
            set
            {
                m_MainModuleNumber = value;
            }
        }

        int IBnError.SubModulNumber
        {
            get
            {
                return m_SubModuleNumber;
            }
            set
            {
                m_SubModuleNumber = value;
            }
        }
        #endregion
    }
}
