using UnityEngine;

/// <summary>
/// A washing screen item. Once the player has used it on the hand, washing goes to the next tool.
/// </summary>
public class WashingScreenItem : MonoBehaviour
{
    public HandWashPanel washPanel;

    public void UsedOnHand()
    {
        Singleton<GameManager>.Instance.washingTableSequence++;
        washPanel.EnableNextItem();
    }
}
