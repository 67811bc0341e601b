/*
 * Shop popup with a food tab and a chef tab that share one virtual GList. _type decides both the
 * cell resource (itemProvider) and how a cell is filled (itemListRenderer), so the two must agree.
 * Switching tabs through the status controller saves the scroll position of the tab being left,
 * then sets ShopType, which reloads the list only when the type really changes. The food tab's
 * position is also kept in Global, keyed by the current event config, so it lasts across openings.
 * The chef list has one extra last row for a Facebook cell.
 */
using UnityEngine;
using FairyGUI;
using EducationUI;
using ShopUI;
using CommonUI;

public class ShopWindow : PopupWindow<ShopMainNode>
{
    public EducationNode educationNode;
    public EducationData educationData;

    private const string FoodTabName = "food";

    private BaseUISource _uiSource;

    private GList _foodListNode;

    private ShopMenuType _type;

    public ShopWindow(ShopMenuType type = ShopMenuType.Food) : base()
    {
        this._uiSource = new BaseUISource(true, new string[] { "ShopUI" });
        AddUISource(this._uiSource);

        this.PackageName = "ShopUI";
        this.ResourceName = "ShopMainNode";

        this.windowAniType = WindowAniType.Normal;

        this._type = type;

        this.educationNode = EducationNode.Instance;
        this.educationData = this.educationNode.mainData;
    }

    /// <summary>
    /// The setter does nothing for an unchanged value, which is why OnInit calls reloadList itself
    /// after assigning the same type.
    /// </summary>
    private ShopMenuType ShopType
    {
        get
        {
            return this._type;
        }
        set
        {
            if (this._type == value) return;
            this._type = value;

            this.reloadList();
        }
    }

    private ChefData[] _chefList;

    /// <summary>
    /// Remembered scroll positions: _posy1 for the food list, _posy2 for the chef list. _posy2
    /// starts at 0.
    /// </summary>
    private float _posy1;
    private float _posy2;

	public int PlayAdFoodId=0;

    public override void Dispose()
    {
        // Unhooks the chef event and the scroll handler before the package is unloaded and the
        // data references are cleared.
        this.educationData.unlockChefEvent -= this.onUnlockChefEvent;
        this._foodListNode.scrollPane.onScroll.Remove(this.onScrollEvent);
        this._uiSource.RemovePackage();
        this.educationNode = null;
        this.educationData = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit(); 
		this.PlayAdFoodId = 0;

        this.educationData.unlockChefEvent += this.onUnlockChefEvent;
        this._mainNode.mainNode.status.onChanged.Add(this.onChangeStatus);

        this._foodListNode = this._mainNode.mainNode.list;
        this._foodListNode.itemRenderer = this.itemListRenderer;
        this._foodListNode.itemProvider = this.itemProvider;
        this._foodListNode.scrollItemToViewOnClick = false;
        this._foodListNode.scrollPane.onScroll.Add(this.onScrollEvent);
        // Virtual mode is switched on after the renderer and provider are set, so items are
        // created only as they scroll into view.
        this._foodListNode.SetVirtual();

        this.ShopType = this._type;
        this.reloadList();

        // Picks the "event" page and shows the event name during an event, and otherwise the
        // "main" page.
        if (this.educationData.currentEventData.isEvent)
        {
            this._mainNode.mainNode.eventType.selectedPage = "event";
            this._mainNode.mainNode.eventTitleLabel.text = this.educationData.currentEventData.uiData.name;

        }
        else
        {
            this._mainNode.mainNode.eventType.selectedPage = "main";
        }
    }

    private void onScrollEvent()
    {
        // Only the food tab's position is saved, under the current event config's key.
        if (this._type == ShopMenuType.Food)
        {
            Global.Instance.UpdateShopPosY(this.educationData.currentEventData.config.Key, this._foodListNode.scrollPane.posY);
        }
    }

    private void reloadList()
    {
        if (this._type == ShopMenuType.Food)
        {

            this.reloadFoodList();
        }
        else
        {
            this.reloadChefList();
        }
    }


    private void reloadFoodList()
    {
        // One row per food id. The renderer passes index + 1, so maxId 5 shows foods 1 to 5.
        this._foodListNode.numItems = this.educationData.maxId;

        // Restores the food scroll position saved for this event key.
        this._posy1 = DictionaryConvert.floatValue(Global.Instance.ShopWindowFoodPosYDic, this.educationData.currentEventData.config.Key);

        this._foodListNode.scrollPane.SetPosY(this._posy1);

    }

    private void reloadChefList()
    {
        this._chefList = this.educationData.getChefDatas();
        // The extra row is the Facebook cell. E.g. 3 chefs give 4 items, and index 3 renders
        // ReloadFacebookData.
        this._foodListNode.numItems = this._chefList.Length + 1;
        this._foodListNode.scrollPane.SetPosY(this._posy2);
    }

    private void onChangeStatus()
    {
        if (this._mainNode.mainNode.status.selectedPage == "food")
        {
            // posY is read before ShopType reloads the list, so it still belongs to the tab being
            // left.
            this._posy2 = this._foodListNode.scrollPane.posY;
            this.ShopType = ShopMenuType.Food;
        }
        else
        {
            this._posy1 = this._foodListNode.scrollPane.posY;
            this.ShopType = ShopMenuType.Chef;
        }
    }

    protected override void MiddleShowAnimationHook()
    {
        base.MiddleShowAnimationHook();
        this._mainNode.mainNode.showAni.Play();
    }

    /// <summary>
    /// These two resources must match the FoodCellNode and ChefCellNode casts in itemListRenderer
    /// for the same _type.
    /// </summary>
    private string itemProvider(int index)
    {
        if (this._type == ShopMenuType.Food)
            return "ui://5l51tv0dl6xw6";
        return "ui://5l51tv0dqs2wa";

    }

    private void itemListRenderer(int index, GObject obj)
    {
        if (this._type == ShopMenuType.Food)
        {
            FoodCellNode node = (FoodCellNode)(obj);
            // Food ids start at 1, so the row index is shifted by one.
            node.reload(index + 1, educationData);

			node.Window = this;
        }
        else
        {
            ChefCellNode node = (ChefCellNode)(obj);
            // The last index is the Facebook row that reloadChefList appended.
            if (index == this._foodListNode.numItems - 1)
            {
                node.ReloadFacebookData();
            }
            else
            {
                node.ReloadData(this._chefList[index]);
            }
        }

    }

    /// <summary>
    /// Refreshes the chef list only while the chef tab is shown. The food tab picks up changes on
    /// its next reload.
    /// </summary>
    private void onUnlockChefEvent()
    {
        if (this._type == ShopMenuType.Chef)
            this.reloadChefList();
    }

    public override void CloseBtnEvent()
    {
        base.CloseBtnEvent();
    }
}
