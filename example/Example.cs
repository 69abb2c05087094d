// The start, doing the engine's part: BuildScene builds the scene, Main sends a player's clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameState = GameNavigationController.GameState;

/// <summary>
/// The helpers below create every object in the scene. Names and child order set here are what
/// Main, the tests and the GetChild lookups rely on, so reordering Add calls changes which child an
/// index finds.
/// </summary>
public static class Example
{
    /// <summary>
    /// Creates a named, active object and parents it, so nested calls mirror the hierarchy:
    /// Add("Lock", Add(name, x)) puts Lock under name under x.
    /// </summary>
    static GameObject Add(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    /// <summary>
    /// Returns the added component, not the object, and callers use .gameObject to get back to it.
    /// Adding runs the script's Awake at once, but its Start only if the object is already active
    /// in the hierarchy.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Add(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Builds one folder under grid with one cell per key, in the dictionary's order, and each cell
    /// holds a Lock as child 0. The inner Add returns the Lock, so .transform.parent.gameObject
    /// steps back up to the cell. For nailsDictionary this gives cells NailShape1 to NailShape6
    /// under NailShapes.
    /// </summary>
    static GameObject[] Cells(OrderedDictionary<string, Item> items, string folder, GameObject grid)
    {
        GameObject scrollView = Add(folder, grid);
        return items.Keys.Select(name => Add("Lock", Add(name, scrollView)).transform.parent.gameObject).ToArray();
    }

    /// <summary>
    /// Deactivates the object and returns it, so it can wrap an Add inline. Scripts added to it
    /// afterwards wait for their Start until it is shown.
    /// </summary>
    static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }

