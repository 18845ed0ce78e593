/*
 * Holds a capture group's number, its name and a list of start positions filled by callers.
 */
using System.Collections.Generic;

namespace RegexStudio.Models.Parsers
{
    public class MyCapture
    {
        public int Number { get; set; }

        public string Name { get; set; }

        public List<int> Starts { get; } = new List<int>();
    }
}
