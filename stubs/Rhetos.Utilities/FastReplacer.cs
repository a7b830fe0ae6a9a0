// Stand-in for Rhetos.Utilities.FastReplacer: fills delimited tokens in a text.
using System;
using System.Collections.Generic;
using System.Text;

namespace Rhetos.Utilities
{
    /// <summary>
    /// The appended text is cut into plain parts and tokens (open delimiter ... close delimiter).
    /// Replace sets the text of every token with that name; the text put in is not searched for
    /// tokens again. Tokens never replaced stay as they were.
    /// </summary>
    public class FastReplacer
    {
        private readonly string tokenOpen;
        private readonly string tokenClose;
        private readonly StringComparison comparison;
        private readonly List<string> parts = new List<string>();
        private readonly Dictionary<string, List<int>> tokens;

        public FastReplacer(string tokenOpen, string tokenClose, bool caseSensitive)
        {
            if (string.IsNullOrEmpty(tokenOpen) || string.IsNullOrEmpty(tokenClose))
            {
                throw new ArgumentException("Token delimiters must not be empty.");
            }
            this.tokenOpen = tokenOpen;
            this.tokenClose = tokenClose;
            comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            tokens = new Dictionary<string, List<int>>(caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
        }

        public void Append(string text)
        {
            int position = 0;
            while (position < text.Length)
            {
                int open = text.IndexOf(tokenOpen, position, comparison);
                int close = open < 0 ? -1 : text.IndexOf(tokenClose, open + tokenOpen.Length, comparison);
                if (close < 0)
                {
                    parts.Add(text.Substring(position));
                    return;
                }
                if (open > position)
                {
                    parts.Add(text.Substring(position, open - position));
                }
                int end = close + tokenClose.Length;
                string token = text.Substring(open, end - open);
                List<int> indexes;
                if (!tokens.TryGetValue(token, out indexes))
                {
                    indexes = new List<int>();
                    tokens.Add(token, indexes);
                }
                indexes.Add(parts.Count);
                parts.Add(token);
                position = end;
            }
        }

        /// <summary>Returns false when the text holds no such token.</summary>
        public bool Replace(string token, string text)
        {
            List<int> indexes;
            if (!tokens.TryGetValue(token, out indexes))
            {
                return false;
            }
            foreach (int index in indexes)
            {
                parts[index] = text ?? string.Empty;
            }
            return true;
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            foreach (string part in parts)
            {
                result.Append(part);
            }
            return result.ToString();
        }
    }
}
