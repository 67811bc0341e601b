/*
 * Loads the cost table from a protobuf file and looks up entries by cost id. Results come back as
 * the whole config, its first cost, or its cost list, either as the protobuf field or as a List.
 * Lookups need OnLoadConfig to have run, since _configRoot is set only there.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;

public sealed class CostDataHandler : ConfigHandler<CostDataHandler> {

    private CostConfigRoot _configRoot;
    protected override void OnInit() {
        isProtobuf = true;
        _configRelativeURL = "cost.bytes";
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset) {
        base.OnLoadConfig(textAsset);

        _configRoot = CostConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    public CostConfig GetCostConfig(int costId) {
        return _configRoot.Config[costId];
    }

    public ObjectKeyCount GetFirstCost(int costId) {
        return GetCostConfig(costId).FirstCost;
    }

    public RepeatedField<ObjectKeyCount> GetCostRepeatField(int costId) {
        return GetCostConfig(costId).List;
    }

    public List<ObjectKeyCount> GetCostList(int costId) {
        return GetCostRepeatField(costId).toList();
    }
}
