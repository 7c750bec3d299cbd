namespace ChartboostSDK
{
	// error to display if the user tries to click on something
	public enum CBClickError
	{
		/// <summary>
		/// Implicit values from 0, so declaration order sets each code.
		/// </summary>
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	};
}
