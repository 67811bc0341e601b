/*
 * BindAll registers no extensions, so this package's items load as plain FairyGUI types.
 */
using UnityEngine;
using FairyGUI;
namespace BattleOverBgUI
{
    public class BattleOverBgUIBinder
    {
        public static void BindAll()
        {
        }
    }
}
