// Stand-in for the CN Controls joystick asset: the axes of the on-screen joystick, as the host holds it.
namespace CnControls
{
	public static class CnInputManager
	{
		internal static float horizontal, vertical;

		public static float GetAxis(string axisName)
		{
			return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0f;
		}
	}
}
