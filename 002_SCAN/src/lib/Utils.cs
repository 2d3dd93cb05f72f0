/*
 * Static file-system and text helpers: listing files by wildcard, clearing files and
 * subdirectories, deleting one file, creating a directory, collecting regex capture groups and
 * building a quoted CSV format string. The helpers do not call each other. The only shared state
 * is the logger, which the two removal helpers write to when their target path is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace SCAN.lib
{
    class Utils
    {
        /// <summary>
        /// Shared by every helper in the class, but only the two removal methods write to it, and
        /// only for a missing path.
        /// </summary>
        private static LogWriter logger = LogWriter.getInstance();

        /// <summary>指定したパスのファイルリストを取得する.</summary>
        /// <description>
        /// <para>指定されたパスのファイルリストを取得する。</para>
        /// <para>ファイルの識別はSearch Patternを使用する。</para>
        /// <para>Search Patternは正規表現でなく、DOSのようなシェルのワイルドカードを使う</para>
        /// <para>Search Patternを使うことを除けば引数の意味はlsと同じ</para>
        /// </description>
        public static List<FileInfo> listFile(string dir, string search)
        {
            List<FileInfo> files = new List<FileInfo>();
            DirectoryInfo dirInfo = new DirectoryInfo(dir);

            // GetFiles with a pattern searches the top directory only, so files in subfolders are
            // not listed. A missing directory throws DirectoryNotFoundException, which this method
            // does not catch.
            foreach (FileInfo file in dirInfo.GetFiles(search))
            {
                files.Add(file);
            }

            return files;
        }

        /// <summary>指定したパス・全てのファイルを削除する</summary>
        /// <param name="remove_dir">ディレクトリを含めるかどうか</param>
        public static void removeDirectory(string dir, bool remove_dir)
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(dir);

                // Files directly in dir are always deleted. The directory itself is never deleted,
                // even when remove_dir is true.
                foreach (FileInfo file in dirInfo.GetFiles())
                {
                    file.Delete();
                }
                if (remove_dir)
                {
                    // Subdirectories are removed with all their contents only when remove_dir is
                    // true; otherwise they and their files stay.
                    foreach (DirectoryInfo sub_dir in dirInfo.GetDirectories())
                    {
                        sub_dir.Delete(true);
                    }
                }
            }
            catch (DirectoryNotFoundException e)
            {
                // A missing dir is logged and swallowed; any other IO or permission error
                // propagates to the caller.
                logger.Log(String.Format("Error: {0}[{1}]", e.Message, dir));
            }
        }

        /// <summary>指定したファルイを削除する</summary>
        public static void removeFile(string file)
        {
            try
            {
                (new FileInfo(file)).Delete();
            }
            catch (FileNotFoundException e)
            {
                logger.Log(String.Format("Error: {0}[{1}]", e.Message, file));
            }
        }

        /// <summary>ディレクトリを作成する</summary>
        public static void mkdir(string dir)
        {
            // Also creates any missing parent directories, and does nothing if dir already exists.
            Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// 指定した文字列に対し正規表現のパターンに従った検索を行い、ヒットしたグループをリストにして返す
        /// </summary>
        public static List<String> regexPattern(String input, String pattern)
        {
            List<String> buf = new List<String>();
            // 文字列の検索
            MatchCollection mc =
            Regex.Matches(input, pattern, RegexOptions.IgnoreCase);
            // グループの取得
            Object[] ar = new Object[mc.Count * 2 + 1];
            int i = 0;
            // Stepping by two assumes each match yields exactly group 0 plus one capture group, so
            // odd slots hold group 1 of each match; there are two slots a match and one spare.
            foreach (Match Matched in mc)
            {
                Matched.Groups.CopyTo(ar, i);
                i += 2;
            }
            // Reads group 1 of each match from the odd slots and stops at the first null. Example:
            // input "a1 b2" with pattern "([a-z])\d" gives two matches, slots [a1, a, b2, b,
            // null], and the result [a, b]. With no matches the array has one slot, the loop never
            // runs and an empty list is returned.
            for (int j = 1; j <= ar.GetUpperBound(0); j += 2)
            {
                if (ar[j] == null)
                {
                    break;
                }
                buf.Add(ar[j].ToString());
            }

            return buf;
        }

        /// <summary>
        /// .csv ファイルに出力するための format文字列を返す.
        /// </summary>
        /// <description>
        /// .csv ファイルはダブルクォーテーションでquoteし、カラム数はFormatを使った可変長と
        /// する。
        /// </description>
        public static string getCsvFormatString(int cols)
        {
            string result = "";
            for (int i = 0; i < cols; i++)
            {
                // Each column i becomes {i} wrapped in double quotes, joined by commas. For cols =
                // 3 the result is "{0}","{1}","{2}", ready for String.Format with three values. A
                // cols of zero or less gives an empty string.
                result = result + (i > 0 ? "," : "") + "\"{" + i + "}\"";
            }
            return result;
        }
    }
}
