// The start: does the engine's part. Loads "ObbDownloader" as a device would, then runs typed commands from stdin.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Host.Start();
            SceneRegistry.RegisterAll();
            Application.LoadLevel("ObbDownloader");
            Host.Run(1);
            string line;
            while ((line = Console.ReadLine()) != null && Commands.Execute(line, Console.Out))
            {
            }
            Host.Quit();
        }
    }
}
