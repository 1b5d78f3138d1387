public static partial class NET
{
	/// <summary>
	/// Result codes shared by the replies. SUCC is the constant zero, so it compares with the
	/// RESULT enum of any reply, whose success value is 0.
	/// </summary>
	public static class RESULT_CODE
	{
		public const int SUCC = 0;
	}
}
