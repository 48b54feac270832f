/*
 * Switches between full screen and windowed mode by setting Screen.fullScreen.
 */
using UnityEngine;
namespace MyTools.Option
{
    public class WindowModeChanger : MonoBehaviour
    {
        public void FullScreenMode() => Screen.fullScreen = true;
        public void WindowMode() => Screen.fullScreen = false;
    }
}
