/*
 * Checks end to end, through real temporary files, how DataConvert with a DataConvertReader turns
 * a binary log into a text file beside it. Each test writes bytes to a new random temp folder,
 * converts, and reads the text back. Frames end at 0x2A 0x45, and bytes after the last terminator
 * are not written.
 */
using System.IO;
using LogConverterModbus;
using Xunit;

namespace LogConverterForModbus.Tests
{
    public class DataConvertTests
    {
        /// <summary>
        /// The random subfolder keeps tests apart and lets strName carry its own folders, such as
        /// a.b.
        /// </summary>
        private static string writeLog(string strName, params byte[] data)
        {
            string strPathName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), strName);
            Directory.CreateDirectory(Path.GetDirectoryName(strPathName));
            File.WriteAllBytes(strPathName, data);
            return strPathName;
        }

        // As FormMain.convert() joins them.
        private static DataConvert.RESULT convert(string strPathName)
        {
            return new DataConvert().Convert(strPathName, new DataConvertReader());
        }

        [Fact]
        public void ConvertWritesOneLinePerFrame()
        {
            // Expected lines: a frame of four or more bytes shows address and function in decimal,
            // data in hex and its last two bytes swapped as [CRC]. An empty frame gives an empty
            // line, and a shorter frame gives bare hex.
            string strLog = writeLog("run.log",
                0x01, 0x03, 0x02, 0x00, 0x6B, 0x34, 0x12, 0x2A, 0x45,   // full frame
                0x2A, 0x45,                                             // back-to-back terminator
                0x05, 0x06, 0x07, 0x2A, 0x45,                           // under four bytes
                0x01, 0x10, 0x2A, 0x2A, 0x2A, 0x10, 0x00, 0xCD, 0xAB, 0x2A, 0x45,   // doubled and dropped 0x2A
                0x09, 0x09);                                            // after the last terminator

            Assert.Equal(DataConvert.RESULT.NORMAL, convert(strLog));
            Assert.Equal(new[] { "  1:  3; 02 00 6B [1234]", "", " 05 06 07", "  1: 16; 2A 00 [ABCD]" },
                File.ReadAllLines(Path.ChangeExtension(strLog, ".txt")));
        }

        [Fact]
        public void OutputNameKeepsDotInFolderName()
        {
            string strLog = writeLog(Path.Combine("a.b", "run"), 0x01, 0x2A, 0x45);

            Assert.Equal(DataConvert.RESULT.NORMAL, convert(strLog));
            // The name gets .txt appended, since the dot in a.b is not an extension.
            Assert.Equal(new[] { " 01" }, File.ReadAllLines(strLog + ".txt"));
        }

        [Fact]
        public void UnreadableInputOrOutputIsFileError()
        {
            string strLog = writeLog("run.txt", 0x01, 0x2A, 0x45);

            Assert.Equal(DataConvert.RESULT.ERROR_FILE, convert(strLog + ".missing"));
            // A .txt input would be converted onto itself, which also yields ERROR_FILE.
            Assert.Equal(DataConvert.RESULT.ERROR_FILE, convert(strLog));
        }
    }
}
