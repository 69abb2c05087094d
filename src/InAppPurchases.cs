using UnityEngine;

/// <summary>
/// The locked item that the unlock pop-up offers.
/// </summary>
public class InAppPurchases
{
    public Item itemToUnlock;
    public string itemToUnlockText;
    public Texture itemToUnlockTexture;
}
