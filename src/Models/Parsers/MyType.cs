/*
 * Kinds of parsed regular-expression element: characters, escapes, character sets, anchors,
 * references by name or number, loops, quantifiers, alternation, concatenation, several group
 * kinds, comments and options. Values count up from Char at 0.
 */
using System;

namespace RegexStudio.Models.Parsers
{
    public enum MyType
    {
        Char = 0,
        CharEscape,
        CustomSet,
        NegtiveSet,
        FixedSet,
        NamedSet,
        Range,
        SubstractSet,
        PosixProperty,
        Anchor,
        String,
        RefByName,
        RefByNumber,
        Loop,
        Quantifier,
        Nothing,
        Empty,
        Alternate,
        Concatenate,
        Capture,
        Group,
        Require,
        Prevent,
        Greedy,
        TestRefByName,
        TestRefByNumber,
        TestGroup,
        Blank,
        Comment,
        Options,
    }
}
