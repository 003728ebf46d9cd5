/// <summary>
/// Connects a Raporter.Parser to a CrcFile created with itself as observer: lines pass through,
/// each bad CRC becomes a critical error at its level, and endOfFile adds a file error when SWDEX
/// and SWDEXC counts differ.
/// </summary>
class CrcSwde : CrcObserver
{
    protected CrcFile CRC = null;
    protected Raporter.Parser parser = null;

    public CrcSwde(Raporter.Parser pars)
    {
        parser = pars;
        CRC = new CrcFile(this);
    }
    
    public void nextLine(string s)
    {
        CRC.nextLine(s);
    }

    public void endOfFile()
    {
        CRC.endOfData();
        if (!CRC.hasSwdexc())
        {
            parser.Error(new Raporter.Parser.ErrorInfo("Krytyczny", "Plik nie posiada sum CRC", "Plik"));
        }
    }

    public void badCrcAtLine(long iline, string line, string message, string poziom)
    {
        parser.Error(new Raporter.Parser.ErrorInfo("Krytyczny", "Niepoprawna suma CRC", poziom) );
    }
}
