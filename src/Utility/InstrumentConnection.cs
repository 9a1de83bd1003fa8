using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Utility
{
    /// <summary>
    /// Sends the instrument's button presses to the simulator's agent.
    /// </summary>
    public static class InstrumentConnection
    {
        public static IPAddress localAgentIP = IPAddress.Loopback;
        public static int port = InstrumentSettings.interfacePortNumber;
        public static IPEndPoint startIPEndpoint;

        /// <summary>
        /// Sends the button's name as one datagram of ASCII text.
        /// </summary>
        public static void buttonPressEvent(string buttonName)
        {
            byte[] datagram = Encoding.ASCII.GetBytes(buttonName);
            using (UdpClient client = new UdpClient())
            {
                client.Send(datagram, datagram.Length, startIPEndpoint);
            }
        }
    }
}
