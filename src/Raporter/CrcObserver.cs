/// <summary>
/// Callback given a long line index, the line text, a message and a poziom string.
/// </summary>
interface CrcObserver
{
	void badCrcAtLine(long iline, string line, string message, string poziom);
}
