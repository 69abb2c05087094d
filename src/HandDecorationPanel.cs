/*
 * Drives the hand decoration screen. On Start it loads the chosen character's skin image and hides
 * the lock overlay on each unlocked nail, ring and background grid cell; after that, UI callbacks
 * apply the items the player picks. TableItemListner shows one of four sub-lists and records the
 * category. OnItemClicked then either applies an unlocked item or passes a locked one to
 * InAppPurchases and pushes the watch-video popup. Rings take two steps: OnItemClicked stores the
 * item path and FingerListner loads it onto the tapped finger. Nail painting goes out through
 * NailListner to the isolated finger scene and comes back through PlaceDecoratedNails, which reads
 * the results left on the GameManager singleton.
 */
using UnityEngine;
using System;

/// <summary>
/// Decoration screen. The field category holds the index chosen in TableItemListner (0 nails, 1 skin, 2
/// rings, 3 backgrounds), and OnItemClicked reads it to decide how an item is applied.
/// </summary>
public class HandDecorationPanel : BasePanel
{
    public Texture[] nailShapesTextures;
    public GameObject handTxt;
    public GameObject[]nailsInGrid;
    public GameObject[]skinsInGrid;
    public GameObject[]ringsInGrid;
    public GameObject[]backgroundsInGrid;
    public GameObject[] SubScrollViews;               
    public UITexture backGround;
    public UITexture[] screenTextures;
    public UITexture[] nailContainer;
    public UITexture[] shadowContainer;
    public UITexture[] highlightsContainer;
    public UITexture[] fingerContainer;    
    public GameObject guid;    
    int fingerNumber;   
    
    int category;
    string tempitemName;
    string tempParentName;

    public GameObject nailsGuid;

    public GameObject isolatedFingerScene;
    public GameObject CompletePanelThings;

    public UITexture[] NailTexture;
    public unitycoder_MobilePaint.MobilePaint nailPainter;
    public SetRenderQueue nailTextureRenderQueue;

    public UITexture[] PattrenTexture;

    GameObject placedGems;
    public GameObject[] gemParent;

    public UIPanel paintNailPanel;

    public GameObject[] itemsToTurnOff;
    public GameObject photoPanel;
    public GameObject nextBtn;
    
    public GameObject blackLayer;
    public GameObject visualCue1;
    public GameObject visualCue2;

    public GameObject subItemsGrid;


    /// <summary>
    /// The skin image path is "SkinShades/" plus characterIndex, so index 2 loads "SkinShades/2",
    /// and MakePixelPerfect resizes the widget to that texture. InitializeItems does not call
    /// InitializeSkinsArray, so skin lock overlays keep the state set in the scene.
    /// </summary>
    void Start()
    {
        handTxt.GetComponent<UITexture>().mainTexture = Resources.Load("SkinShades/" + Singleton<GameManager>.Instance.characterIndex) as Texture;
        handTxt.GetComponent<UITexture>().MakePixelPerfect();
        InitializeItems();
        Resources.UnloadUnusedAssets();
    }
    
    public void InitializeItems()
    {
        InitializeNailsArray();
        InitializeRingsArray();
        InitializeBackGroundsArray();
    }

