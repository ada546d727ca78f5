namespace PrivaNex.Civil3D.Styles.FindReplace.Records
{
	/// <summary>
	/// Static class for holding error strings that need to escape 
	/// the "using" statement.  Otherwise, they get properly disposed,
	/// when we want the error message to be returned.
	/// </summary>
	public static class Error
	{
		/// <summary>
		/// Gets or sets the style name.
		/// </summary>
		/// <value>
		/// The name of the style.
		/// </value>
		public static string StyleName { get; set; }
	}
}
