namespace torneTec.BusNavigator.Business.Enums
{
    /// <summary>
    /// The user's answer to a dialog.
    /// </summary>
    public enum DialogResultCode
    {
        OK,
    }
}
