/*
 * Appends text to a file, creating it if needed, and returns true after writing; a failure throws
 * instead of returning false.
 */
using System.IO;

namespace SCAN.lib
{
    class FileUtil
    {
        public FileUtil() { }

        public static bool Write(string outputFile,string data)
        {
            bool is_success=false;
            using (StreamWriter writer = File.AppendText(outputFile))
            {
                writer.Write(data);
                is_success = true;
            }
            return is_success;
        }

    }
}
