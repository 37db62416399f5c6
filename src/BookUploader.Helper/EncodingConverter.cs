using System;
using System.IO;
using System.Text;

namespace BookUploader.Helper
{
    public static class EncodingConverter
    {
        //Convert
        public static void ConvertToUnicode(FileStream InStream, FileStream OutStream)
        {
            //detect encoding
            Encoding InCoding = DetectEncoding(InStream);
            //Reset the position of the inputstream
            InStream.Seek(0, SeekOrigin.Begin);
            // The stream has already been rewound, so any BOM is read again and handled by the
            // reader.
            StreamReader Input = new StreamReader(InStream, InCoding);
            StreamWriter Output = new StreamWriter(OutStream, Encoding.Unicode);
            //write data to outputfile
            while (Input.Peek() >= 0)
                Output.WriteLine(Input.ReadLine());
            // Only flushed, not disposed, so both streams stay open for the caller to close.
            Output.Flush();
        }

        //Detectencoding
        private static Encoding DetectEncoding(FileStream InStream)
        {
            BinaryReader Reader = new BinaryReader(InStream, Encoding.UTF8);

            //read the first 3 bytes
            byte[] FileHead = Reader.ReadBytes(3);
            Reader = null;
            if (FileHead.Length == 0) MyException.RaiseException("Error: The input file is too short");
            // A shorter head is padded with zeros, and no BOM holds a zero byte.
            Array.Resize(ref FileHead, 3);
            // All three BOM checks start with 0xEF or higher, so lower first bytes go straight to
            // the default.
            if (FileHead[0] >= 0xEF)
            {
                if (FileHead[0] == 0xEF && FileHead[1] == 0xBB && FileHead[2] == 0xBF)
                    return Encoding.GetEncoding("utf-8");
                else if (FileHead[0] == 0xFE && FileHead[1] == 0xFF)
                    return Encoding.GetEncoding("unicodeFFFE");
                else if (FileHead[0] == 0xFF && FileHead[1] == 0xFE)
                    return Encoding.GetEncoding("Unicode");
            }
            //using GB18030 as the default encoding
            return Encoding.GetEncoding("GB18030");
        }
    }
}
