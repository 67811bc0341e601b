/*
 * Behaviour whose Awake, Start and OnDestroy handlers are all empty.
 */
using UnityEngine;
using GameLib.NotificationCenter;
using FairyGUI;

public class TransitionController : MonoBehaviour
{
    

    void OnDestroy()
    {
    }

    void Awake()
    {

    }
    
    void Start()
    {
        
    }

}
