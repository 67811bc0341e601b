/*
 * Per-unit data holder with no fields. Unit calls clear during teardown, and it has no effect.
 */
using UnityEngine;

public class UnitOtherData
{
    public UnitOtherData() { }

    public void clear()
    {

    }

}
