/// <summary>
/// A text log that the scripts append to.
/// </summary>
public static class MyLogger {
	public static string log = string.Empty;
}
