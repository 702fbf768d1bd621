/*
 * Reports whether a file is in use by trying to open it for writing.
 */
using System.IO;

namespace TorroZa
{
    class Arquivo
    {
        public bool IsFileOpen(string filePath)
        {
            bool result = false;
            try
            {
                FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Write);
                fileStream.Close();
            }
            catch (FileNotFoundException)
            {
            }
            catch (IOException)
            {
                // Other I/O failures, such as a sharing lock, count as open; a missing file counts
                // as not open.
                result = true;
            }
            return result;
        }
   


    }
}
