using System.Text.RegularExpressions;

/// <summary>
/// Checks the mail and phone typed into the coupon and invite forms. The forms' placeholders
/// ("Mailadress...", "Telefonnummer...") fail both.
/// </summary>
public class RegexUtilities
{
	/// <summary>
	/// One "@", a name before it and a dotted domain after it, no spaces. Example: santa@mail.se.
	/// </summary>
	public bool IsValidEmail(string strIn)
	{
		return !string.IsNullOrEmpty(strIn) && Regex.IsMatch(strIn.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
	}

	/// <summary>
	/// 7 to 15 digits, without the country code, which the game adds. Example: 0701234567; "123"
	/// fails.
	/// </summary>
	public bool IsValidPhone(string strIn)
	{
		return !string.IsNullOrEmpty(strIn) && Regex.IsMatch(strIn.Trim(), @"^[0-9]{7,15}$");
	}
}
