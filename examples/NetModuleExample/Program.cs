/*
 * Builds a ping module for the single command-line address and passes it to the detection handler,
 * which prints its description and versions and then pings it. A wrong argument count prints usage
 * and returns 1.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Torrelio.Net.Module;

namespace NetModuleExample
{
    internal static class Program
    {
        private static async Task<int> Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: NetModuleExample <address>");
                return 1;
            }

            // A malformed address makes IPAddress.Parse throw a FormatException, which is not
            // caught here.
            var module = new PingModule(IPAddress.Parse(args[0]));
            // The sender is null because no discovery source raised this call.
            await OnModuleDetected(null, new ModuleDetectedEventArgs<IPingService>(module));
            return 0;
        }

        /// <summary>
        /// What a caller does with a module that discovery has found.
        /// </summary>
        private static async Task OnModuleDetected(object sender, ModuleDetectedEventArgs<IPingService> e)
        {
            IPingService module = e.DetectedModule;
            Console.WriteLine(module.Description);

            foreach (VersionInfo version in module.Versions)
            {
                Console.WriteLine("Version: " + version.Name + " " + version.Label);
            }

            // The result prints by its enum name, for example "Ping: Timeout", and the two-second
            // limit reaches the module as 2000 ms.
            Console.WriteLine("Ping: " + await module.Ping(TimeSpan.FromSeconds(2)));
        }
    }
}
