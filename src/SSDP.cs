/*
 * Finds a device on the local network through SSDP. It sends one M-SEARCH to the standard
 * multicast group and port. It then reads replies one at a time until one contains a marker
 * string, and returns that reply's LOCATION header. Every reply is logged, whether or not it
 * matches. Null is returned when no matching reply arrives before a receive times out, or when
 * sending or receiving fails.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace AgrDrv
{
    public class SSDP : ALogger
    {
        private const string SsdpMulticastAddress = "239.255.255.250";
        private const int SsdpPort = 1900;
        /// <summary>
        /// The request asks every kind of device (ssdp:all) to answer within up to 3 seconds (MX);
        /// the empty line at the end closes the header block.
        /// </summary>
        private const string SsdpSearchMessage =
            "M-SEARCH * HTTP/1.1\r\n" +
            "HOST: 239.255.255.250:1900\r\n" +
            "MAN: \"ssdp:discover\"\r\n" +
            "MX: 3\r\n" +
            "ST: ssdp:all\r\n\r\n";

        public string DiscoverDevices()
        {
            using (var udpClient = new UdpClient())
            {
                // The timeout, in milliseconds, applies to each Receive call and not to the whole
                // search, so every non-matching reply starts a new 59-second wait.
                udpClient.Client.ReceiveTimeout = 59000;

                byte[] searchBytes = Encoding.UTF8.GetBytes(SsdpSearchMessage);
                var multicastEndpoint = new IPEndPoint(IPAddress.Parse(SsdpMulticastAddress), SsdpPort);

                try
                {
                    Log("Sending SSDP M-SEARCH request...");
                    udpClient.Send(searchBytes, searchBytes.Length, multicastEndpoint);

                    // Receive responses
                    var remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                    while (true)
                    {
                        try
                        {
                            byte[] responseBytes = udpClient.Receive(ref remoteEndPoint);
                            string response = Encoding.UTF8.GetString(responseBytes);

                            // Parse and display the response
                            Log("SSDP response\n" + response);

                            if (response.Contains("ikassa-smartx"))
                            {
                                // The header name is matched case-insensitively and cut off by its
                                // length, whatever its case. The trailing CR left by splitting on
                                // LF is removed by Trim. If a matching reply has no LOCATION line,
                                // null is returned at once.
                                return response.Split('\n')
                .FirstOrDefault(line => line.StartsWith("LOCATION:", StringComparison.OrdinalIgnoreCase))
                ?.Substring("LOCATION:".Length).Trim();
                            }
                        }
                        catch (SocketException)
                        {
                            Log("SSDP discovery complete (timeout reached).");
                            break; // Timeout, end loop
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log("Error during SSDP discovery: " + ex.Message);
                }
            }
            return null;
        }
    }
}
