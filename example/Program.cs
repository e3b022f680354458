// Console start: does the Unity player's part, reading one command a line from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Commands.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Commands.Execute(line);
            }
            catch (Exception e)
            {
                Player.Print("! " + e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
