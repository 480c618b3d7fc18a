// Stand-in namespaces: LitJson and UnityStandardAssets.CrossPlatformInput are imported by this project's scripts
// (SubPanelPosition.cs, JoystickNew.cs) but nothing from them is used, so empty namespaces satisfy the imports.
namespace LitJson { }
namespace UnityStandardAssets.CrossPlatformInput { }
