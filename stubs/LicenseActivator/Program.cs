// Stand-in for X-Formation's License Activator: prints what the launcher handed it.
using System;

namespace SelroVik.LicenseActivator
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("XF_CWD: {0}", Environment.GetEnvironmentVariable("XF_CWD"));
            foreach (string arg in args)
            {
                Console.WriteLine("arg: {0}", arg);
            }
        }
    }
}
