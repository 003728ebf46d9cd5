/*
 * Validates, and optionally rewrites, a line-oriented file whose CRC checksums are nested at three
 * levels: file, section and record. nextLine classifies each line by prefix and feeds it into one
 * running CRC per level; section and record starts reset theirs. Closing lines XC, SXC or SWDEXC
 * carry a number that checkEndOfBlock compares with the matching sum, reporting mismatches to the
 * observer. With a maker or cleaner set, a second set of sums tracks the output and each line goes
 * out through putLine, with closing lines regenerated or stripped.
 */
using System;
using System.Text;


/// <summary>
/// Level indices; they match the BlockType values and index Poziom, so 0 is the file level and 2
/// the record level.
/// </summary>
abstract class CrcPoziom
{
    public const int plik = 0;
    public const int sekcja = 1;
    public const int rekord = 2;
}

class CrcFile
{
    protected CrcObserver observer;
    protected Encoder en;
    protected bool OK = true;
    protected long iLine = 0;

    /// <summary>
    /// Becomes true after the first line, which is always handled as an ordinary line whatever its
    /// prefix.
    /// </summary>
    protected bool Swde = false;

    // CRC
    protected Ccit_32 crcPlik = new Ccit_32();
    protected Ccit_32 crcSekcja = new Ccit_32();
    protected Ccit_32 crcRekord = new Ccit_32();

    /// <summary>
    /// Parallel sums over the output lines, whose closing lines may differ from the input, so the
    /// input sums cannot stand in for them.
    /// </summary>
    protected Ccit_32 crcPlikMake = new Ccit_32();
    protected Ccit_32 crcSekcjaMake = new Ccit_32();
    protected Ccit_32 crcRekordMake = new Ccit_32();

    protected byte[] tabbytes = new byte[500];

    protected bool hasAnyCrc = false;

    protected string[] Poziom = new string[] { "Plik", "Sekcja", "Rekord" };
    protected string[] Blocks = new string[] { "SWDEX", "SX", "X" };
    /// <summary>
    /// Deepest level that gets a regenerated checksum; the default rekord means all three levels
    /// do.
    /// </summary>
    protected int GenPoz = CrcPoziom.rekord;

    /// <summary>
    /// Set to 1 by a section line starting ST and to 2 by one starting SO; it decides whether TD or
    /// R lines start a record.
    /// </summary>
    protected int Section = 0;

    protected CrcCleaner crcCleaner = null;
    protected CrcMaker crcMaker = null;
    protected bool MakeClean = false;


    public enum BlockType { swdexc = 0, sxc = 1, xc = 2 };
    protected struct TagsCount
    {
        public int count;
        public int countC;
    };

    public enum Has { all = 0, some = 1, none = 2 };

    /// <summary>
    /// Per BlockType: count is the number of closing lines seen, countC how many of them carried a
    /// checksum.
    /// </summary>
    protected TagsCount[] tagTab = new TagsCount[3];
    
    // CONSTRUCTOR

    public CrcFile(CrcObserver obs)
    {
        observer = obs;
        en = Encoding.GetEncoding("iso-8859-2").GetEncoder();
    }

    // INTERFEJS
    
    public void nextLine(string line)
    {
        iLine++;
        if (!Swde)  // Jeszcze nie uruchomiony
        {
            if (!line.StartsWith("SWDE"))
            {
                Swde = true;
                normalLine(line);
                return;
            }
            else
            {
                Swde = true;
                normalLine(line);
                return;
            }
        }
        // Which prefix starts a record depends on the kind of the current section, as set by
        // sLine.
        if ((Section == 1) && line.StartsWith("TD"))
        {
            rLine(line);
            return;
        }
        if ((Section == 2) && line.StartsWith("R"))
        {
            rLine(line);
            return;
        }
        if (line.StartsWith("X"))
        {
            xcLine(line);
            return;
        }
        if (line.StartsWith("SWDEX"))
        {
            swdexcLine(line);
        }
        else
        {
            if (line.StartsWith("S"))
            {
                if (line.StartsWith("SX"))
                {
                    sxcLine(line);
                    return;
                }
                else
                {
                    sLine(line);
                    return;
                }
            }
            normalLine(line);
        }
        return;
    }

    public void setCrcMaker(CrcMaker obs, int poz)
    {
        crcMaker = obs;
        GenPoz = poz;
        MakeClean = true;
    }

