/*
 * Example: writes and reads back an INI value, prints the machine code, and fetches a page.
 * Usage: mono Example.exe INI-FILE URL
 */
using System;
using JALNEREL.Lib;
using JALNEREL.Lib.Net;

namespace Example
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: mono Example.exe INI-FILE URL");
                return 1;
            }
            Tools.IniWriteValue("Example", "LastRun", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), args[0]);
            Console.WriteLine("INI LastRun: " + Tools.IniReadValue("Example", "LastRun", args[0]));
            Console.WriteLine("Machine code: " + Tools.GetHardCode());

            var client = new HttpClient();
            string html = client.DownloadHtml(args[1], null);
            Console.WriteLine("Status: " + (int)client.StatusCode + " " + client.StatusCode);
            Console.WriteLine("Encoding: " + client.ResponseEncoding.WebName);
            Console.WriteLine("Length: " + html.Length);
            return 0;
        }
    }
}
