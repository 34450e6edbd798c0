using System;
using System.IO;
using System.Linq;
using FenmeZo.Presentation;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenmeZo.Tests
{
    /// <summary>
    /// Each test starts on an empty board with the program's desktop, and keeps what the board prints.
    /// </summary>
    public abstract class BoardTest
    {
        private readonly StringWriter _printed = new StringWriter();

        protected BoardTest()
        {
            Board.Reset();
            // Set before the Desktop is built, so its prints land in this test's buffer.
            Console.SetOut(_printed);
            new Desktop();
        }

        protected static void Run(params string[] commands)
        {
            // Return values are ignored, so "quit" does not stop later commands.
            foreach (string command in commands) Board.Command(command);
        }

        protected static string Screen()
        {
            return string.Join("\n", Board.Screen());
        }

        protected string[] Printed(string start)
        {
            lock (Console.Out) return _printed.ToString().Split('\n').Where(line => line.StartsWith(start)).ToArray();
        }
    }
}