    public void setCrcCleaner(CrcCleaner obs)
    {
        crcCleaner = obs;
        MakeClean = true;
    }

    public bool isOK() // Czy dotychasowa CRC jest dobra
    {
        return OK;
    }

    public bool hasAnyCRC()
    {
        return hasAnyCrc;
    }

    public bool hasSwdexc()
    {
        return tagTab[(int)BlockType.swdexc].count == tagTab[(int)BlockType.swdexc].countC;
    }

    protected Has hasTagsC(BlockType b)
    {
        // For example count 3 and countC 3 gives all, 3 and 0 gives none, 3 and 1 gives some.
        if (tagTab[(int)b].count == tagTab[(int)b].countC)
        {
            return Has.all;
        }
        else if (tagTab[(int)b].countC == 0)
        {
            return Has.none;
        }
        return Has.some;
    }
    public Has hasSxc()
    {
        return hasTagsC(BlockType.sxc);
    }

    public Has hasXc()
    {
        return hasTagsC(BlockType.xc);
    }

    public void endOfData()
    {
        // Exactly one SWDEX or SWDEXC line must have closed the file; zero or several are reported
        // at file level.
        if (tagTab[(int)BlockType.swdexc].count != 1)
        {
            crcError("", "Brak kończącej linii SWDEX", Poziom[CrcPoziom.plik]);
        }
    }


    // METHODS

    protected void normalLine(string line) // Zwyczajna
    {
        convert(line);
        // convert fills tabbytes with one byte per character, so line.Length is the byte count
        // given to each sum.
        crcPlik.nextByteLine(tabbytes, line.Length);
        crcSekcja.nextByteLine(tabbytes, line.Length);
        crcRekord.nextByteLine(tabbytes, line.Length);

        if (MakeClean)
        {
            if (crcMaker != null)
            {
                crcPlikMake.nextByteLine(tabbytes, line.Length);
                crcSekcjaMake.nextByteLine(tabbytes, line.Length);
                crcRekordMake.nextByteLine(tabbytes, line.Length);
            }
            putLine(line);
        }
    }

    protected void rLine(string line) // Wystartuj rekord
    {
        // Only the record sum restarts; section and file sums keep running.
        crcRekord.reset();
        if (MakeClean)
        {
            crcRekordMake.reset();
        }
        normalLine(line);
    }

    protected void sLine(string line) // Wystartuj sekcję
    {
        crcSekcja.reset();
        if (MakeClean)
        {
            crcSekcjaMake.reset();
        }
        normalLine(line);
        // A section line starting with neither ST nor SO leaves the previous section kind in
        // place.
        if (line.StartsWith("ST"))
        {
            Section = 1;
        }
        if (line.StartsWith("SO"))
        {
            Section = 2;
        }
    }

    protected void xcLine(string line) // Wystartuj poziom x
    {
        tagTab[(int)BlockType.xc].count++;
        
        if (line.StartsWith("XC"))
        {
            // Only lines starting XC carry a checksum; a bare X line is counted but not checked.
            checkEndOfBlock(line, crcRekord, BlockType.xc);
        }

        // The whole closing line, number included, goes into the section and file sums but not the
        // record sum, which checkEndOfBlock has already completed.
        convert(line);
        crcSekcja.nextByteLine(tabbytes, line.Length);
        crcPlik.nextByteLine(tabbytes, line.Length);
        
        if (MakeClean)
        {
            // The output record sum is finished on the rewritten line, whose full text then feeds
            // the output section and file sums.
            makeCleanEndOfBlock(ref line, crcRekordMake, BlockType.xc);
            if (crcMaker != null) 
            {
                convert(line);
                crcSekcjaMake.nextByteLine(tabbytes, line.Length);
                crcPlikMake.nextByteLine(tabbytes, line.Length);
            }
            putLine(line);
        }
    }

    protected void sxcLine(string line) // Wystartuj poziom sx
    {
        tagTab[(int)BlockType.sxc].count++;
        
        if (line.StartsWith("SXC"))
        {
            checkEndOfBlock(line, crcSekcja, BlockType.sxc);
        }

        // An SX or SXC line is part of the file sum only.
        convert(line);
        crcPlik.nextByteLine(tabbytes, line.Length);
        
        if (MakeClean)
        {
            makeCleanEndOfBlock(ref line, crcSekcjaMake, BlockType.sxc);
            if (crcMaker != null) 
            {
                convert(line);
                crcPlikMake.nextByteLine(tabbytes, line.Length);
            }
            putLine(line);
        }

    }

