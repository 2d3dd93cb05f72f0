/*
 * Writes and reads comma-separated text files. CsvWriter calls ToString on each list element to
 * make a field, quotes any field that holds a comma, a quote or the newline, and writes one line
 * per row. CsvReader reads line by line and splits each line back into string fields, undoing that
 * quoting. StreamReaderExtention reads text up to any delimiter string, one character at a time.
 * Each class opens its own stream and releases it on Close or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace CsvReadWrite
{
    public class CsvWriter : IDisposable
    {
        public CsvWriter(string path) : this(path, Encoding.Default) { }
        /// <summary>
        /// FileMode.Create makes a new file or truncates an existing one, so any earlier contents
        /// are lost.
        /// </summary>
        public CsvWriter(string path, Encoding encoding)
        {
            FileStream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);

            writer = new StreamWriter(stream, encoding);
        }

      public Encoding Encoding { get { return writer.Encoding; } }
      public string NewLine { get { return writer.NewLine; } set { writer.NewLine = value; } }

        /// <summary>
        /// Dispose sets this to null, so a second Dispose returns at once.
        /// </summary>
        private StreamWriter writer = null;
        public void Close()
        {
            if (null == writer)
            {
              return;
            }
            writer.Close();
        }

        public void Dispose()
        {
            if (null == writer)
            {
              return;
            }
            writer.Close();
            writer.Dispose();
            writer = null;
        }

      public void Flush()
      {
        writer.Flush();
      }
      public void Write<T>(List<List<T>> data)
      {
        foreach (List<T> row in data)
        {
          WriteRow(row);
        }
      }
      public void WriteRow<T>(List<T> row)
      {
        StringBuilder builder = new StringBuilder();
        foreach (T column in row)
        {
          string s = column.ToString();

          // A field is quoted when it holds the current NewLine, a comma or a quote, and any quote
          // inside it is doubled: a"b is written as "a""b". Each element must be non-null, because
          // ToString is called on it.
          if (s.Contains(this.NewLine) || s.Contains(",") || s.Contains("\""))
          {
            s = s.Replace("\"", "\"\"");
            builder.Append("\"");
            builder.Append(s);
            builder.Append("\"");
          }
          else
          {
            builder.Append(s);
          }
          builder.Append(",");
        }

        // Drops the separator after the last field. An empty row leaves the builder empty and
        // writes a blank line.
        if (builder.Length > 0)
          builder.Remove(builder.Length - 1, 1);// remove at last
        writer.WriteLine(builder);
      }
    }
  public static class StreamReaderExtention
  {
    /// <summary>
    /// Reads one character at a time. comparedString keeps the run of characters that is still a
    /// prefix of the delimiter, and reading stops when that run equals the whole delimiter or the
    /// stream ends. With delimiter \r\n and input ab\r\ncd, it returns ab and leaves cd unread.
    /// </summary>
    public static string ReadLine(this StreamReader sr, string delimiter)
    {
      StringBuilder currentLine = new StringBuilder();
      char[] temp = new char[1];
      StringBuilder comparedString = new StringBuilder();
      bool delimiterFound = false;
      do
      {
        sr.Read(temp, 0, 1);
        currentLine.Append(temp);
        comparedString.Append(temp);

        if (!delimiter.StartsWith(comparedString.ToString()))
        {
          comparedString = new StringBuilder();
        }
        else
        {
          if (delimiter == comparedString.ToString())
            delimiterFound = true;
        }
      }
      while (!sr.EndOfStream && !delimiterFound);
      // A result of one character or less, delimiter included, is returned as null. This also
      // covers a call at end of stream, where Read fills nothing and temp still holds its earlier
      // character.
      if (currentLine.Length <= 1)
      {
        return null;
      }
      else
      {
        if (delimiterFound == true)
        {
          currentLine = currentLine.Remove(currentLine.Length - delimiter.Length, delimiter.Length);
        }
        return currentLine.ToString();
      }
    }
  }
    public class CsvReader : IDisposable
    {
        public CsvReader(string path) : this(path, Encoding.Default) { }
        public CsvReader(string path, Encoding encoding)
        {
            FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);

            reader = new StreamReader(stream, encoding);
        }
        public CsvReader(Stream stream)
        {
            reader = new StreamReader(stream);
        }
        public CsvReader(StringBuilder data) {
          // The text is encoded as UTF-16 and read back with the same encoding, so the reader sees
          // exactly the builder's characters.
          byte[] buffer = System.Text.Encoding.Unicode.GetBytes(data.ToString());
          MemoryStream stream = new MemoryStream(buffer);
          reader = new StreamReader(stream, System.Text.Encoding.Unicode);
        }

      private bool isQuotedField = false;
      private StreamReader reader = null;
        public void Close()
        {
            if (null == reader)
            {
              return;
            }
            reader.Close();
        }

        public void Dispose()
        {
            if (null == reader)
            {
              return;
            }

            reader.Close();
            reader.Dispose();
            reader = null;
        }

        public List<string> ReadRow()
        {
            string line = string.Empty;
          // Returns null at end of stream, which ends the loop in ReadToEnd.
          if ((line = reader.ReadLine()) != null) {
            List<string> currentData = new List<string>();

            // Splits on each comma outside double quotes; a quoted field loses its quotes and its
            // doubled quotes become one, as WriteRow writes them, and other pieces are trimmed of
            // " and ' at both ends. Example: a,"b,""c""",'d' gives [a, b,"c", d]. An empty line
            // gives one empty field.
            string[] data = System.Text.RegularExpressions.Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
            for (int i = 0; i < data.Length; ++i)
            {
                string d = data[i];
                string s = d.Length > 1 && d.StartsWith("\"") && d.EndsWith("\"") ? d.Substring(1, d.Length - 2).Replace("\"\"", "\"") : d.Trim("\"'".ToCharArray());

                currentData.Add(s);
            }

                return currentData;
          } else return null; 
        }

        /// <summary>
        /// Reads rows until ReadRow returns null, so the whole rest of the file is held in memory
        /// at once.
        /// </summary>
        public List<List<string>> ReadToEnd() {
          List<List<string>> value = new List<List<string>>();

          List<string> line = new List<string>();
          while ((line = ReadRow()) != null) {
            value.Add(line);
          }
          return value;
        }
    }
}
