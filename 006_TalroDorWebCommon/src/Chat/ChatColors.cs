/*
 * Endless round-robin over ten fixed chat colors. MoveNext always wraps and returns true, and Next
 * advances before it reads.
 */
using System.Collections;
using System.Collections.Generic;

namespace TalroDor.Web.Common.Chat
{
    public class ChatColors : IEnumerator<string>
    {
        public const string DefaultChatColor = "#000000";

        private int _index;

        public string Current
        {
            get
            {
                return _colors[_index];
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            if (++_index >= _colors.Length)
                _index = 0;

            return true;
        }

        public void Reset()
        {
            _index = _colors.Length;
        }

        /// <summary>
        /// The index starts at 0 and is advanced before reading, so the first Next returns the
        /// second entry and the first entry only comes up on the tenth call. Reset parks the index
        /// at the end, so the next call after it returns the first entry.
        /// </summary>
        public string Next()
        {
            MoveNext();
            return Current;
        }

        private readonly string[] _colors =
        {
            "#ED1C24", "#0071BC", "#8455CE", "#FF9100", "#00AAED", "#008700", "#AF0573", "#053F93", "#FF03B2", "#BC081E"
        };
    }
}
