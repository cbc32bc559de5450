// The device as a program: starts the app, prints its screen, then reads commands from standard input (one a line,
// so a file of commands can be piped in) and prints what each shows. `--data DIR` (or RENSAVIA_DATA) is the app's
// data folder, kept from one start to the next.
using System;

namespace Device
{
    static class Program
    {
        static int Main(string[] args)
        {
            string data = Environment.GetEnvironmentVariable("RENSAVIA_DATA");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
            }
            var device = new PhoneDevice(data);
            Console.Write(device.Start());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.Write(device.Send(line));
                if (line.Trim() == "quit")
                {
                    break;
                }
            }
            Console.Out.Flush();
            Environment.Exit(0);
            return 0;
        }
    }
}
