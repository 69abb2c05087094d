// Stand-in for the NGUI interface kit: what the scripts call, holding state, drawing nothing.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public UIRect parent
    {
        get { return transform.parent == null ? null : transform.parent.GetComponent<UIRect>(); }
    }
}

public class UITexture : UIRect
{
    public Texture mainTexture;

    /// <summary>
    /// Does nothing here; in NGUI it resizes the widget to its texture's size.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

public class UIPanel : UIRect
{
    public Texture2D clipTexture;
    public float alpha = 1;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIWrapContent : MonoBehaviour
{
}

public class UITweener : MonoBehaviour
{
    public bool playingForward = true;

    public void PlayForward()
    {
        enabled = true;
        playingForward = true;
    }

    public void PlayReverse()
    {
        enabled = true;
        playingForward = false;
    }
}

public class TweenScale : UITweener
{
}

public class TweenPosition : UITweener
{
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to;

    /// <summary>
    /// Ignores duration and changes no alpha over time, unlike NGUI.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        tween.from = go.GetComponent<UIPanel>().alpha;
        tween.to = alpha;
        tween.PlayForward();
        return tween;
    }
}

public static class NGUITools
{
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0)
        {
            Object.DestroyImmediate(t.GetChild(0).gameObject);
        }
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = Object.Instantiate(prefab) as GameObject;
        child.transform.parent = parent.transform;
        return child;
    }
}
