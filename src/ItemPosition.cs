namespace CurveMenuPanel
{
	/// <summary>
	/// One slot's look as CurveMenuPanel.getPosition computes it: scale, angle in degrees, offset,
	/// opacity and Y tilt in degrees.
	/// </summary>
	public class ItemPosition
	{
		public double s;
		public double r;
		public double x;
		public double y;
		public double a;
		public double ry;
	}
}
