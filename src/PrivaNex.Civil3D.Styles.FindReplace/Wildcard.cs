/*
 * A Regex subclass that matches whole strings against simple wildcards, where * stands for any run
 * of characters and ? for exactly one.
 */
namespace PrivaNex.Civil3D.Styles.FindReplace
{
	using System;
	using System.Text.RegularExpressions;

	internal class Wildcard : Regex
	{
		internal Wildcard(string pattern) : base(WildcardToRegex(pattern))
		{
		}

		internal Wildcard(string pattern, RegexOptions options) : base(WildcardToRegex(pattern), options)
		{
		}

		internal static string WildcardToRegex(string pattern)
		{
			// "C-*" becomes "^C-.*$". All other characters are escaped, so they match literally.
			return "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
		}
	}
}