    protected void swdexcLine(string line) // Wystartuj swdex
    {
        tagTab[(int)BlockType.swdexc].count++;
        
        // After its check the file's closing line is added to no running sum.
        if (line.StartsWith("SWDEXC"))
        {
            checkEndOfBlock(line, crcPlik, BlockType.swdexc);
        }
        
        if (MakeClean)
        {
            makeCleanEndOfBlock(ref line, crcPlikMake, BlockType.swdexc);
            putLine(line);
        }
    }

    protected void makeCleanEndOfBlock(ref string line, Ccit_32 crcBlockMake, BlockType BL)
    {
        if (crcMaker != null) 
        {
            // Levels up to GenPoz get a fresh checksum; with GenPoz sekcja (1), SWDEXC and SXC
            // lines are regenerated and a record end becomes X;.
            if ((int)BL <= GenPoz) 
            {
                line = Blocks[(int)BL] + "C,";
                convert(line);
                crcBlockMake.nextByteLine(tabbytes, line.Length);
                line = line + crcBlockMake.getFinalCRC() + ";";
            }
            else
            {
                line = string.Format("{0};", Blocks[(int)BL]);
            }
        }
        // A cleaner always writes the bare closing prefix, overriding any line set for the maker.
        if (crcCleaner != null) 
        {
            line = string.Format("{0};", Blocks[(int)BL]);
        }
    }

    protected void checkEndOfBlock(string line, Ccit_32 crcBlock, BlockType bl)
    {
        tagTab[(int)bl].countC++;
        hasAnyCrc = true;
        long crc = 0;

        // For SXC,305419896; the text SXC, is added to the block sum and 305419896 is compared
        // with its final value.
        string[] splitted = split(line, ref crc, bl);
        convert(splitted[0]);
        crcBlock.nextByteLine(tabbytes, splitted[0].Length);
        // The parsed long is compared with the unsigned final sum, so negative values or values
        // above the uint range never match.
        if (crc != crcBlock.getFinalCRC())
        {
            crcError(line, string.Format("Zła suma CRC, wyliczona: {0}, w pliku: {1}", 
                crcBlock.getFinalCRC(), crc), Poziom[(int)bl]);
        }

    }

    protected string[] split(string line, ref long crc, BlockType bl)
    {
        string[] t = null;
        try
        {
            t = new string[3];
            // When no semicolon follows the comma, a Substring call throws
            // ArgumentOutOfRangeException, reported below as a malformed line.
            int i = line.IndexOf(',');
            t[0] = line.Substring(0, i + 1);
            t[1] = line.Substring(i + 1);
            t[1] = t[1].Substring(0, t[1].IndexOf(';'));
            try
            {
                // On a non-numeric part the error is reported and crc stays 0, so the comparison
                // in checkEndOfBlock is still made.
                crc = Int64.Parse(t[1]);
            }
            catch (Exception)
            {
                crcError(line, "Błąd parsowania liczby określającej wartość CRC", Poziom[(int)bl]);
            }
        }
        catch (ArgumentOutOfRangeException)
        {
            crcError(line, "Błąd parsowania linii SWDEXC, SXC, XC", Poziom[(int)bl]);
        }
        return t;
    }

    protected void putLine(string line)
    {
        if (crcMaker != null)
        {
            crcMaker.putCrcMakedLine(line);
        }
        if (crcCleaner != null)
        {
            crcCleaner.putCrcCleanedLine(line);
        }
    }

    protected void crcError(string line, string message, string poziom)
    {
        OK = false;
        if (observer != null)
        {
            observer.badCrcAtLine(iLine, line, message, poziom);
        }
    }

    protected void convert(string line)
    {
        if (line.Length > tabbytes.Length)
        {
            tabbytes = new byte[line.Length];
        }
        // ISO-8859-2 is single-byte, so the first line.Length bytes hold the whole line; bytes
        // left beyond them from longer lines are not read.
        en.GetBytes(line.ToCharArray(), 0, line.Length, tabbytes, 0, true);
    }

}
