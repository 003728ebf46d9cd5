/*
 * Computes a table-driven reflected CRC-32 (polynomial 0xEDB88320) over lines encoded as
 * ISO-8859-2, skipping CR and LF bytes. Callers feed lines with nextLine or nextByteLine and read
 * the sum with getFinalCRC. Each line first saves the running value, so back can undo the most
 * recent line.
 */
using System.Text;

class Ccit_32
{
    public const uint CRC_MASK = 0xFFFFFFFF;
    public const uint CRC32_POLYNOMIAL = 0xEDB88320;

    /// <summary>
    /// Entry i is the CRC remainder of the single byte i after eight shift-and-xor steps; entry 0
    /// stays 0.
    /// </summary>
    public static uint[] CcitTab = new uint[256];

    static Ccit_32()
    {
        for (int i = 0; i <= 0xFF; i++)
        {
            uint v = (uint)i;
            for (int j = 8; j > 0; j--)
            {
                if ((v & 1) != 0)
                {
                    v = (v >> 1) ^ CRC32_POLYNOMIAL;
                }
                else
                {
                    v >>= 1;
                }
            }
            CcitTab[i] = v;
        }
        en = Encoding.GetEncoding("iso-8859-2").GetEncoder();
    }

    protected byte[] tabbytes = new byte[500];
    protected uint CRC;
    protected uint CRCBack;
    protected static Encoder en;
    
    // CONSTRUCTOR
    public Ccit_32()
    {
        CRC = CRC_MASK;
        CRCBack = CRC_MASK;
    }

    // INTERFEJS
    // -------------------------------------------------

    public void reset()
    {
        CRC = CRC_MASK;
        CRCBack = CRC_MASK;
    }

    public uint getFinalCRC()
    {
        // With no bytes fed, CRC is still 0xFFFFFFFF, so the result is 0.
        return CRC ^ CRC_MASK;
    }

    public void nextLine(string line)
    {
        if (line.Length > tabbytes.Length)
        {
            tabbytes = new byte[line.Length];
        }
        en.GetBytes(line.ToCharArray(), 0, line.Length, tabbytes, 0, true);
        nextByteLine(tabbytes, line.Length);
    }


    public void nextByteLine(byte[] ctab, int length)
    {
        CRCBack = CRC;
        for (int i = 0; i < length; i++)
        {
            nextByte(ctab[i]);
        }
    }

    public void back()
    {
        CRC = CRCBack;
    }

    // METHODS
    // ----------------------------------------------------

    protected void nextByte(byte c)
    {
        // CR and LF never affect the sum, so the same text gives the same CRC whatever its line
        // endings.
        if (c != '\r' && c != '\n')
        {
            c = (byte)(CRC ^ c);
            CRC = (CRC >> 8) ^ CcitTab[c];
        }
    }
}
