// Stand-in for the phone: starts the app and reads one command a line from standard input
// (tap NAME, type NAME [TEXT], back), printing the current page after each. See shared/DESIGN.md.
using System;
using WindowsPhone;

Device.Start(() => new SmartSplitBill.App());
PrintScreen();

string line;
while (!Device.IsClosed && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    if (words[0] == "tap" && words.Length == 2)
        Device.Tap(words[1]);
    else if (words[0] == "type" && words.Length >= 2)
        Device.Type(words[1], words.Length == 3 ? words[2] : string.Empty);
    else if (words[0] == "back" && words.Length == 1)
        Device.Back();
    else
    {
        Console.WriteLine("UNKNOWN COMMAND: " + line + " (tap NAME, type NAME [TEXT], back)");
        continue;
    }
    PrintScreen();
}

Device.Close();
Console.WriteLine("APPLICATION CLOSED");

static void PrintScreen()
{
    if (!Device.IsClosed)
        Console.Write(Device.Screen());
}
