/*
 * Converts a binary log file into a text file with one line per frame. Convert subscribes OnFrame
 * to the reader's event, opens the input and derives the output path. It then drives reader.Read,
 * which calls back into OnFrame for each frame while m_fs_out is open. A RESULT value reports to
 * the caller whether the run succeeded, hit a file error or failed some other way.
 */
using System;
using System.IO;

namespace LogConverterModbus
{
    class DataConvert
    {
        public enum RESULT
        {
            NORMAL,
            ERROR_FILE,
            ERROR_OTHER,
        }

        private const char chExtSeparator = '.';
        private const string strOutputFileExt = ".txt";

        /// <summary>
        /// Valid only during Convert; OnFrame writes to it, so frames must arrive between its
        /// creation and Close.
        /// </summary>
        private StreamWriter m_fs_out;

        public DataConvert()
        {
        }

        /// <summary>
        /// 変換処理
        /// </summary>
        /// <param name="strLogFilePathName">入力ロギングファイルのパス名</param>
        /// <param name="reader">リーダー</param>
        /// <returns>処理結果</returns>
        public RESULT Convert(string strLogFilePathName, DataConvertReader reader)
        {
            // Subscribed before reading starts because the reader raises the event for every frame
            // it finds.
            reader.EvOnFrame += this.OnFrame;

            FileStream fs_in = reader.StartRead(strLogFilePathName);
            if (fs_in == null) {
                return RESULT.ERROR_FILE;
            }

            string strOutputFilePathName = makeOutputFilePathName(strLogFilePathName);
            if (strOutputFilePathName == null) {
                return RESULT.ERROR_OTHER;
            }

            try {
                m_fs_out = new StreamWriter(strOutputFilePathName);
                DataConvertReader.STATUS status;
                do {
                    // Read consumes the stream to its end in one call and returns EOF or ERROR, so
                    // this loop normally runs once.
                    status = reader.Read(fs_in);
                    if (status == DataConvertReader.STATUS.ERROR) {
                        reader.EndRead(fs_in);
                        m_fs_out.Close();
                        m_fs_out.Dispose();
                        return RESULT.ERROR_OTHER;
                    }
                } while (status != DataConvertReader.STATUS.EOF);
                reader.EndRead(fs_in);
                m_fs_out.Close();
                m_fs_out.Dispose();
            } catch {
                reader.EndRead(fs_in);
                return RESULT.ERROR_FILE;
            }
            return RESULT.NORMAL;
        }

        private void OnFrame(ModbusRTU frame)
        {
            // Frames shorter than ModbusRTU.SZ_MIN are written as raw hex bytes; an empty frame
            // gives an empty line.
            if (frame.unknown) {
                for (int i = 0; i < frame.frame.Length; i++) {
                    m_fs_out.Write(string.Format(" {0:X02}", frame.frame[i]));
                }
            } else {
                // For example, address 1, function 3, data 00 0A and CRC 0x1234 give "  1:  3; 00
                // 0A [1234]".
                m_fs_out.Write(string.Format("{0,3}:{1,3};", frame.address, frame.function));
                for (int i = 0; i < frame.dataLength; i++) {
                    m_fs_out.Write(string.Format(" {0:X02}", frame.frame[i + ModbusRTU.OFS_DATA]));
                }
                m_fs_out.Write(string.Format(" [{0:X04}]", frame.crc));
            }
            m_fs_out.WriteLine();
        }

        /// <summary>
        /// Replaces the extension with .txt, or appends .txt when the name has none. C:\logs\a.log
        /// gives C:\logs\a.txt. In C:\my.dir\data the last dot comes before the last separator, so
        /// the result is C:\my.dir\data.txt.
        /// </summary>
        private string makeOutputFilePathName(string strFilePathName)
        {
            int nLastSepp = strFilePathName.LastIndexOf(chExtSeparator);
            int nLastDirSepp = strFilePathName.LastIndexOfAny(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
            if (nLastSepp < 0 || nLastSepp < nLastDirSepp) {
                return strFilePathName + strOutputFileExt;
            }
            return strFilePathName.Substring(0, nLastSepp) + strOutputFileExt;
        }
    }
}
