/*
 * Error codes for regular-expression parsing, covering bad escapes, hex digits and control
 * characters, malformed or undefined references and group names, unbalanced parentheses, bad
 * ranges, quantifiers and set subtraction, and unterminated brackets and comments. Members are in
 * alphabetical order and count up from 0, so inserting one shifts every later value.
 */
namespace RegexStudio.Models.Parsers
{
    public enum ParseError
    {
        AlternationCantCapture = 0,
        AlternationCantHaveComment,
        BadClassInCharRange,
        CapnumNotZero,
        CaptureGroupOutOfRange,
        IllegalCondition,
        IllegalEndEscape,
        IllegalRange,
        IncompleteSlashP,
        InternalError,
        InvalidGroupName,
        MalformedNameRef,
        MalformedReference,
        MalformedSlashP,
        MissingControl,
        NestedQuantify,
        NotEnoughParens,
        QuantifyAfterNothing,
        ReversedCharRange,
        SubtractionMustBeLast,
        TooFewHex,
        TooManyAlternates,
        TooManyParens,
        UndefinedBackref,
        UndefinedNameRef,
        UndefinedReference,
        UnrecognizedControl,
        UnrecognizedEscape,
        UnrecognizedGrouping,
        UnterminatedBracket,
        UnterminatedComment
    }
}
