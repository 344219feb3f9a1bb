// The device stand-in's console: starts the app on an AndroidHost.Device, then reads commands from standard input,
// one a line, and prints what each step did and the screen after it. GALMEDOR_API_URL is left in the environment,
// where the app's core reads it.
using System;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main()
        {
            using var device = new Device();
            var echo = Console.IsInputRedirected;
            var errors = 0;
            Console.Write(device.Start());
            ReportErrors(device, ref errors);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Equals("quit", StringComparison.OrdinalIgnoreCase)) break;
                if (echo) Console.WriteLine("> " + line);
                Console.Write(device.Send(line));
                ReportErrors(device, ref errors);
            }
            return 0;
        }

        // The full stack of what the app threw goes to standard error (the screen shows one "error:" line).
        private static void ReportErrors(Device device, ref int seen)
        {
            for (; seen < device.Errors.Count; seen++) Console.Error.WriteLine(device.Errors[seen]);
        }
    }
}
