using UnityEngine;

/// <summary>
/// The isolated finger scene, where one nail is decorated. It hands its nail, pattern and gems to
/// GameManager for PlaceDecoratedNails.
/// </summary>
public class IsolatedFingerScene : MonoBehaviour
{
    public UITexture nail;
    public UITexture pattren;
    public Transform gemContainerParent;

    void ChangeGemContainerParent(Transform gemContainer)
    {
        gemContainer.parent = gemContainerParent;
    }

    void ApplyPattren()
    {
        pattren.mainTexture = Singleton<GameManager>.Instance.unDecoratedPattren;
        Singleton<GameManager>.Instance.decoratedNail = nail;
        Singleton<GameManager>.Instance.decoratedPattren = pattren;
        // A nail opened without gems hands none.
        Singleton<GameManager>.Instance.decoratedGems = gemContainerParent.childCount > 0 ? gemContainerParent.GetChild(0) : null;
    }
}
