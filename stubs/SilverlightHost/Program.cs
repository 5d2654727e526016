// The host example, standing in for the Silverlight plug-in in a browser page: it starts PAJ.SL.App
// and prints the current page, then takes typed lines, `click NAME-OR-CONTENT` and `wait SECONDS`,
// printing the page after each. At the end of its input the application exits.
using System;
using System.Globalization;
using PAJ.SL;
using Silverlight;

Console.OutputEncoding = System.Text.Encoding.UTF8;
Plugin.Start(() => new App());
Console.Write(Plugin.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] command = line.Trim().Split(' ', 2);
    if (command[0] == "click" && command.Length == 2)
    {
        if (!Plugin.Click(command[1])) Console.WriteLine("no visible, enabled button " + command[1]);
    }
    else if (command[0] == "wait" && command.Length == 2 && double.TryParse(command[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
        Plugin.Wait(seconds);
    else
    {
        Console.WriteLine("commands: click NAME-OR-CONTENT, wait SECONDS");
        continue;
    }
    Console.WriteLine("> " + line);
    Console.Write(Plugin.Screen());
}
Plugin.Exit();
