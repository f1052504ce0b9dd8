// The start: `dotnet run --project example [Main|Battle] [channel]`, then one command a line on
// stdin (see README).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "Main";
        ChannelType channel = args.Length > 1 ? (ChannelType)Enum.Parse(typeof(ChannelType), args[1]) : ChannelType.General;
        Console.WriteLine("== " + scene + " scene, channel " + channel);
        Host.Load(scene, channel);
        Host.Run("show");
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
        Console.WriteLine(Host.quit ? "== the game exited" : "== end of input");
        return 0;
    }
}
