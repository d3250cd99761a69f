/*
 * Gives UI-callable methods that call native ShowTitleBar and HideTitleBar from the libTitlebar
 * plugin, ignoring the returned codes.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class Mac_HideMenuBar : MonoBehaviour
{
    [DllImport("libTitlebar")]
    public static extern int ShowTitleBar();

    [DllImport("libTitlebar")]
    public static extern int HideTitleBar();

    public void OnShowTitleBar()
    {
        Mac_HideMenuBar.ShowTitleBar();
    }

    public void OnHideTitleBar()
    {
        Mac_HideMenuBar.HideTitleBar();
    }
}
