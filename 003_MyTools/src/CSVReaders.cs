/*
 * Splits CSV text into rows of fields with a character-by-character state machine that tracks
 * whether it is inside double quotes. Outside quotes, commas end fields and CR, LF or CRLF end
 * rows. Inside quotes every character is kept, and a doubled quote yields one quote. The last
 * character is handled on its own because the loop looks one character ahead. Empty input gives an
 * empty list.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class CSVReaders
{
    private enum ParsingMode 
    {
        None,
        OutQuote,
        InQuote
    }

    public List<List<string>> ParseCSV(string src)
    {
        var parsed = new List<List<string>>();
        var line = new List<string>();
        StringBuilder sb = new StringBuilder();

        ParsingMode mode = ParsingMode.OutQuote;
        // After each row break all whitespace is skipped, so blank lines add no rows and leading
        // spaces of the next row's first field are dropped.
        bool skipSpace = false;
        var whiteSpaceRegex = new Regex(@"\s");

        for (int i = 0, len = src.Length; i < len; ++i)
        {
            var c = src[i];

            if (skipSpace)
            {
                if (whiteSpaceRegex.IsMatch(c.ToString()))
                {
                    continue;
                }
                else
                {
                    skipSpace = false;
                }
            }

            // The final character cannot peek at src[i + 1], so it closes the pending field and
            // row here and returns; e.g. "a,b" ends with b appended, giving [[a, b]].
            if (i + 1 == len)
            {
                switch (mode)
                {
                    case ParsingMode.InQuote:
                        if (c != '"')
                        {
                            sb.Append(c);
                        }
                        line.Add(sb.ToString());
                        parsed.Add(line);
                        return parsed;
                    // A trailing comma means one more empty field: "a," gives [[a, ""]].
                    case ParsingMode.OutQuote when c == ',':
                        line.Add(sb.ToString());
                        line.Add(string.Empty);
                        parsed.Add(line);
                        return parsed;
                    // A lone whitespace character with nothing pending adds no row, e.g. " " gives
                    // an empty list.
                    case ParsingMode.OutQuote when line.Count == 0 && sb.Length == 0 && string.Empty.Equals(c.ToString().Trim()):
                        return parsed;
                    // A final line break ends the row and is not part of its last field.
                    case ParsingMode.OutQuote:
                        if (c != '\n' && c != '\r') sb.Append(c);
                        line.Add(sb.ToString());
                        parsed.Add(line);
                        return parsed;
                }
            }

            // Every mode that is used returns above on the last character, so src[i + 1] is in
            // range here.
            var next = src[i + 1];

            switch (mode)
            {
                case ParsingMode.OutQuote:
                    // An opening quote does not clear sb, so text before it stays in the same
                    // field: ab"c" gives abc.
                    if (c == '"')
                    {
                        mode = ParsingMode.InQuote;
                    }
                    else if (c == ',')
                    {
                        line.Add(sb.ToString());
                        sb.Remove(0, sb.Length);
                    }
                    else if (c == '\r' && next == '\n')
                    {
                        // ++i steps over the LF, so CRLF ends the row only once.
                        line.Add(sb.ToString());
                        parsed.Add(line);
                        line = new List<string>();
                        sb.Remove(0, sb.Length);
                        ++i;
                        skipSpace = true;
                    }
                    else if (c == '\n' || c == '\r')
                    {
                        line.Add(sb.ToString());
                        parsed.Add(line);
                        line = new List<string>();
                        sb.Remove(0, sb.Length);
                        skipSpace = true;
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
                case ParsingMode.InQuote:
                    // A lone quote closes the quoted part. Characters after it, up to the next
                    // comma or line break, are appended to the same field.
                    if (c == '"' && next != '"')
                    {
                        mode = ParsingMode.OutQuote;
                    }
                    else if (c == '"' && next == '"')
                    {
                        sb.Append('"');
                        ++i;
                    }
                    else
                    {
                        // Commas and line breaks are kept as text here, so a quoted field can span
                        // lines.
                        sb.Append(c);
                    }
                    break;
            }
        }
        return parsed;
    }
}
