// The start: the Unity player's part. It registers the game's scenes and content, loads the
// splash screen full screen, runs frames in real time and reads commands from standard input,
// one a line, until the input ends.
using System;
using System.Collections.Concurrent;
using System.Threading;

public static class Program
{
    public static void Main()
    {
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Player player = new Player(Console.Out, true);
        player.Start();
        while (!lines.IsCompleted)
        {
            string line;
            if (lines.TryTake(out line)) player.Execute(line);
            else player.Frame();
        }
    }
}
