/*
 * Holds the data for one right-panel button. The button is either a fixed one identified by a
 * RightButtionId constant, or a gourmet button whose id is Gourmet plus the gourmet config id,
 * with its object config looked up by name.
 */
using static EducationUI.RightPanelNode;
using UnityEngine;
using SimpleJSON;
using Facebook.Unity;
using GameLib.NotificationCenter;
using Tacticsoft;
using FairyGUI;
using FairyGUI.Utils;
using EducationUI;

public class RightButtionId {

	public const int VIP = 1;
	public const int Rank = 2;
	public const int Achievement = 3;
	public const int Gourmet = 1000;
	
}

public class RightButtonUIData
{
	private EducationData mainData;

	public int id;
	public string idString;
	public string name;
	public string desc;

	public GourmetConfig gourmetConfig;
	public ObjectConfig objectConfig;

	public bool isPlayedAni = false;

	public bool RemoveStatus = false;

	public RightButtonUIData(int id,EducationData mainData)
	{
		this.mainData = mainData;
		this.id = id;
		this.idString = this.id.ToString();
		this.gourmetConfig = null;
	}

	public RightButtonUIData(GourmetConfig gourmetConfig,EducationData mainData)
	{
		this.mainData = mainData;
		this.gourmetConfig = gourmetConfig;
		// For example, gourmet config 7 gives id 1007 and idString "1007"; gourmet ids with a
		// non-negative config id stay at 1000 or above.
		this.id = RightButtionId.Gourmet + gourmetConfig.id;
		this.idString = id.ToString();

		// The lookup key is "gourmet" followed by the id, for example "gourmet7".
		objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("gourmet"+gourmetConfig.id);
	}
}
