/*
 * Holds one parsed frame: the raw bytes plus address, function, little-endian CRC and data length,
 * or only the raw bytes when unknown is set.
 */
namespace LogConverterModbus
{
    internal class ModbusRTU
    {
        public const int OFS_ADDRESS = 0;
        public const int OFS_FUNCTION = 1;
        public const int OFS_DATA = 2;
        public const int SZ_CRC = 2;        // CRCのサイズ
        public const int SZ_MIN = 4;        // Modbus RTU最小サイズ

        public bool unknown;
        public byte[] frame;
        public int address;
        public int function;
        public int crc;
        public int dataLength;

        public ModbusRTU()
        {
        }
    }
}
