/*
 * Splits a log stream into frames using a one-byte escape scheme and raises EvOnFrame for each
 * frame. StartRead opens the file and EndRead closes it. Between them, Read scans every byte to
 * the end of the stream and collects ordinary bytes into m_frame_buffer. It treats the escape code
 * as a prefix for the next byte. Each completed frame is parsed into a ModbusRTU object before the
 * event is raised.
 */
using System.IO;

namespace LogConverterModbus
{
    internal class DataConvertReader
    {
        /// <summary>
        /// After this byte, a second copy stands for one literal byte of that value and TERM_MARK
        /// ends the frame; any other following byte is dropped together with the escape.
        /// </summary>
        private const byte ESCAPE_CODE = 0x2A;
        private const byte TERM_MARK = 0x45;
        /// <summary>
        /// Same offset as ModbusRTU.OFS_DATA: the address and function bytes come first.
        /// </summary>
        private const int DATABYTE_INDEX = 2;

        public enum STATUS
        {
            EOF,
            ERROR,
        }

        /// <summary>
        /// Replaced after each frame and at the start of each Read, so bytes after the last
        /// terminator are never reported.
        /// </summary>
        private MemoryStream m_frame_buffer = new MemoryStream();
        /// <summary>
        /// Set before every OnByte call in Read, so OnByte appends each byte it receives.
        /// </summary>
        private bool m_in_frame;

        public DataConvertReader()
        {
        }

        /// <summary>
        /// 読込みを開始する
        /// </summary>
        /// <param name="strFilePathName">入力ロギングファイルのパス名</param>
        /// <returns>入力ファイルストリーム</returns>
        /// <remarks>エラーであればnullを返す</remarks>
        public FileStream StartRead(string strFilePathName)
        {
            // Returns null for an empty path or any open failure; Convert maps null to ERROR_FILE.
            if (string.IsNullOrEmpty(strFilePathName)) {
                return null;
            }

            FileStream fs_in = null;

            try {
                fs_in = new FileStream(strFilePathName, FileMode.Open, FileAccess.Read);
            } catch {
                return null;
            }
            return fs_in;
        }

        public delegate void DgtOnFrame(ModbusRTU frame);
        public event DgtOnFrame EvOnFrame;

        private void OnFrame(byte[] buffer)
        {
            ModbusRTU frame = new ModbusRTU();

            frame.frame = buffer;

            // Too short to hold address, function and the two CRC bytes, so the frame is only
            // flagged unknown and later dumped as raw hex.
            if (buffer.Length < ModbusRTU.SZ_MIN) {
                frame.unknown = true;
            } else {
                // The CRC is stored low byte first: trailing bytes 34 12 give 0x34 + 0x12 * 256 =
                // 0x1234.
                frame.crc = buffer[buffer.Length - ModbusRTU.SZ_CRC];      // CRC-Low
                frame.crc += buffer[buffer.Length - ModbusRTU.SZ_CRC + 1] * 256;   // CRC-High
                // An 8-byte buffer gives 8 - 2 - 2 = 4 data bytes; a 4-byte buffer gives zero.
                frame.dataLength = buffer.Length - DATABYTE_INDEX - ModbusRTU.SZ_CRC;

                // The length is at least SZ_MIN here, so both the address and the function cases
                // are always reached.
                for (int i = 0; i < buffer.Length; i++) {
                    switch (i) {
                        case ModbusRTU.OFS_ADDRESS: frame.address = buffer[ModbusRTU.OFS_ADDRESS]; break;
                        case ModbusRTU.OFS_FUNCTION: frame.function = buffer[ModbusRTU.OFS_FUNCTION]; break;
                    }
                }
            }
            // A handler must be subscribed first, as Convert does; otherwise this call throws and
            // Read returns ERROR.
            this.EvOnFrame(frame);
        }

        private void OnByte(int c)
        {
            if (m_in_frame) {
                m_frame_buffer.WriteByte((byte) c);
            }
        }

        /// <summary>
        /// ロギングファイルを読む
        /// </summary>
        /// <param name="fs_in">入力ロギングファイルストリーム</param>
        /// <returns>処理結果</returns>
        /// <remarks>この所にイベントを送って、読込まれたデータを通知する</remarks>
        public STATUS Read(FileStream fs_in)
        {
            try {
                int c = 0;
                bool bEscapeSeq = false;

                // Reset on each call so that a partial frame from an earlier run cannot carry into
                // this one.
                m_in_frame = false;
                m_frame_buffer = new MemoryStream();
                // 処理の都合上、閉じ込みモードを基本状態とする
                while ((c = fs_in.ReadByte()) != -1) {
                    // For example, bytes 01 03 ESC ESC ESC TERM produce one frame: 01 03 followed
                    // by one literal escape byte.
                    if (bEscapeSeq == true) {
                        // エスケープシーケンス中であるならば...
                        if (c == ESCAPE_CODE) {
                            m_in_frame = true;
                            OnByte(c);  // そのまま出力
                        } else if (c == TERM_MARK) {
                            // ターミネータであればフレームの終わりを示す
                            OnFrame(m_frame_buffer.ToArray());
                            // A fresh buffer starts the next frame; a terminator with nothing
                            // before it emits an empty frame.
                            m_frame_buffer = new MemoryStream();
                            m_in_frame = false;
                        }
                        // それ以外は無視する（エラーかもしれない）
                        bEscapeSeq = false;
                    } else if (c == ESCAPE_CODE) {
                        bEscapeSeq = true;
                    } else {
                        m_in_frame = true;
                        OnByte(c);
                    }
                }
            } catch {
                // Any exception, including one thrown by an event handler, ends reading with
                // ERROR.
                return STATUS.ERROR;
            }
            return STATUS.EOF;
        }

        /// <summary>
        /// 読込みを終了する
        /// </summary>
        /// <param name="fs">指定するストリーム</param>
        public bool EndRead(FileStream fs)
        {
            // Returns false instead of throwing if closing fails; Convert ignores the return
            // value.
            try {
                fs.Close();
            } catch {
                return false;
            }
            return true;
        }
    }
}
