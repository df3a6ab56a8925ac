// Stand-in for an Android phone: the program's start. `dotnet run --project stubs/AndroidHost [-- DATA_FOLDER]`, then commands on standard input.
using System;

namespace AndroidHost
{
    static class Program
    {
        /// <summary>
        /// Starts the phone (API stand-in on a free loopback port unless EVVEDOR_API_URL is set; a fresh data
        /// folder unless one is named by the first argument or EVVEDOR_DATA_DIR), prints the first screen,
        /// then runs one command a line from standard input and prints the screen after each.
        /// </summary>
        static int Main(string[] args)
        {
            Phone phone;
            try
            {
                phone = Phone.Start(args.Length > 0 ? args[0] : null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("The phone did not start: " + e);
                return 1;
            }
            using (phone)
            {
                Console.WriteLine("API " + phone.ApiUrl + ", data folder " + phone.DataDirectory);
                Console.WriteLine("Commands: screen, tap ID [N], longtap ID [N], type ID TEXT, enter ID, check ID, select ID N, menu ID|home, back,");
                Console.WriteLine("          dialog positive|negative|neutral|N|YYYY-MM-DD, swipe ID N left|right, drag ID FROM TO, scan BARCODE, pick FILE, start ACTIVITY|URI,");
                Console.WriteLine("          alarm (the alarms set go off), timer (the running timers elapse), network wifi|mobile|off, storage MB|disk, wait, quit");
                Console.Write(phone.Screen());
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    if (line == "quit" || line == "exit") break;
                    Console.WriteLine("> " + line);
                    Console.Write(phone.Do(line));
                }
            }
            return 0;
        }
    }
}
