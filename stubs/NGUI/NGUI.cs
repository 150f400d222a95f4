// Stand-in for NGUI, the UI plug-in: the widget state that the scripts set and read. Nothing is
// drawn; the start's `show` prints it.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    /// <summary>0 to 1, the colour's alpha.</summary>
    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>Nothing springs here: no panel is dragged, so there is no spring to stop.</summary>
    public void DisableSpring()
    {
    }
}
