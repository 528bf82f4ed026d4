using System.Text.RegularExpressions;

/// <summary>
/// Checks the text typed into the login, sign-up and forgot-password forms.
/// </summary>
public static class Validate
{
	// name@domain.tld: no white space and no second '@' in any part.
	private static readonly Regex emailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

	/// <summary>
	/// True for name@domain.tld.
	/// </summary>
	public static bool IsEmail(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		return emailPattern.IsMatch(text);
	}

	/// <summary>
	/// True for any text without white space. Passwords go through here too, so every other
	/// character is allowed.
	/// </summary>
	public static bool IsUserName(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		foreach (char c in text)
		{
			if (char.IsWhiteSpace(c))
			{
				return false;
			}
		}
		return true;
	}
}
