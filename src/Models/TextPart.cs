/*
 * Describes a span of some text by its start and length, with Next as the exclusive end. Equality
 * and hashing use both values, so two parts covering the same span compare equal even as separate
 * instances.
 */
namespace RegexStudio.Models
{
    /// <summary>
    /// 表示一段文本，只包含邻接信息，不包括实际内容
    /// </summary>
    public sealed class TextPart : System.IEquatable<TextPart>
    {
        public TextPart(int start, int length)
        {
            Start = start;
            Length = length;
        }

        /// <summary>
        /// 文本的起始位置
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// 文本长度
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// 文本的终止位置，也是下一段文本的起始位置
        /// </summary>
        public int Next
        {
            get { return Start + Length; }
        }

        public override string ToString()
        {
            return $"{Start}+{Length}";
        }

        /// <summary>
        /// 确定本段文本是否包含指定的字符位置
        /// </summary>
        public bool Contains(int position)
        {
            // The span is half-open, but a zero-length span still contains its own start. Start 3,
            // Length 2 contains 3 and 4 but not 5, while Start 5, Length 0 contains 5.
            return Start == position || (position > Start && position - Start < Length);
        }

        /// <summary>
        /// 从目标文本字符串中取出当前段落的文本
        /// </summary>
        public string Realize(string target)
        {
            // Substring throws when the span runs past the end of the target.
            return target.Substring(Start, Length);
        }

        public bool Equals(TextPart other)
        {
            return other != null && Start == other.Start && Length == other.Length;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TextPart);
        }

        public override int GetHashCode()
        {
            // XOR makes swapped pairs such as (1,2) and (2,1) hash alike, which is allowed.
            // Because Start and Length are settable, changing them while the part is a key in a
            // hash collection breaks lookup.
            return Start.GetHashCode() ^ Length.GetHashCode();
        }

        public static bool operator ==(TextPart a, TextPart b)
        {
            // object.Equals treats two nulls as equal and one null as unequal before calling
            // Equals(object).
            return object.Equals(a, b);
        }

        public static bool operator !=(TextPart a, TextPart b)
        {
            return !(a == b);
        }
    }
}
