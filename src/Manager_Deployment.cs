/*
 * At startup, stops the screen from sleeping and calls Mac_HideMenuBar.HideTitleBar; Update does
 * nothing.
 */
using UnityEngine;

public class Manager_Deployment : MonoBehaviour
{
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Mac_HideMenuBar.HideTitleBar();
    }

    void Update()
    {
    }
}
