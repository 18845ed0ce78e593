using System;

namespace RegexStudio.Models.Parsers
{
    /// <summary>
    /// The error that stopped the parsing of a pattern, kept as MyTree.Exception.
    /// </summary>
    public class ParseException : Exception
    {
    }
}