    /// <summary>
    /// Pairs dictionary keys with grid cells by enumeration position, so the third key enumerated
    /// maps to nailsInGrid[2]. Child 0 of each cell is hidden when its entry is unlocked; locked
    /// cells keep their scene state. The grid array needs at least as many cells as the dictionary
    /// has keys, or the indexing throws.
    /// </summary>
    public void InitializeNailsArray()
    {
        int i = 0;

        foreach( string nailName in Singleton<GameManager>.Instance.nailsDictionary.Keys)
        {
            if (!Singleton<GameManager>.Instance.nailsDictionary[nailName].isLocked)
            {
                nailsInGrid[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            i++;
        }
    }

    /// <summary>
    /// Same position-based pairing as InitializeNailsArray, over skinShadesDictionary and
    /// skinsInGrid.
    /// </summary>
    public void InitializeSkinsArray()
    {
        int i = 0;

        foreach (string skinName in Singleton<GameManager>.Instance.skinShadesDictionary.Keys)
        {
            if (!Singleton<GameManager>.Instance.skinShadesDictionary[skinName].isLocked)
            {
                skinsInGrid[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            i++;
        }
    }

    /// <summary>
    /// Same position-based pairing as InitializeNailsArray, over RingsDictionary and ringsInGrid.
    /// </summary>
    public void InitializeRingsArray()
    {
        int i = 0;

        foreach (string ringName in Singleton<GameManager>.Instance.RingsDictionary.Keys)
        {
            if (!Singleton<GameManager>.Instance.RingsDictionary[ringName].isLocked)
            {
                ringsInGrid[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            i++;
        }

    }

    /// <summary>
    /// Same position-based pairing as InitializeNailsArray, over backgroundsDictionary and
    /// backgroundsInGrid.
    /// </summary>
    public void InitializeBackGroundsArray()
    {
        int i = 0;

        foreach (string backgroundName in Singleton<GameManager>.Instance.backgroundsDictionary.Keys)
        {
            if (!Singleton<GameManager>.Instance.backgroundsDictionary[backgroundName].isLocked)
            {
                backgroundsInGrid[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            i++;
        }
    }

    /// <summary>
    /// name must be a numeric string such as "2". A non-number makes int.Parse throw, and a value
    /// outside 0..3 throws when SubScrollViews is indexed. The loop assumes exactly four sub scroll
    /// views: with category 2 it shows view 2 and hides 0, 1 and 3. Choosing nails (0) also hides
    /// visualCue1.
    /// </summary>
    public void TableItemListner(string name)
    {
        subItemsGrid.SetActive(true);
         category =int.Parse(name);
        if (category == 0)
        {
            visualCue1.SetActive(false);
        }
        SubScrollViews[category].SetActive(true);
        for (int j = 0; j < 4; j++)
        {
            if (j != category)
            {
                SubScrollViews[j].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Branches on the category left by the last TableItemListner call. Items load from Resources
    /// at parentName + "/" + itemName, so parentName acts as a Resources folder. Dictionary lookups
    /// use the indexer, so an itemName missing from that category's dictionary throws
    /// KeyNotFoundException.
    /// </summary>
    public void OnItemClicked(string itemName,string parentName)
    {
        if (category == 0)
        {
            if (!Singleton<GameManager>.Instance.nailsDictionary[itemName].isLocked)
            {
                Texture2D tempTexture = Resources.Load<Texture2D>(parentName + "/" + itemName);

                // The chosen shape becomes the clip texture of the paint panel and of the parent
                // panel of each of the five nail containers, so one shape masks every nail.
                paintNailPanel.clipTexture = tempTexture;
                for (int j = 0; j < 5;j++ )
                {
                    nailContainer[j].parent.GetComponent<UIPanel>().clipTexture = tempTexture;

                    // After the first pass activates nailsGuid, later passes normally skip this
                    // block; visualCue2 is hidden at the same moment.
                    if (!nailsGuid.activeInHierarchy)
                    {
                        nailsGuid.SetActive(true);
                        visualCue2.SetActive(false);
                    }
                }
                
            }
            else
            {
                Singleton<InAppPurchases>.Instance.itemToUnlock= Singleton<GameManager>.Instance.nailsDictionary[itemName];
                Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.nailsDictionary[itemName].itemName;
                // The preview index comes from the item name after its first nine characters, so a
                // name whose tail is "4" uses nailShapesTextures[3]. Nail item names must
                // therefore end in a 1-based number after a nine-character prefix.
                Singleton<InAppPurchases>.Instance.itemToUnlockTexture = nailShapesTextures[int.Parse(itemName.Substring(9)) - 1];
                // Each locked branch fills itemToUnlock, its display name and a preview texture on
                // InAppPurchases before pushing WatchVideoPopUp.
                GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
            }
        }
        else if (category == 2)
        {

            if (!Singleton<GameManager>.Instance.RingsDictionary[itemName].isLocked)
            {
                // The ring is not applied here. The guide is shown, and the path parts are kept
                // for FingerListner.
                guid.SetActive(true);
                tempitemName = itemName;
                tempParentName = parentName;
            }
            else
            {
                Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.RingsDictionary[itemName];
                Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.RingsDictionary[itemName].itemName;
                Singleton<InAppPurchases>.Instance.itemToUnlockTexture = Resources.Load<Texture>(parentName + "/" + itemName);
                GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
            }

        }
        else
        {
            if (category == 1)
            {
                // Skin items are applied with no lock check. screenTextures[1] receives the
                // texture, and its asset name is saved as handimagename on GameManager.
                screenTextures[category].mainTexture = Resources.Load<Texture>(parentName + "/" + itemName);
                Singleton<GameManager>.Instance.handimagename = screenTextures[category].mainTexture.name;
                Debug.Log(Singleton<GameManager>.Instance.handimagename);
           }
            if (category == 3)
            {
                if (!Singleton<GameManager>.Instance.backgroundsDictionary[itemName].isLocked)
                {
                    // Backgrounds go to screenTextures[0], the same widget that RemoveBackground
                    // resets.
                    screenTextures[0].mainTexture = Resources.Load<Texture>(parentName + "/" + itemName);
                }
                else
                {
                    Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.backgroundsDictionary[itemName];
                    Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.backgroundsDictionary[itemName].itemName;
                    Singleton<InAppPurchases>.Instance.itemToUnlockTexture = Resources.Load<Texture>(parentName + "/" + itemName);
                    GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
                }
            }
        }        
    }

    /// <summary>
    /// Completes the ring step begun in OnItemClicked. fingerName is a numeric index into
    /// fingerContainer, and the ring path stored by the last ring click is loaded there.
    /// </summary>
    public void FingerListner(string fingerName)
    {        
        guid.SetActive(false);
        fingerNumber = int.Parse(fingerName);        
        fingerContainer[fingerNumber].mainTexture = Resources.Load<Texture>(tempParentName+ "/" + tempitemName);        
    }

    public void SetNailNumber(string nailNumber)
    {
        // previousTappedNail on GameManager is the index that PlaceDecoratedNails later uses to
        // put a single painted result back.
        Singleton<GameManager>.Instance.previousTappedNail = int.Parse(nailNumber);
        nailsGuid.SetActive(false);
    }

    /// <summary>
    /// Opens the isolated painting view for one nail. nailObject is the nail index as a string and
    /// is used for PattrenTexture, gemParent and previousTappedNail. The view starts at alpha 0 and
    /// fades to 1 over one second while the full hand UI is hidden.
    /// </summary>
    public void NailListner(string nailObject, UITexture nailTex) {
        SoundManager.Instance.PlayButtonClickSound();
        int index = int.Parse(nailObject);
        Singleton<GameManager>.Instance.unDecoratedPattren = PattrenTexture[index].mainTexture;

        isolatedFingerScene.GetComponent<UIPanel>().alpha = 0;
        isolatedFingerScene.SetActive(true);
        TweenAlpha.Begin(isolatedFingerScene, 1.0f, 1f);

        CompletePanelThings.SetActive(false);

        // If this nail already has gems, the first child of its gem parent is handed to the
        // isolated scene through ChangeGemContainerParent. RequireReceiver logs an error if
        // nothing there handles that message.
        if (gemParent[index].transform.childCount > 0)
        {
            isolatedFingerScene.SendMessage("ChangeGemContainerParent",gemParent[index].transform.GetChild(0), SendMessageOptions.RequireReceiver);
        }

        // The painter receives the nail texture and previousTappedNail is set before ApplyPattren
        // is sent.
        nailPainter.AssignNailTexture(nailTex.mainTexture);
        SetNailNumber(nailObject);
        isolatedFingerScene.SendMessage("ApplyPattren");
    }

    /// <summary>
    /// Returns from the isolated view and copies the results GameManager holds: decoratedNail,
    /// decoratedPattren and decoratedGems. When paintOne is true only previousTappedNail is
    /// updated; when false the same result goes to all five nails.
    /// </summary>
    public void PlaceDecoratedNails(bool paintOne)
    {
        isolatedFingerScene.SetActive(false);
        CompletePanelThings.SetActive(true);

        if (paintOne)
        {
            NailTexture[Singleton<GameManager>.Instance.previousTappedNail].mainTexture = null;
            // The nail texture is instantiated as a copy, so clearing decoratedNail afterwards
            // leaves this nail's copy in place.
            NailTexture[Singleton<GameManager>.Instance.previousTappedNail].mainTexture = GameObject.Instantiate(Singleton<GameManager>.Instance.decoratedNail.mainTexture) as Texture;
            Singleton<GameManager>.Instance.decoratedNail.mainTexture = null;

            GC.Collect();
            Resources.UnloadUnusedAssets();

            if (Singleton<GameManager>.Instance.decoratedPattren.mainTexture != null)
            {
                PattrenTexture[Singleton<GameManager>.Instance.previousTappedNail].mainTexture = null;
                // Unlike the nail texture, the pattern texture is assigned by reference, not
                // copied.
                PattrenTexture[Singleton<GameManager>.Instance.previousTappedNail].mainTexture = Singleton<GameManager>.Instance.decoratedPattren.mainTexture;
                Singleton<GameManager>.Instance.decoratedPattren.mainTexture = null;
                GC.Collect();
                Resources.UnloadUnusedAssets();
            }
           if(Singleton<GameManager>.Instance.decoratedGems!=null)
            {

                // In single mode the gem object itself is moved under this nail's gem parent at
                // 0.15 scale, centred and unrotated.
                Singleton<GameManager>.Instance.decoratedGems.parent = gemParent[Singleton<GameManager>.Instance.previousTappedNail].transform;
                Singleton<GameManager>.Instance.decoratedGems.localScale = Vector3.one*0.15f;
                Singleton<GameManager>.Instance.decoratedGems.localPosition = Vector3.zero;
                Singleton<GameManager>.Instance.decoratedGems.localRotation = Quaternion.identity;
            }
            


        }
        else
        {
            // Each of the five nails gets its own copy of the nail texture, while the pattern
            // texture is shared by reference.
            for (int i=0;i<5;i++)
            {
                NailTexture[i].mainTexture = null;
                GC.Collect();
                NailTexture[i].mainTexture = GameObject.Instantiate(Singleton<GameManager>.Instance.decoratedNail.mainTexture) as Texture;
                if (Singleton<GameManager>.Instance.decoratedPattren.mainTexture != null)
                {
                    PattrenTexture[i].mainTexture = null;
                    GC.Collect();
                    PattrenTexture[i].mainTexture = Singleton<GameManager>.Instance.decoratedPattren.mainTexture;
                }
                if (Singleton<GameManager>.Instance.decoratedGems != null)
                {
                    
                    // Existing gems on the nail are destroyed, and a clone of decoratedGems named
                    // GemContainer is added with the same 0.15 scale and zeroed position and
                    // rotation.
                    NGUITools.DestroyChildren(gemParent[i].transform);
                    GameObject gemCntainer = NGUITools.AddChild(gemParent[i], Singleton<GameManager>.Instance.decoratedGems.gameObject);
                    gemCntainer.name = "GemContainer";
                    gemCntainer.transform.localScale = Vector3.one*0.15f;
                    gemCntainer.transform.localPosition = Vector3.zero;
                    gemCntainer.transform.localRotation = Quaternion.identity;
                    
                }
            }
            // Once all five clones exist, the source gems object is destroyed immediately and the
            // shared decorated textures are cleared.
            if (Singleton<GameManager>.Instance.decoratedGems != null)
            {
                GameObject.DestroyImmediate(Singleton<GameManager>.Instance.decoratedGems.gameObject);
            }
            Singleton<GameManager>.Instance.decoratedNail.mainTexture = null;
            Singleton<GameManager>.Instance.decoratedPattren.mainTexture = null;

        }



    }

    /// <summary>
    /// Only pushes HandResetPopup; no reset happens in this method.
    /// </summary>
    public void ResetHand()
    {
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.HandResetPopup);
    }

    /// <summary>
    /// Clears the ring textures on fingerContainer entries 0 to 3.
    /// </summary>
    public void RemoveRings()
    {
        for (int i = 0; i < 4; i++)
        { 
            fingerContainer[i].mainTexture = null;
        }
    }

    public void RemoveBackground()
    {
        // Restores the default background texture instead of clearing it.
        screenTextures[0].mainTexture = Resources.Load("Backgrounds/Background0") as Texture;
    }   
    
    public void OnClickHomeButton()
    {
        Resources.UnloadUnusedAssets();
        GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.MainMenu);
    }

    /// <summary>
    /// Hides every object in itemsToTurnOff and the next button, requests an interstitial ad and
    /// shows the photo panel. One second later it emits shine particles. Invoke finds
    /// ShowMyParticles by its string name, so renaming that method silently stops the particles.
    /// </summary>
    public void OnNextButtonClicked()
    {
        for( int i = 0; i < itemsToTurnOff.Length; i++)
        {
            itemsToTurnOff[i].SetActive(false);
        }
        nextBtn.SetActive(false);
        AdManager.Instance.ShowInterstitiol();
        photoPanel.SetActive(true);
        Invoke("ShowMyParticles",1);
    }

   void ShowAd()
    {
    }

    void ShowMyParticles()
    {
        EmitShineParticles.Instance.EmitTheParticles();
    }

    public void OnShareButtonClicked()
    {
        NativeShare.Instance.ShareScreenshotWithText("Hi, Check out my Nail Salon");
    }

    public void MorefunButtonClicked()
    {
        SoundManager.Instance.PlayButtonClickSound();
        // Opens the link stored as moregamelink on GameManager.
        Application.OpenURL(Singleton<GameManager>.Instance.moregamelink);
    }

    public void NextCharacterClicked()
    {
        GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.SelectionScene);
    }

    public void NavigateToSelection()
    {
        GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.SelectionScene);
    }

    /// <summary>
    /// Turns on the grid's wrap component.
    /// </summary>
    public void EnableGridWrap(UIWrapContent gridWrap)
    {
        gridWrap.enabled = true;
    }
}
