// The values that the Android activity reports to Service.
public static class GlobalValue
{
	public static int VideoAppear;

	public static int CommentAppear;

	public static int GetNoTest_BL;

	public static int GetShowAdsLevel;

	public static int UITypeAppear;

	public static int[] TheRecordNumber;
}
