/*
 * When destroyed, calls EducationNode.Instance.OnDestroy if that instance exists.
 */
using League;
using UnityEngine;
using EducationUI;

public class PretreatEducationController : MonoBehaviour
{
    void OnDestroy()
    {
        if (EducationUI.EducationNode.Instance != null)
        {
            EducationUI.EducationNode.Instance.OnDestroy();
        }
    }
}
