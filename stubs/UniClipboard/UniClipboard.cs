// Stand-in for the UniClipboard plugin: the device clipboard is a string kept in this process.
public static class UniClipboard
{
	private static string _text = string.Empty;

	public static void SetText(string text)
	{
		_text = text;
	}

	public static string GetText()
	{
		return _text;
	}
}
