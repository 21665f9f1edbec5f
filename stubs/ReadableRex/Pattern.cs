// Stand-in for FlimFlan.ReadableRex: builds regular expression text by reading words, e.g.
// Pattern.With.AtBeginning.NonDigit.Repeat.Exactly(4).Digit.Repeat.Exactly(4) gives ^\D{4}\d{4}.
using System.Globalization;
using System.Text;

namespace FlimFlan.ReadableRex
{
    public class Pattern
    {
        private readonly StringBuilder _text = new StringBuilder();

        /// <summary>Starts an empty pattern.</summary>
        public static Pattern With
        {
            get { return new Pattern(); }
        }

        public Pattern AtBeginning
        {
            get { return Append("^"); }
        }

        public Pattern Digit
        {
            get { return Append(@"\d"); }
        }

        public Pattern NonDigit
        {
            get { return Append(@"\D"); }
        }

        /// <summary>Repeats what came just before.</summary>
        public Quantifier Repeat
        {
            get { return new Quantifier(this); }
        }

        internal Pattern Append(string text)
        {
            _text.Append(text);
            return this;
        }

        public override string ToString()
        {
            return _text.ToString();
        }
    }

    public class Quantifier
    {
        private readonly Pattern _pattern;

        internal Quantifier(Pattern pattern)
        {
            _pattern = pattern;
        }

        public Pattern Exactly(int times)
        {
            return _pattern.Append("{" + times.ToString(CultureInfo.InvariantCulture) + "}");
        }
    }
}
