/// <summary>
/// Single-method interface that is handed one text line per putCrcCleanedLine call.
/// </summary>
interface CrcCleaner
{
	void putCrcCleanedLine(string line);
}
