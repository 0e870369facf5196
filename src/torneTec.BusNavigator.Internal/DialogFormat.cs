namespace torneTec.BusNavigator.Internal
{
    /// <summary>
    /// Buttons of the dialog that shows a message.
    /// </summary>
    public enum DialogFormat
    {
        OK,
    }
}
