namespace WelroRix.Maths
{
	/// <summary>
	/// Small maths helpers.
	/// </summary>
	public static class MathHelper
	{
		/// <summary>
		/// Whether bit <paramref name="_iBit"/> (0 to 31) of <paramref name="_iValue"/> is set.
		/// </summary>
		public static bool bBitSet(int _iValue, int _iBit)
		{
			return (_iValue & (1 << _iBit)) != 0;
		}
	}
}
