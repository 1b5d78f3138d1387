/*
 * Gender codes: 0 female, 1 male, and 2 for all genders.
 */
using UnityEngine;

public static class GENDER
{
	public const int FEMALE    = 0;
	public const int MALE        = 1;
		public const int ALL            = 2;
}
