/// <summary>
/// Single-method interface that is handed one text line per putCrcMakedLine call.
/// </summary>
interface CrcMaker
{
	void putCrcMakedLine(string line);
}
