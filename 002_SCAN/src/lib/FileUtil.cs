using System.IO;

namespace SCAN.lib
{
    class FileUtil
    {
        public FileUtil() { }

        /// <summary>
        /// Appends, creating the file if absent. An I/O error throws rather than returning false.
        /// </summary>
        public static bool Write(string outputFile,string data)
        {
            bool is_success=false;
            using (StreamWriter outputFile1 = File.AppendText(outputFile))
            {
                outputFile1.Write(data);
                is_success = true;
            }
            return is_success;
        }

    }
}
