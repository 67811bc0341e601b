/*
 * Names the four sides of the table circle in order Left, Top, Right, Bottom (0 to 3). Each side
 * has a unit step vector and a rotation angle. Table.getNextCirclePosition adds 1 modulo 4 to go
 * from one side to the next.
 */
using UnityEngine;

public static class TableCircle
{
	public const int Left = 0;
	public const int Top = 1;
	public const int Right = 2;
	public const int Bottom = 3;

	/// <summary>
	/// Screen y grows downward, so Left moves up, Top moves right, Right moves down and Bottom
	/// moves left.
	/// </summary>
	private static Vector2 LeftSpeedRate = new Vector2(0, -1);
	private static Vector2 TopSpeedRate = new Vector2(1, 0);
	private static Vector2 RightSpeedRate = new Vector2(0, 1);
	private static Vector2 BottomSpeedRate = new Vector2(-1, 0);

	public static Vector2 getSpeedRate(int direction)
	{
		switch(direction)
		{
			case Left:
				return LeftSpeedRate;
			case Top:
				return TopSpeedRate;
			case Right:
				return RightSpeedRate;
			case Bottom:
				return BottomSpeedRate;
		};
		// Any value outside 0 to 3 gives a zero step, so movement on that side stops.
		return Vector2.zero;
	}



	/// <summary>
	/// Rotation in degrees for a direction, for example Top gives -270. Unknown directions give 0.
	/// </summary>
	public static int getDirectRotation(int direction)
	{
		switch(direction)
		{
			case Left:
				return 0;
			case Top:
				return -270;
			case Right:
				return -180;
			case Bottom:
				return -90;
		};
		return 0;
	}
}
