/*
 * Describes one module error as a fully settable record. Parent links to another error, so errors
 * can form a chain.
 */
namespace torneTec.BusNavigator.Internal
{
    /// <summary>
    /// An error of a Bus Navigator module.
    /// </summary>
    public interface IBnError
    {
        int MessageCode { get; set; }

        Severity Severity { get; set; }

        DialogFormat DialogInfo { get; set; }

        string[] MessageParameter { get; set; }

        IBnError Parent { get; set; }

        string ModulName { get; set; }

        int MainModulNumber { get; set; }

        int SubModulNumber { get; set; }
    }
}
