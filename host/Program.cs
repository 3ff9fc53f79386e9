using System;

/// <summary>
/// The start: plays Unity's part, reading one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var session = new Session();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            foreach (string changed in session.Run(line))
                Console.WriteLine(changed);
        }
    }
}
