// The phone on this machine: runs the Android head, prints its screen and reads one command a line (see Phone.Handset).
using System;
using Phone;

static class Program
{
    static void Main()
    {
        using (var phone = new Handset())
        {
            Console.Write(phone.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0)
                    continue;
                Console.WriteLine("> " + line.Trim());
                Console.Write(phone.Send(line));
            }
        }
    }
}
