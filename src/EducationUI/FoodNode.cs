/*
 * Shows one food item with its level label. The CreateInstance that takes data first records
 * createTipsSa. It then calls createExtraParts, which can build a looping tips skeleton in
 * tipsGraph that starts hidden, and last fills the loader and label through updateByUIData. The
 * parameterless CreateInstance only creates the object and does none of these steps.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;

namespace EducationUI
{
	/// <summary>
	/// Food node.
	/// </summary>
	public class FoodNode : GComponent
	{
		/// <summary>
		/// Must be set before createExtraParts runs; it only decides whether the tips skeleton is
		/// built.
		/// </summary>
		public bool createTipsSa;

		public Controller status;
		public GGraph backGraph;
		public GLoader loader;
		public FoodLevelNode levelNode;
		public GImage iningFoodNode;
		public GGraph tipsGraph;

		public const string URL = "ui://i5c3g3lspekttadiua";

		public static FoodNode CreateInstance(FoodUIData uiData, bool createTipsSa = false)
		{
			var node = UIPackage.CreateObject("EducationUI", "FoodNode") as FoodNode;
			node.createTipsSa = createTipsSa;
			node.createExtraParts();
			node.updateByUIData(uiData);
			return node;
		}

		public static FoodNode CreateInstance()
		{
			return UIPackage.CreateObject("EducationUI", "FoodNode") as FoodNode;
		}

		private void createExtraParts()
		{
			if (createTipsSa)
			{
                SkeletonAnimation tipsSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_407", 2f, tipsGraph);
                tipsSa.setAnimation("ui1", true);
				// The tips animation is built and looping but starts hidden; nothing in this class
				// shows it again.
				tipsGraph.visible = false;


			}
		}

		override public void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Bound by child index, so the package layout must keep the order: back graph, loader,
			// level node, image, tips graph.
			status = GetControllerAt(0);
			backGraph = (GGraph)GetChildAt(0);
			loader = (GLoader)GetChildAt(1);
			levelNode = (FoodLevelNode)GetChildAt(2);
			iningFoodNode = (GImage)GetChildAt(3);
			tipsGraph = (GGraph)GetChildAt(4);
		}

		public void updateByUIData(FoodUIData uiData)
		{
			// The label shows the data's idString, and the loader shows the config's full URL.
			levelNode.levelLabel.text = uiData.idString;
			loader.url = uiData.objectConfig.FullUrl;
		}

	}
}
