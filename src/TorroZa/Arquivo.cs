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
                FileStream fileStream = File.OpenWrite(filePath);
                fileStream.Close();
            }
            catch (IOException)
            {
                result = true;
            }
            return result;
        }
   


    }
}