    public static GameNavigationController BuildScene()
    {
        // GameManager is shared by every scene built in the process, so values set here persist.
        // moregamelink is the link that MorefunButtonClicked is expected to open.
        GameManager game = Singleton<GameManager>.Instance;
        game.moregamelink = "https://example.com/more-games";
        GameObject root = new GameObject("UI Root");
        GameNavigationController navigation = root.AddComponent<GameNavigationController>();
        // Adding each script runs its Awake, which stores the static Instance, before its field is
        // assigned. The sound and the particles print their object's name when played.
        root.AddComponent<SoundManager>().buttonClickSound = Add<AudioSource>("ButtonClick", root);
        root.AddComponent<EmitShineParticles>().shineParticles = Add<ParticleSystem>("Shine", root);
        // Makes one hidden panel per GameState name, in declared order, so panels[(int)state] is
        // that state's panel: the six names give indices 0 to 5, with HandWashPanel at 2. The
        // panels start hidden, so a panel script's Start runs only when PushPanel first shows it.
        navigation.panels = Enum.GetNames(typeof(GameState)).Select(name => Hidden(Add(name, root))).ToArray();

        GameObject washObject = navigation.panels[(int)GameState.HandWashPanel];
        HandWashPanel wash = washObject.AddComponent<HandWashPanel>();
        wash.handTxt = Add<UITexture>("Hand", washObject).gameObject;
        wash.nextButton = Hidden(Add("Next", washObject));
        wash.tableItems = new GameObject[4];
        wash.screenItems = new GameObject[4];
        // Each tool parent, named 0 to 3, gets its children in the order Tool, Shadow, Label,
        // Glow, so Glow is child 3. Only tool 0 starts with its TweenPosition enabled.
        for (int i = 0; i < 4; i++)
        {
            GameObject toolParent = Add(i.ToString(), washObject);
            toolParent.AddComponent<TweenScale>().enabled = false;
            toolParent.AddComponent<TweenPosition>().enabled = i == 0;
            wash.tableItems[i] = Add<TweenScale>("Tool", toolParent).gameObject;
            // The UIButton's isEnabled flag is what Main and the tests read to tell which tools
            // are clickable.
            wash.tableItems[i].AddComponent<UIButton>();
            Add("Shadow", toolParent);
            Add("Label", toolParent);
            Add<TweenAlpha>("Glow", toolParent).enabled = false;
            // Each screen item starts hidden and links back to the panel. Its UsedOnHand advances
            // washingTableSequence and then calls the panel's EnableNextItem.
            WashingScreenItem screenItem = Add<WashingScreenItem>("ScreenItem" + i, washObject);
            screenItem.washPanel = wash;
            wash.screenItems[i] = Hidden(screenItem.gameObject);
        }

        GameObject decorationObject = navigation.panels[(int)GameState.HandDecorationPanel];
        HandDecorationPanel decoration = decorationObject.AddComponent<HandDecorationPanel>();
        decoration.handTxt = Add<UITexture>("Hand", decorationObject).gameObject;
        // Index 0 is the background and index 1 is the hand's own UITexture, the same object as
        // handTxt's.
        decoration.screenTextures = new[] { Add<UITexture>("Background", decorationObject), decoration.handTxt.GetComponent<UITexture>() };
        // Textures are loaded by key, in the nail dictionary's order. A name with no texture file
        // gives null in that slot.
        decoration.nailShapesTextures = game.nailsDictionary.Keys.Select(name => Resources.Load<Texture>("NailShapes/" + name)).ToArray();
        decoration.subItemsGrid = Hidden(Add("SubItemsGrid", decorationObject));
        // The four Cells calls, in this order, make NailShapes, SkinShades, Rings and Backgrounds
        // children 0 to 3 of the grid, so category "2" means Rings. SubScrollViews reads them back
        // by index.
        decoration.nailsInGrid = Cells(game.nailsDictionary, "NailShapes", decoration.subItemsGrid);
        decoration.skinsInGrid = Cells(game.skinShadesDictionary, "SkinShades", decoration.subItemsGrid);
        decoration.ringsInGrid = Cells(game.RingsDictionary, "Rings", decoration.subItemsGrid);
        decoration.backgroundsInGrid = Cells(game.backgroundsDictionary, "Backgrounds", decoration.subItemsGrid);
        decoration.SubScrollViews = Enumerable.Range(0, 4).Select(i => decoration.subItemsGrid.transform.GetChild(i).gameObject).ToArray();
        // These two objects, together with nextBtn, are what OnNextButtonClicked is expected to
        // hide.
        decoration.itemsToTurnOff = new[] { Add("CategoryTable", decorationObject), decoration.subItemsGrid };
        decoration.nextBtn = Add("Next", decorationObject);
        decoration.photoPanel = Hidden(Add("PhotoPanel", decorationObject));
        decoration.visualCue1 = Add("VisualCue1", decorationObject);
        decoration.visualCue2 = Add("VisualCue2", decorationObject);
        decoration.guid = Hidden(Add("RingGuide", decorationObject));
        decoration.nailsGuid = Hidden(Add("NailsGuide", decorationObject));
        decoration.CompletePanelThings = Add("Fingers", decorationObject);
        // Each finger is a UIPanel, so its nail's parent UIRect is a panel that can take a clip
        // texture. Every finger gets Nail, Pattern and Gems, but only the first four get a Ring,
        // so fingerContainer has four entries.
        GameObject[] fingers = Enumerable.Range(0, 5).Select(i => Add<UIPanel>("Finger" + i, decoration.CompletePanelThings).gameObject).ToArray();
        // NailTexture and nailContainer refer to one shared array.
        decoration.NailTexture = decoration.nailContainer = fingers.Select(finger => Add<UITexture>("Nail", finger)).ToArray();
        decoration.PattrenTexture = fingers.Select(finger => Add<UITexture>("Pattern", finger)).ToArray();
        decoration.gemParent = fingers.Select(finger => Add("Gems", finger)).ToArray();
        decoration.fingerContainer = fingers.Take(4).Select(finger => Add<UITexture>("Ring", finger)).ToArray();
        // Every nail and pattern gets its own named texture, so printed names show which finger's
        // texture was copied, as in Nail2(Clone).
        for (int i = 0; i < 5; i++)
        {
            decoration.NailTexture[i].mainTexture = new Texture2D { name = "Nail" + i };
            decoration.PattrenTexture[i].mainTexture = new Texture2D { name = "Pattern" + i };
        }
        // Only finger 2 starts with gems, a GemContainer holding one Gem, so the gems' trip to the
        // isolated scene and back can be followed.
        Add("Gem", Add("GemContainer", decoration.gemParent[2]));

        // The isolated scene carries a UIPanel because TweenAlpha.Begin reads the alpha of the
        // object's UIPanel. The scene is hidden only after its script has been added.
        GameObject isolatedObject = Add<UIPanel>("IsolatedFingerScene", decorationObject).gameObject;
        IsolatedFingerScene isolated = isolatedObject.AddComponent<IsolatedFingerScene>();
        decoration.isolatedFingerScene = Hidden(isolatedObject);
        decoration.paintNailPanel = Add<UIPanel>("PaintNailPanel", isolatedObject);
        isolated.nail = Add<UITexture>("Nail", decoration.paintNailPanel.gameObject);
        // The painter sits on the isolated nail's object, so AssignNailTexture sets the very
        // UITexture that this nail shows.
        decoration.nailPainter = isolated.nail.gameObject.AddComponent<unitycoder_MobilePaint.MobilePaint>();
        isolated.pattren = Add<UITexture>("Pattern", isolatedObject);
        isolated.gemContainerParent = Add("Gems", isolatedObject).transform;
        return navigation;
    }

