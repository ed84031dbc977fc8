/*
 * Empty marker component that GuiPanel requires on the same GameObject.
 */
using UnityEngine;

public class GuiPanelControl : MonoBehaviour
{
}
