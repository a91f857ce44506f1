namespace WelroRix.Extensions
{
	/// <summary>
	/// Helpers for flag enums given as their int values.
	/// </summary>
	public static class EnumHelper
	{
		/// <summary>
		/// Whether <paramref name="_iValue"/> holds all of the bits of <paramref name="_iFlag"/>.
		/// </summary>
		public static bool bHasFlag(int _iValue, int _iFlag)
		{
			return (_iValue & _iFlag) == _iFlag;
		}
	}
}
