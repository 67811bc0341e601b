/*
 * Shows a food image sitting on a plate over a looping Spine circle animation. ConstructFromXML
 * binds the controller and three children by index. The code after base.ConstructFromResource then
 * relies on them: it builds the skeleton inside backGraph, places foodNode and plateNode at the
 * skeleton's "food" bone, and turns off touch. updateByUIData sets the food image URL and switches
 * nodeStatus to Food, which drives the status controller. speedup swaps the skeleton between its
 * "ui1" and "ui2" loops.
 */
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;

namespace EducationUI
{
	/// <summary>
	/// Food circle node.
	/// </summary>
	public class FoodCircleNode : GComponent
	{
		/// <summary>
		/// Backing value for nodeStatus, compared in the setter so the controller is only written
		/// on a real change.
		/// </summary>
		private FoodCircleNodeStatus _nodeStatus;

		private bool _speedup;
        
        public float speed;

		public int direction; //方向


        private Bone _foodBone;

		private SkeletonAnimation _circleSa;

		public Controller status;
		public GGraph backGraph;
		public GImage plateNode;
		public GLoader foodNode;

		public const string URL = "ui://i5c3g3lsplnctadiwh";

		public FoodCircleNodeStatus nodeStatus
		{
            get { return _nodeStatus; }
            set
            {
                // Setting the same status again returns early, so the controller page is only
                // touched on a transition.
                if (_nodeStatus == value)
                {
                    return;
                }

                _nodeStatus = value;

                if (_nodeStatus == FoodCircleNodeStatus.Food)
                {
                    // Food maps to controller page 0, and every other status maps to page 1.
                    status.selectedIndex = 0;
                }
                else
                {
                    status.selectedIndex = 1;
                }
            }
        }

		/// <summary>
		/// Write-only; the early return keeps the looping track from restarting when the same value
		/// is set again.
		/// </summary>
		public bool speedup
		{
			set
			{
				if (_speedup == value)
				{
					return;
				}

				_speedup = value;

				// true sets the track to loop: "ui2" while sped up, "ui1" otherwise.
				_circleSa.setAnimation(_speedup ? "ui2" : "ui1", true);
			}
		}

		/// <summary>
		/// Creates the node and at once shows uiData's food image with the Food status.
		/// </summary>
		public static FoodCircleNode CreateInstance(FoodUIData uiData)
		{
			var node = UIPackage.CreateObject("EducationUI", "FoodCircleNode") as FoodCircleNode;
			node.updateByUIData(uiData);
			return node;
		}

		public static FoodCircleNode CreateInstance()
		{
			return UIPackage.CreateObject("EducationUI", "FoodCircleNode") as FoodCircleNode;
		}

		override public void ConstructFromResource()
		{
			base.ConstructFromResource();

            // Builds the circle skeleton inside backGraph and starts the normal-speed loop;
            // speedup later switches between this track and "ui2".
            _circleSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_404", 2f, backGraph);
            _circleSa.setAnimation("ui1", true);

			_foodBone = _circleSa.getBoneByName("food");
            
            // The bone's world position is offset by half the component size, and its Y is negated
            // to flip the skeleton's upward axis into the component's downward one. Example: width
            // 200, height 200 and bone at (10, 20) give (110, 80).
            foodNode.position = new UnityEngine.Vector2(_foodBone.WorldX + width * 0.5f, _foodBone.WorldY * -1 + height * 0.5f);
            // The plate takes the food's position so the food is drawn on the plate.
            plateNode.position = foodNode.position;
            // The node takes no touch input.
            touchable = false;
		}

		override public void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are bound by index, so the package layout must keep this order: 0 back
			// graph, 1 plate image, 2 food loader.
			status = GetControllerAt(0);
			backGraph = (GGraph)GetChildAt(0);
			plateNode = (GImage)GetChildAt(1);
			foodNode = (GLoader)GetChildAt(2);
		}


		public void updateByUIData(FoodUIData uiData)
		{
            foodNode.url = uiData.objectConfig.FullUrl;
            nodeStatus = FoodCircleNodeStatus.Food;
        }
	}
}
