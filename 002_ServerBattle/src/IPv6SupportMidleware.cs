using System.Net;
using System.Net.Sockets;

/// <summary>
/// Picks the address family for a server: the host is resolved, and on an IPv6-only network
/// the IPv6 address it maps to is given back in place of the one configured.
/// </summary>
public static class IPv6SupportMidleware
{
    public static void getIPType(string serverIp, string serverPort, out string newServerIp, out AddressFamily ipType)
    {
        newServerIp = string.Empty;
        ipType = AddressFamily.InterNetwork;

        IPAddress[] addresses;
        try
        {
            addresses = Dns.GetHostAddresses(serverIp);
        }
        catch (SocketException)
        {
            return;
        }

        if (addresses.Length == 0)
            return;

        IPAddress address = addresses[0];
        if (address.AddressFamily == AddressFamily.InterNetworkV6)
        {
            ipType = AddressFamily.InterNetworkV6;
            newServerIp = address.ToString();
        }
    }
}
