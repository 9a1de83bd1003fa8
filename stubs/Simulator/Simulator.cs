// Stand-in for the simulator and its agent (host programs, not rebuilt here). It writes the lines
// "Field=value" read on standard input into the instrument's shared maps, through the program's own
// MemoryMap layouts, and, as the agent, prints each button name that arrives by UDP on the address
// and port of its arguments (by default the instrument's: loopback and InstrumentConnection.port).
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using MemoryMap;
using Utility;

static class Simulator
{
    static void Main(string[] args)
    {
        IPAddress address = args.Length > 0 ? IPAddress.Parse(args[0]) : InstrumentConnection.localAgentIP;
        UdpClient agent = new UdpClient(new IPEndPoint(address, args.Length > 1 ? int.Parse(args[1]) : InstrumentConnection.port));
        new Thread(() =>
        {
            while (true)
            {
                IPEndPoint sender = null;
                Console.WriteLine(Encoding.ASCII.GetString(agent.Receive(ref sender)));
            }
        }) { IsBackground = true }.Start();

        SharedMap[] maps = { EnviroData.map, AcfSystemsData.map, ButtonData.map };
        foreach (SharedMap map in maps)
        {
            map.openOrCreate();
            map.initialize();
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] pair = line.Split(new[] { '=' }, 2);
            SharedMap target = Array.Find(maps, map => pair.Length == 2 && map.layout.GetField(pair[0].Trim()) != null);
            if (target == null)
            {
                Console.WriteLine("not a field of the maps: " + line);
                continue;
            }
            FieldInfo field = target.layout.GetField(pair[0].Trim());
            object values = target.read();
            field.SetValue(values, Convert.ChangeType(pair[1].Trim(), field.FieldType, CultureInfo.InvariantCulture));
            target.write(values);
        }
    }
}
