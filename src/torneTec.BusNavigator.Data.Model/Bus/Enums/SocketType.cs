namespace torneTec.BusNavigator.Data.Model.Bus.Enums
{
    /// <summary>
    /// A socket's transport protocol, or for the sockets right under a channel, its direction.
    /// </summary>
    public enum SocketType
    {
        Udp,
        Tcp,
        Tx,
        Rx,
    }
}
