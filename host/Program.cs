// The start: plays the Unity player's part. Usage: Host <scene>, then one line a step on standard input (see Host.cs).
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "Loadding", Console.WriteLine);
        string line;
        while ((line = Console.ReadLine()) != null)
            Host.Handle(line);
    }
}