    /// <summary>
    /// Joins object names with spaces; an empty sequence gives an empty string.
    /// </summary>
    static string Names(IEnumerable<GameObject> objects)
    {
        return string.Join(" ", objects.Select(o => o.name));
    }

    /// <summary>
    /// Joins texture names with spaces, writing "none" for a UITexture that has no texture.
    /// </summary>
    static string Names(IEnumerable<UITexture> textures)
    {
        return string.Join(" ", textures.Select(texture => texture.mainTexture == null ? "none" : texture.mainTexture.name));
    }

    /// <summary>
    /// Plays one session. It washes with each tool in turn, decorates nails, rings, skin and
    /// background, then finishes and goes home, printing the visible state after each step.
    /// </summary>
    public static void Main()
    {
        GameNavigationController navigation = BuildScene();
        HandWashPanel wash = navigation.panels[(int)GameState.HandWashPanel].GetComponent<HandWashPanel>();
        HandDecorationPanel decoration = navigation.panels[(int)GameState.HandDecorationPanel].GetComponent<HandDecorationPanel>();
        // Lists the clickable tools by their parent's name, 0 to 3, along with the screen items
        // and Next button that are shown.
        Action<string> printWash = step => Console.WriteLine(step + ": clickable tool " + Names(wash.tableItems.Where(tool => tool.GetComponent<UIButton>().isEnabled).Select(tool => tool.transform.parent.gameObject)) + "; screen items " + Names(wash.screenItems.Where(item => item.activeSelf)) + "; Next shown " + wash.nextButton.activeSelf);
        // Uses activeInHierarchy, so a scroll view inside the hidden grid counts as not shown. A
        // missing clip prints as nothing, through ?..
        Action<string> print = step => Console.WriteLine(step + ": shown " + Names(navigation.panels.Concat(decoration.SubScrollViews).Append(decoration.nailsGuid).Append(decoration.guid).Where(shown => shown.activeInHierarchy)) + "; clip " + decoration.paintNailPanel.clipTexture?.name + "; background, hand, rings " + Names(decoration.screenTextures.Concat(decoration.fingerContainer)) + "; unlock offer " + Singleton<InAppPurchases>.Instance.itemToUnlockText);
        Action<string> printNails = step => Console.WriteLine(step + ": isolated scene shown " + decoration.isolatedFingerScene.activeSelf + "; nails " + Names(decoration.NailTexture) + "; patterns " + Names(decoration.PattrenTexture) + "; gems " + string.Join(" ", decoration.gemParent.Select(gems => gems.transform.childCount)));
        // Taps a category and then an item, passing that category's scroll view name: "0" gives
        // NailShapes. The pop afterwards closes any pop-up the item opened above the decoration
        // panel, such as the unlock offer, so the next click starts from the decoration panel.
        Action<string, string> click = (category, item) =>
        {
            decoration.TableItemListner(category);
            decoration.OnItemClicked(item, decoration.SubScrollViews[int.Parse(category)].name);
            print("Category " + category + ", " + item);
            navigation.PopMenuToState(GameState.HandDecorationPanel);
        };

        navigation.PushPanel(GameState.MainMenu);
        navigation.PushPanel(GameState.SelectionScene);
        // Set before the wash panel is pushed, since the hand shown on opening follows the
        // character. The tests expect hand "1" for character 1.
        Singleton<GameManager>.Instance.characterIndex = 2;
        navigation.PushPanel(GameState.HandWashPanel);
        printWash("Washing screen opened for character 2, hand " + wash.handTxt.GetComponent<UITexture>().mainTexture.name);
        // Clicks each tool and then uses its screen item. After tool i finishes, only tool i + 1
        // should be clickable, and after tool 3 the Next button shows.
        for (int i = 0; i < 4; i++)
        {
            wash.TableItemListner(wash.tableItems[i].transform.parent.gameObject, wash.tableItems[i]);
            printWash("Tool " + i + " used");
            wash.screenItems[i].GetComponent<WashingScreenItem>().UsedOnHand();
            printWash("Tool " + i + " finished");
        }
        wash.NextButton();
        print("Next");
        // A cell counts as locked when its Lock, child 0, is active. Skin shades are left out of
        // this list.
        Console.WriteLine("Locks shown on " + Names(decoration.nailsInGrid.Concat(decoration.ringsInGrid).Concat(decoration.backgroundsInGrid).Where(cell => cell.transform.GetChild(0).gameObject.activeSelf)));

        // NailShape1 is free and NailShape6 is locked. Items("NailShape", 1, 6, 2) locks every i
        // >= 1 + 6 - 2, that is 5 and 6, so the second click opens the unlock offer instead.
        click("0", "NailShape1");
        click("0", "NailShape6");
        // Opens nail 0 and places its decoration on that nail alone. Then it opens nail 2, which
        // carries the only gems, and places it on every nail.
        decoration.NailListner("0", decoration.NailTexture[0]);
        printNails("Nail 0 opened, fading in from alpha " + decoration.isolatedFingerScene.GetComponent<TweenAlpha>().from + ", painting " + Names(new[] { decoration.nailPainter.GetComponent<UITexture>() }));
        decoration.PlaceDecoratedNails(true);
        printNails("Placed on nail 0");
        decoration.NailListner("2", decoration.NailTexture[2]);
        printNails("Nail 2 opened, with its gems");
        decoration.PlaceDecoratedNails(false);
        printNails("Placed on all nails");

        // Rings run from 0 to 5 with the last two locked. So Ring1 goes on finger 1, while Ring5
        // opens the unlock offer.
        click("2", "Ring1");
        decoration.FingerListner("1");
        print("Finger 1");
        click("2", "Ring5");
        decoration.RemoveRings();
        print("RemoveRings");
        // Skin shade keys have no prefix, so "3" is the fourth shade, and no shade is locked.
        // Background2 is free and Background5 is locked.
        click("1", "3");
        click("3", "Background2");
        click("3", "Background5");
        decoration.RemoveBackground();
        print("RemoveBackground");
        // ResetHand is expected to open the reset pop-up, which the pop then closes before
        // finishing.
        decoration.ResetHand();
        print("ResetHand");
        navigation.PopMenuToState(GameState.HandDecorationPanel);
        decoration.OnNextButtonClicked();
        Console.WriteLine("Next: hidden " + Names(decoration.itemsToTurnOff.Append(decoration.nextBtn).Where(item => !item.activeSelf)) + "; photo panel shown " + decoration.photoPanel.activeSelf);
        decoration.OnShareButtonClicked();
        decoration.MorefunButtonClicked();
        decoration.OnClickHomeButton();
        print("Home");
    }
}
