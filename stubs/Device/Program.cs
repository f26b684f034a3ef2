// Starts the app on the console device: one command a line on standard input, the screen after each.
using System;
using System.IO;

namespace Device
{
    static class Program
    {
        static void Main(string[] args)
        {
            var dataDir = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), ".device-data");
            using var phone = new Phone(dataDir);
            Console.Write(phone.Screen);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Console.Write(phone.Run(line));
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine("? " + e.Message);
                }
                if (line.Trim() == "quit") return;
            }
        }
    }
}
