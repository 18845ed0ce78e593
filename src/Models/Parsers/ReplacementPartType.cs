/*
 * Kinds of piece in a parsed replacement pattern, with String at 0.
 */
using System;

namespace RegexStudio.Models.Parsers
{
	public enum ReplacementPartType
	{
		String = 0,

		RefByName,
		RefByNumber,
		LeftPortion,
		RightPortion,
		LastGroup,
		WholeString,
	}
}
