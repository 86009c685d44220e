// Starts the stand-ins for the outside services on loopback: the CMN gateway's status service
// and the RmmPlus task service. Each line read from standard input (running, stopped, starting,
// down) sets the gateway's state; at the end of the input they go on serving until stopped.
using System;
using System.Threading;

namespace StandInServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: StandInServices.exe <gateway status port> <task service address>");
                Environment.Exit(2);
            }
            GatewayStatusStandIn gateway = new GatewayStatusStandIn(int.Parse(args[0]));
            TaskServiceStandIn.Host(args[1]);
            Console.WriteLine("Gateway status on 127.0.0.1:" + args[0] + ", task service at " + args[1]);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                gateway.State = line.Trim();
                Console.WriteLine("Gateway state: " + gateway.State);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
