/*
 * Owns every unit of the education scene, in one list per UnitGroup. mainNode must be set before
 * preloadUnit runs. preloadUnit creates one table, a plate for each plate data and a food for each
 * food data. update ticks every unit, then deletes the units flagged deleteLater, so a flag set
 * during the tick takes effect in the same frame. Food and gourmet creation takes the first
 * unlocked empty plate and returns false when there is none. stop deletes all units and drops
 * mainNode.
 */
using UnityEngine;
using System.Collections.Generic;
using EducationUI;

public class UnitManager
{
    private ExtendList<Unit>[] _units;

    public EducationNode mainNode;

    public UnitManager()
    {
        // The array index equals the UnitGroup constant. For example, _units[2] holds food.
        this._units = new ExtendList<Unit>[UnitGroup.Max];
        for (int i = 0; i < UnitGroup.Max; i++)
        {
            this._units[i] = new ExtendList<Unit>();
        }
    }

    public void preloadUnit()
    {
        // The table is created first with null parameters. The table property reads its element 0,
        // so it throws until this has run.
        this.createUnit(UnitGroup.Table, null);

        foreach(var item in this.mainNode.mainData.getPlateDatas())
        {
            this.createUnit(UnitGroup.Plate, new Dictionary<string, object>
            {
                { "data", item },
            });
        }

        foreach (var item in this.mainNode.mainData.getFoodDatas())
        {
            this.createFoodByData(item);
        }
    }

    public void stop()
    {
        this.deleteAllUnits();
        this.mainNode = null;
    }

    public Unit table
    {
        get
        {
            return this._units[UnitGroup.Table][0];
        }
    }

    public Plate[] plates
    {
        get
        {
            // Each unit is cast to Plate, so a unit of another type in this group throws an
            // InvalidCastException.
            return System.Array.ConvertAll(this._units[UnitGroup.Plate].ToArray, unit => (Plate)unit);
        }
    }

    public Food[] foods
    {
        get
        {
            return System.Array.ConvertAll(this._units[UnitGroup.Food].ToArray, unit => (Food)unit);
        }
    }

    public void update(float dt)
    {
        // The first pass ticks the groups in index order: table, plate, food, gourmet.
        foreach (ExtendList<Unit> value in this._units)
        {
            foreach (Unit unit in value.ToArray)
            {
                unit.update(dt);
            }
        }
        
        foreach (ExtendList<Unit> value in this._units)
        {
            bool needDelete = false;
            // The second pass calls deleteNow on each flagged unit, then removes the flagged units
            // with one RemoveAll. RemoveAll runs only when at least one unit was flagged.
            foreach (Unit unit in value.ToArray)
            {
                if (unit.deleteLater)
                {
                    unit.deleteNow();
                    needDelete = true;
                }
            }
            if (needDelete)
            {
                value.RemoveAll(delegate (Unit x)
                {
                    return x.deleteLater;
                });
            }
        }
    }

    public void deleteAllUnits()
    {
        // Deletes groups from the last index down: gourmet, food, plate, then table.
        for (int i = this._units.Length - 1; i >= 0; i--)
        {
            ExtendList<Unit> units = this._units[i];

            foreach (Unit unit in units.ToArray)
            {
                unit.deleteNow();
            }
            units.Clear();
        }
    }

    private Unit createUnit(int group, Dictionary<string, object> parameters)
    {
        Unit unit = Unit.getUnit(this.mainNode, UnitGroup.ClassNames[group], parameters);
        unit.group = group;

        this._units[group].Add(unit);

        return unit;
    }

    public void createFoodByData(FoodData data, bool byData = true)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>()
        {
             {"data", data },
             {"byData", byData },
        };
        createUnit(UnitGroup.Food, parameters);
    }

    public void createFoodById(int id, int source, Unit p)
    {
        // The new food data is registered in mainData before its unit exists. The unit receives
        // both the data and the chosen plate.
        FoodData data = this.mainNode.mainData.getNextFoodData(id, source);

        this.mainNode.mainData.addFood(data, source);

        Dictionary<string, object> parameters = new Dictionary<string, object>()
        {
             {"data", data },
             {"plate", p },
        };
        createUnit(UnitGroup.Food, parameters);
    }

    public void removeFood(Food food)
    {
        // The data is removed at once. The unit itself is deleted on the next update's deletion
        // pass.
        this.mainNode.mainData.removeFood(food.foodData);
        food.deleteLater = true;
    }

    /// <summary>
    /// Returns the first plate, in creation order, that has fillType None and status Unlock, or
    /// null if none qualifies.
    /// </summary>
    public Unit getUnusedPlate()
    {
        foreach(Unit it in this.plates)
        {
            Plate p = it as Plate;
            if ((p.fillType == PlateFillType.None) && ((p.plateStatus == PlateStatus.Unlock)))
            {
                return p;
            }
        }
        return null;
    }
    /// <summary>
    /// True exactly when getUnusedPlate would return null, which includes the case of no plates at
    /// all.
    /// </summary>
    public bool getPlateFull()
    {
        foreach (Unit it in this.plates)
        {
            Plate p = it as Plate;
            if ((p.fillType == PlateFillType.None) && ((p.plateStatus == PlateStatus.Unlock)))
            {
                return false;
            }
        }

        return true;
    }

    public bool createFoodByReward(int id, int source = FoodSource.Reward, bool record = true)
    {
        Unit p = this.getUnusedPlate();
        if (p == null)
        {
            // With no free plate and record set, the food id is stored through addFoodProduce
            // instead of being created. The method still returns false.
            if (record)
            {
                this.mainNode.mainData.addFoodProduce(id, source);
            }
            return false;
        }

        this.createFoodById(id, source, p);

        return true;
    }

    /// <summary>
    /// Unlike createFoodByReward, records nothing when no plate is free.
    /// </summary>
    public bool createFoodByOperate(int id, int source)
    {
        Unit p = this.getUnusedPlate();
        if (p == null)
        {
            return false;
        }

        this.createFoodById(id, source, p);

        return true;
    }

    public bool createGourmet(GourmetConfig gourmetConfig)
    {
        Unit p = this.getUnusedPlate();
        if (p == null)
        {
            return false;
        }

        // The gourmet unit receives its config and the chosen plate.
        this.createUnit(UnitGroup.Gourmet, new Dictionary<string, object>
        {
            { "gourmetConfig", gourmetConfig },
              {"plate", p },
        });

        return true;
    }
}
