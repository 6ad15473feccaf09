using System.Collections.Generic;
using System.Text;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Class SpecialSplitter.
    /// </summary>
    public class SpecialSplitter
    {
        /// <summary>
        /// The string builder
        /// </summary>
        private readonly StringBuilder _stringBuilder = new StringBuilder();
        /// <summary>
        /// The string list
        /// </summary>
        private readonly List<string> _stringList = new List<string>();
        /// <summary>
        /// The delimiter
        /// </summary>
        private readonly char _delimiter;
        /// <summary>
        /// The split on space
        /// </summary>
        private readonly bool _splitOnSpace;
        /// <summary>
        /// The value
        /// </summary>
        private readonly string _value;
        /// <summary>
        /// The in quotes
        /// </summary>
        private bool _inQuotes;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialSplitter"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="delimiter">The delimiter.</param>
        /// <param name="splitOnSpace">if set to <c>true</c> [split on space].</param>
        public SpecialSplitter(string value, char delimiter, bool splitOnSpace)
        {
            _value = value;
            _delimiter = delimiter;
            _splitOnSpace = splitOnSpace;
        }

        /// <summary>
        /// Splits this instance.
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable<_string_>.</returns>
        public IEnumerable<string> Split()
        {
            // The class holds state in its fields, so each instance is meant for a single Split
            // call. A second call would append to the same list again.
            foreach (var character in _value)
            {
                Inspect(character);
            }

            // This emits the trailing token that no delimiter followed.
            Flush();

            return _stringList;
        }

        /// <summary>
        /// Appends if in quotes.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns><c>true</c> if inside quotes, <c>false</c> otherwise.</returns>
        private bool AppendIfInQuotes(char c)
        {
            if (_inQuotes)
            {
                _stringBuilder.Append(c);
            }

            return _inQuotes;
        }

        /// <summary>
        /// Flushes this instance.
        /// </summary>
        private void Flush()
        {
            // Empty tokens are skipped, so repeated delimiters or spaces never produce empty
            // strings. "a||b" gives ["a","b"].
            if (_stringBuilder.Length < 1)
            {
                return;
            }

            var value = _stringBuilder.ToString();
            _stringList.Add(value);
            _stringBuilder.Remove(0, _stringBuilder.Length);
        }

        /// <summary>
        /// Inspects the specified c.
        /// </summary>
        /// <param name="c">The c.</param>
        private void Inspect(char c)
        {
            // The order matters. Quotes are handled first, and while inside quotes every
            // character, including delimiters and spaces, is kept literally. An unclosed quote
            // therefore swallows the rest of the input into one token.
            if (ToggleIfQuote(c) || AppendIfInQuotes(c) || FlushIfDelimiter(c) || InspectSpace(c))
            {
                return;
            }

            _stringBuilder.Append(c);
        }

        /// <summary>
        /// Flushes if delimiter.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns><c>true</c> if the character is the delimiter, <c>false</c> otherwise.</returns>
        private bool FlushIfDelimiter(char c)
        {
            if (c != _delimiter)
            {
                return false;
            }

            Flush();
            return true;
        }

        /// <summary>
        /// Toggles if quote.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns><c>true</c> if the character is a quote, <c>false</c> otherwise.</returns>
        private bool ToggleIfQuote(char c)
        {
            if (c != '"')
            {
                return false;
            }

            _inQuotes = !_inQuotes;
            // The quote stays in the token so that the later AND split can still see quoted
            // regions. BaseSearchClause strips it at the end.
            _stringBuilder.Append('"');
            return true;
        }

        /// <summary>
        /// Inspects the space.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns><c>true</c> if the character is a space, <c>false</c> otherwise.</returns>
        private bool InspectSpace(char c)
        {
            if (c != ' ')
            {
                return false;
            }
            if (_splitOnSpace)
            {
                Flush();
            }
            // Unquoted spaces are never kept in a token. With splitting off, "a b" becomes "ab".
            return true;
        }
    }
}
