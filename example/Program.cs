using System;

/// <summary>
/// The start: plays the host's part (Unity's) for the game's scripts and reads typed commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.Write(Host.Begin());
        string line;
        while (!TJApp.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Host.Run(line));
        }
    }
}
