namespace EducationUI
{
	/// <summary>
	/// g object stack
	/// </summary>
	class GObjectStack
	{

		//食物节点
		public static int FoodNode;
		//食物循环节点
		public static int FoodCircleNode = 1;


		//最大值
		public static int Max = 2;

		/// <summary>
		/// FoodNode defaults to 0 and FoodCircleNode is 1, so both indices fall below Max.
		/// </summary>
		public GObjectStack()
		{

		}
	}
}
