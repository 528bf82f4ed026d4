// Stand-in for NGUI's UIPanel, UIRoot, UIDragScrollView and UIPlaySound, used only as component types (the UI kit is not available here).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UIPlaySound : MonoBehaviour
{
}
