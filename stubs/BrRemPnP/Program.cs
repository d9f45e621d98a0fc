// Stand-in for BrRemPnP.exe, the driver suite's Plug and Play device remover (no such device subsystem here):
// prints the arguments it was started with and exits 0.
using System;

namespace BrRemPnP
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            Console.WriteLine("BrRemPnP.exe " + string.Join(" ", args));
            return 0;
        }
    }
}
