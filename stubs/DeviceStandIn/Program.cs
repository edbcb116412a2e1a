// Stand-in for the dongle and the fingerprint device, run as a process:
//   mono DeviceStandIn.exe [--link /dev/ttyUSBn] [--button] [name[=AA:BB:CC:DD] ...]
// then, one per line on stdin: finger match|wrong|none, button, battery <mV>, firmware <version>, state, quit.
using System;
using System.Collections.Generic;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace DeviceStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string link = null;
            bool button = false;
            List<string> devices = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--link" && i + 1 < args.Length) link = args[++i];
                else if (args[i] == "--button") button = true;
                else devices.Add(args[i]);
            }
            StandIn s = new StandIn(link, devices.ToArray()) { ButtonRequired = button };
            Console.WriteLine("{0} -> {1}", s.LinkName, s.PtsName);
            new Thread(() =>
            {
                UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGINT) });
                s.Dispose();
                Environment.Exit(0);
            }) { IsBackground = true }.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] w = line.Trim().Split(' ');
                switch (w[0])
                {
                    case "finger":
                        Finger f;
                        if (w.Length > 1 && Enum.TryParse(w[1], true, out f)) s.NextFinger = f;
                        else Console.WriteLine("finger match|wrong|none");
                        break;
                    case "button":
                        s.PressButton();
                        break;
                    case "battery":
                        int mv;
                        if (w.Length > 1 && int.TryParse(w[1], out mv)) s.Device.BatteryMv = mv;
                        break;
                    case "firmware":
                        byte ver;
                        if (w.Length > 1 && byte.TryParse(w[1], out ver)) s.Device.Firmware[2] = s.Device.Firmware[3] = ver;
                        break;
                    case "state":
                        Console.Write(s.Dump());
                        break;
                    case "quit":
                        s.Dispose();
                        return 0;
                    case "":
                        break;
                    default:
                        Console.WriteLine("commands: finger match|wrong|none, button, battery <mV>, firmware <version>, state, quit");
                        break;
                }
            }
            Thread.Sleep(Timeout.Infinite); // stdin closed: keep serving until a signal
            return 0;
        }
    }
}
