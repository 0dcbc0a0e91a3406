// The host's entry point: reads commands, one a line, from the file given as argument or else
// from standard input, and runs each; it stops at the end or when the game quits.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        Host host = new Host(Console.Out);
        string line;
        while (!host.Stopped && (line = input.ReadLine()) != null)
        {
            string trimmed = line.Trim();
            if (trimmed.Length > 0 && !trimmed.StartsWith("#", StringComparison.Ordinal))
            {
                Console.Out.WriteLine("> " + trimmed);
            }
            host.Execute(line);
        }
        Console.Out.Flush();
        return 0;
    }
}
