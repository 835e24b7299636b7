// The values that the Android activity reports to Service.
public static class GlobalValue
{
	public static int VideoAppear;

	public static int CommentAppear;

	public static int GetNoTest_BL;

	public static int GetShowAdsLevel;

	public static int UITpyeAppear;

	public static int[] TheRecordNumber;
}
