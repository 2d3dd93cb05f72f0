/*
 * This splits one CSV line into fields. Commas inside double quotes stay part of the field, and a
 * doubled quote inside quotes gives one literal quote.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace SCAN.lib
{
    class CsvParser
    {
        /// <summary>
        /// For example, 1,"a,b",2 gives "1", "a,b", "2", and "x""y" gives x"y. The quote characters
        /// are never copied into the field. A quote in the middle of a field opens quote mode, and
        /// text after a closing quote joins the same field.
        /// </summary>
        public static List<string> Parse(string line)
        {
            bool inQuote = false;
            bool escapeQuote = false;

            List<string> list = new List<string>();
            StringBuilder token = new StringBuilder();

            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];

                switch (ch)
                {
                    case '"':
                        if (inQuote == false)
                        {
                            inQuote = true;
                        }
                        else if (escapeQuote == false)
                        {
                            // On the first quote of a pair, escapeQuote is set and nothing is
                            // appended. The second quote then reaches the else branch and is
                            // appended.
                            if (i + 1 < line.Length && line[i + 1] == '"') escapeQuote = true;
                            else inQuote = false;
                        }
                        else
                        {
                            token.Append(ch);
                            escapeQuote = false;
                        }
                        break;

                    case ',':
                        if (inQuote)
                        {
                            token.Append(ch);
                        }
                        else
                        {
                            list.Add(token.ToString());
                            // Setting Length to 0 clears the builder so it can be reused for the
                            // next field.
                            token.Length = 0;
                        }
                        break;

                    default:
                        token.Append(ch);
                        break;
                }
            }

            // An empty final field is dropped. So "a," gives only "a", and an empty line gives an
            // empty list.
            if (token.Length > 0) { list.Add(token.ToString()); }

            return list;
        }
    }
}
