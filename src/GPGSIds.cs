/// <summary>
/// Holds fifty string constants, one for each achievement, keyed by two numbers N_M, with N from 1
/// to 10 and M from 1 to 5. Each value repeats those numbers after ACHIEVEMENT_ID_. The order of
/// declaration is mixed but carries no meaning, since users refer to the constants by name. Being
/// const, each value is copied into the code that uses it when that code is built, so changing a
/// value needs those users rebuilt.
/// </summary>
public static class GPGSIds 
{
	/// <summary>
	/// Group 5 is split: 5_4 and 5_5 sit here, while 5_1 to 5_3 close the class.
	/// </summary>
	public const string achievement5_4 = "ACHIEVEMENT_ID_5_4"; 
	public const string achievement5_5 = "ACHIEVEMENT_ID_5_5"; 
	public const string achievement4_1 = "ACHIEVEMENT_ID_4_1"; 
	public const string achievement4_2 = "ACHIEVEMENT_ID_4_2"; 
	public const string achievement4_3 = "ACHIEVEMENT_ID_4_3"; 
	public const string achievement4_4 = "ACHIEVEMENT_ID_4_4"; 
	public const string achievement4_5 = "ACHIEVEMENT_ID_4_5"; 
	public const string achievement9_1 = "ACHIEVEMENT_ID_9_1"; 
	public const string achievement9_2 = "ACHIEVEMENT_ID_9_2"; 
	public const string achievement9_3 = "ACHIEVEMENT_ID_9_3"; 
	public const string achievement9_4 = "ACHIEVEMENT_ID_9_4"; 
	public const string achievement9_5 = "ACHIEVEMENT_ID_9_5"; 
	/// <summary>
	/// Group 10 is listed as 3, 4, 1, 2, with 10_5 further down after group 3.
	/// </summary>
	public const string achievement10_3 = "ACHIEVEMENT_ID_10_3"; 
	public const string achievement10_4 = "ACHIEVEMENT_ID_10_4"; 
	public const string achievement10_1 = "ACHIEVEMENT_ID_10_1"; 
	public const string achievement10_2 = "ACHIEVEMENT_ID_10_2"; 
	public const string achievement3_1 = "ACHIEVEMENT_ID_3_1"; 
	public const string achievement3_2 = "ACHIEVEMENT_ID_3_2"; 
	public const string achievement3_3 = "ACHIEVEMENT_ID_3_3"; 
	public const string achievement3_4 = "ACHIEVEMENT_ID_3_4"; 
	public const string achievement3_5 = "ACHIEVEMENT_ID_3_5"; 
	/// <summary>
	/// This is the last member of group 10, and with it no group lacks a number.
	/// </summary>
	public const string achievement10_5 = "ACHIEVEMENT_ID_10_5"; 
	public const string achievement8_1 = "ACHIEVEMENT_ID_8_1"; 
	public const string achievement8_2 = "ACHIEVEMENT_ID_8_2"; 
	public const string achievement8_3 = "ACHIEVEMENT_ID_8_3"; 
	public const string achievement8_4 = "ACHIEVEMENT_ID_8_4"; 
	public const string achievement8_5 = "ACHIEVEMENT_ID_8_5"; 
	public const string achievement2_1 = "ACHIEVEMENT_ID_2_1"; 
	public const string achievement2_2 = "ACHIEVEMENT_ID_2_2"; 
	public const string achievement2_3 = "ACHIEVEMENT_ID_2_3"; 
	public const string achievement2_4 = "ACHIEVEMENT_ID_2_4"; 
	public const string achievement2_5 = "ACHIEVEMENT_ID_2_5"; 
	public const string achievement7_1 = "ACHIEVEMENT_ID_7_1"; 
	public const string achievement7_2 = "ACHIEVEMENT_ID_7_2"; 
	public const string achievement7_3 = "ACHIEVEMENT_ID_7_3"; 
	public const string achievement7_4 = "ACHIEVEMENT_ID_7_4"; 
	public const string achievement7_5 = "ACHIEVEMENT_ID_7_5"; 
	public const string achievement1_1 = "ACHIEVEMENT_ID_1_1"; 
	public const string achievement1_2 = "ACHIEVEMENT_ID_1_2"; 
	public const string achievement1_3 = "ACHIEVEMENT_ID_1_3"; 
	public const string achievement1_4 = "ACHIEVEMENT_ID_1_4"; 
	public const string achievement1_5 = "ACHIEVEMENT_ID_1_5"; 
	public const string achievement6_1 = "ACHIEVEMENT_ID_6_1"; 
	public const string achievement6_2 = "ACHIEVEMENT_ID_6_2"; 
	public const string achievement6_3 = "ACHIEVEMENT_ID_6_3"; 
	public const string achievement6_4 = "ACHIEVEMENT_ID_6_4"; 
	public const string achievement6_5 = "ACHIEVEMENT_ID_6_5"; 
	/// <summary>
	/// These are the remaining members of group 5, which complete it together with 5_4 and 5_5 at
	/// the top.
	/// </summary>
	public const string achievement5_1 = "ACHIEVEMENT_ID_5_1"; 
	public const string achievement5_2 = "ACHIEVEMENT_ID_5_2"; 
	public const string achievement5_3 = "ACHIEVEMENT_ID_5_3"; 
}
