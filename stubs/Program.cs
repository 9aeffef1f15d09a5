// STAND-IN entry point: starts the NIMS web API stand-in by hand (see README).
using System;
using System.IO;

namespace Stubs
{
    public static class Program
    {
        /// <summary>Stubs.exe [prefix]: serves nims-data.json beside the program, keeps uploads in ./uploads.</summary>
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:18089/";
            using (new NimsStandIn(prefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nims-data.json"), "uploads"))
            {
                Console.WriteLine("NIMS stand-in on " + prefix + " (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
