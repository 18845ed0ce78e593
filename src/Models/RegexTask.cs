/*
 * Settable data for one regex task: mode, pattern, options, replacement and source text. Both
 * repositories save and load it.
 */
using System.Text.RegularExpressions;


namespace RegexStudio.Models
{
    public class RegexTask
    {
        public TaskType Type { get; set; }

        public string Pattern { get; set; }

        public RegexOptions Options { get; set; }

        public string Replacement { get; set; }

        public string Source { get; set; }
    }
}
