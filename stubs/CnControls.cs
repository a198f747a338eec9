// Stand-in for CnControls' on-screen joystick and buttons: reads what the host set from typed input
// (Host.SetAxis, Host.HoldButton, Host.ReleaseButton); a press is "down" for one frame.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            return Host.axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButton(string buttonName) { return Host.heldButtons.Contains(buttonName); }

        public static bool GetButtonDown(string buttonName) { return Host.downButtons.Contains(buttonName); }
    }
}
