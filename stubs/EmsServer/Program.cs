// Starts the stand-in for the EMS web service (not the real service) and runs until stopped.
// Usage: EmsServer <userName> <password> [baseAddress]
using System;
using System.Threading;

namespace EmsStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: EmsServer <userName> <password> [baseAddress, default http://127.0.0.1:8080/ems/]");
                return 2;
            }

            string baseAddress = args.Length > 2 ? args[2] : "http://127.0.0.1:8080/ems/";
            new EmsServer(baseAddress, args[0], args[1]).Start();
            Console.WriteLine("EMS stand-in listening on " + baseAddress);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
