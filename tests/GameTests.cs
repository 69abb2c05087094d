/*
 * Checks the washing and decoration screens on a fresh scene from Example.BuildScene in every
 * test, since xUnit makes a new instance of the class for each test. It calls the same listener
 * methods that a player's taps would. The scene is new each time, but the GameManager and
 * InAppPurchases singletons carry over between tests. So the constructor resets characterIndex,
 * and any test that relies on another shared value sets it first, as the washing test does with
 * washingTableSequence. Shown reads a panel's own active flag, and Output captures what the stubs
 * print during one call, so sounds, ads, shares and opened links can be asserted as text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using GameState = GameNavigationController.GameState;

// Statics live for the process, so all tests run in this one class.
public class GameTests
{
    /// <summary>
    /// Field initializers run for each test instance before the constructor, so every test gets its
    /// own panels and navigation stack.
    /// </summary>
    GameNavigationController navigation = Example.BuildScene();
    GameManager game = Singleton<GameManager>.Instance;
    HandWashPanel wash;
    HandDecorationPanel decoration;

    public GameTests()
    {
        wash = navigation.panels[(int)GameState.HandWashPanel].GetComponent<HandWashPanel>();
        decoration = navigation.panels[(int)GameState.HandDecorationPanel].GetComponent<HandDecorationPanel>();
        // Character 1 makes the hand texture named "1" on both the washing and the decoration
        // screens, as the opening and Next tests expect.
        game.characterIndex = 1;
    }

    bool Shown(GameState state)
    {
        return navigation.panels[(int)state].activeSelf;
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter around the action, then restores it and returns
    /// everything that was printed.
    /// </summary>
    static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void NavigationShowsPushedPanelsAndPopsThoseAboveAState()
    {
        // Pushes states 0 to 3 in order, so the stack holds MainMenu, SelectionScene,
        // HandWashPanel and HandDecorationPanel. Popping to SelectionScene then pops and hides the
        // top two panels and leaves the first two shown.
        for (int state = 0; state < 4; state++)
        {
            navigation.PushPanel((GameState)state);
            Assert.True(navigation.panels[state].activeSelf);
        }
        navigation.PopMenuToState(GameState.SelectionScene);
        Assert.Equal(new[] { true, true, false, false }, navigation.panels.Take(4).Select(panel => panel.activeSelf));
    }

    [Fact]
    public void WashingOpensWithTheShadeAndOnlyToolZeroClickable()
    {
        // The sequence is left at 3 on purpose. Opening the panel is expected to reset it to 0,
        // show hand "1", make only tool 0 clickable and leave every tool's TweenScale off.
        game.washingTableSequence = 3;
        navigation.PushPanel(GameState.HandWashPanel);
        Assert.Equal((0, "1"), (game.washingTableSequence, wash.handTxt.GetComponent<UITexture>().mainTexture.name));
        Assert.Equal(new[] { true, false, false, false }, wash.tableItems.Select(tool => tool.GetComponent<UIButton>().isEnabled));
        Assert.All(wash.tableItems, tool => Assert.False(tool.GetComponent<TweenScale>().enabled));
    }

    [Fact]
    public void UsingAToolShowsItsScreenItemAndStartsItsTweens()
    {
        GameObject tool = wash.tableItems[0];
        Transform toolParent = tool.transform.parent;
        // The scale is zeroed first, so the later check for Vector3.one shows that
        // TableItemListner restored it.
        tool.transform.localScale = Vector3.zero;
        wash.TableItemListner(toolParent.gameObject, tool);
        Assert.True(wash.screenItems[0].activeSelf && toolParent.GetComponent<TweenScale>().enabled && toolParent.GetComponent<TweenScale>().playingForward);
        // Child 3 of a tool parent is Glow, because BuildScene adds Tool, Shadow, Label and Glow
        // in that order.
        Assert.Equal((false, Vector3.one, true), (tool.GetComponent<TweenScale>().enabled, tool.transform.localScale, toolParent.GetChild(3).GetComponent<TweenAlpha>().enabled));
    }

    [Fact]
    public void FinishingEachToolMovesToTheNextAndOnlyTheFourthShowsNext()
    {
        navigation.PushPanel(GameState.HandWashPanel);
        for (int i = 0; i < 4; i++)
        {
            wash.screenItems[i].GetComponent<WashingScreenItem>().UsedOnHand();
            Transform finished = wash.tableItems[i].transform.parent;
            Assert.False(finished.GetComponent<TweenScale>().playingForward || finished.GetComponent<TweenPosition>().enabled);
            // Traced: after i = 0 only tool 1 is clickable, giving false true false false; after i
            // = 3 no index equals 4, so every button is off.
            Assert.Equal(Enumerable.Range(0, 4).Select(tool => tool == i + 1), wash.tableItems.Select(tool => tool.GetComponent<UIButton>().isEnabled));
            // Before the fourth tool, Next stays hidden and the next tool's TweenPosition turns
            // on; after the fourth, Next shows.
            Assert.True(i == 3 ? wash.nextButton.activeSelf : !wash.nextButton.activeSelf && wash.tableItems[i + 1].transform.parent.GetComponent<TweenPosition>().enabled);
        }
    }

    [Fact]
    public void NextPlaysTheClickAndOpensTheDecorationScreen()
    {
        // NextButton is called without pushing the wash panel. It is expected to play the click
        // and give the decoration hand texture "1".
        Assert.Contains("Sound plays", Output(wash.NextButton));
        Assert.Equal("1", decoration.handTxt.GetComponent<UITexture>().mainTexture.name);
    }

    [Fact]
    public void GridsWrap()
    {
        // Both wraps sit on standalone objects and are disabled first, so finding them enabled
        // shows that each call turned its wrap on.
        UIWrapContent[] wraps = { new GameObject("Grid").AddComponent<UIWrapContent>(), new GameObject("Grid").AddComponent<UIWrapContent>() };
        wraps[0].enabled = wraps[1].enabled = false;
        wash.EnableWrapeMode(wraps[0].gameObject);
        decoration.EnableGridWrap(wraps[1]);
        Assert.True(wraps[0].enabled && wraps[1].enabled);
    }

    [Fact]
    public void DecorationHidesTheLocksOfUnlockedItems()
    {
        // Lists the cells whose Lock, child 0, is active. Traced: NailShape 1 to 6 with two locked
        // gives NailShape5 and NailShape6, and Ring 0 to 5 gives Ring4 and Ring5.
        Func<GameObject[], string> locked = cells => string.Join(" ", cells.Where(cell => cell.transform.GetChild(0).gameObject.activeSelf).Select(cell => cell.name));
        navigation.PushPanel(GameState.HandDecorationPanel);
        Assert.Equal("NailShape5 NailShape6 Ring4 Ring5 Background4 Background5", locked(decoration.nailsInGrid.Concat(decoration.ringsInGrid).Concat(decoration.backgroundsInGrid).ToArray()));
        // Pushing the panel leaves all four skin Locks shown, as Cells built them.
        // InitializeSkinsArray is expected to hide them all, since no shade is locked.
        Assert.Equal("0 1 2 3", locked(decoration.skinsInGrid));
        decoration.InitializeSkinsArray();
        Assert.Equal("", locked(decoration.skinsInGrid));
    }

    [Fact]
    public void ACategoryShowsOnlyItsScrollView()
    {
        decoration.TableItemListner("2");
        Assert.True(decoration.subItemsGrid.activeSelf && decoration.visualCue1.activeSelf);
        decoration.TableItemListner("0");
        // Prepending the cue gives the order cue, NailShapes, SkinShades, Rings, Backgrounds, so
        // only category 0's scroll view stays shown.
        Assert.Equal(new[] { false, true, false, false, false }, decoration.SubScrollViews.Prepend(decoration.visualCue1).Select(shown => shown.activeSelf));
    }

    [Fact]
    public void AnUnlockedNailShapeClipsThePaintingPanelAndAllNails()
    {
        decoration.TableItemListner("0");
        // NailShape2 is unlocked, because only 5 and 6 are locked. Its texture must clip the
        // painting panel and, through UIRect.parent, each finger's UIPanel as the same object.
        decoration.OnItemClicked("NailShape2", "NailShapes");
        Assert.Equal("NailShape2", decoration.paintNailPanel.clipTexture.name);
        Assert.All(decoration.nailContainer, nail => Assert.Same(decoration.paintNailPanel.clipTexture, nail.parent.GetComponent<UIPanel>().clipTexture));
        Assert.True(decoration.nailsGuid.activeSelf && !decoration.visualCue2.activeSelf);
    }

    /// <summary>
    /// Each row pairs a category with one of its locked items: NailShape5, Ring5 or Background4.
    /// </summary>
    [Theory]
    [InlineData("0", "NailShape5")]
    [InlineData("2", "Ring5")]
    [InlineData("3", "Background4")]
    public void ALockedItemOnlyOpensTheUnlockPopUp(string category, string item)
    {
        decoration.TableItemListner(category);
        decoration.OnItemClicked(item, decoration.SubScrollViews[int.Parse(category)].name);
        // Nothing may be applied: no clip, no background and no ring guide. The pop-up instead
        // receives the item, its name as text and a texture of that name, and the WatchVideoPopUp
        // panel is shown.
        Assert.True(decoration.paintNailPanel.clipTexture == null && decoration.screenTextures[0].mainTexture == null && !decoration.guid.activeSelf);
        InAppPurchases purchases = Singleton<InAppPurchases>.Instance;
        Assert.Equal((true, item, item, item, true), (purchases.itemToUnlock.isLocked, purchases.itemToUnlock.itemName, purchases.itemToUnlockText, purchases.itemToUnlockTexture.name, Shown(GameState.WatchVideoPopUp)));
    }

    [Fact]
    public void AChosenRingGoesOnTheTappedFingerUntilRemoved()
    {
        // Tapping a finger before a ring has been chosen is expected to put nothing on it.
        decoration.FingerListner("0");
        Assert.Null(decoration.fingerContainer[0].mainTexture);
        decoration.TableItemListner("2");
        decoration.OnItemClicked("Ring1", "Rings");
        Assert.True(decoration.guid.activeSelf);
        decoration.FingerListner("3");
        // Once Ring1 is chosen the guide shows. Tapping finger 3 then puts Ring1 there and hides
        // the guide.
        Assert.Equal((false, "Ring1"), (decoration.guid.activeSelf, decoration.fingerContainer[3].mainTexture.name));
        decoration.RemoveRings();
        Assert.All(decoration.fingerContainer, ring => Assert.Null(ring.mainTexture));
    }

    [Fact]
    public void ASkinShadeGoesOnTheHandAndIsRecorded()
    {
        decoration.TableItemListner("1");
        // Skin shade keys have no prefix, so "3" is both the fourth shade's key and its texture
        // name. It is also recorded as handimagename.
        decoration.OnItemClicked("3", "SkinShades");
        Assert.Equal(("3", "3"), (decoration.handTxt.GetComponent<UITexture>().mainTexture.name, game.handimagename));
    }

    [Fact]
    public void ABackgroundShowsUntilRemoved()
    {
        decoration.TableItemListner("3");
        decoration.OnItemClicked("Background3", "Backgrounds");
        Assert.Equal("Background3", decoration.screenTextures[0].mainTexture.name);
        decoration.RemoveBackground();
        // Removing a background is expected to show Background0, not an empty texture.
        Assert.Equal("Background0", decoration.screenTextures[0].mainTexture.name);
    }

    [Fact]
    public void ResetOpensTheResetPopUp()
    {
        decoration.ResetHand();
        Assert.True(Shown(GameState.HandResetPopup));
    }

    [Fact]
    public void LeavingPopsToTheSelectionOrTheMenu()
    {
        // Builds the stack MainMenu, SelectionScene. The loop pushes the decoration panel again
        // before each leaving call, so both calls are checked from the same stack.
        navigation.PushPanel(GameState.MainMenu);
        navigation.PushPanel(GameState.SelectionScene);
        foreach (Action toSelection in new Action[] { decoration.NextCharacterClicked, decoration.NavigateToSelection })
        {
            navigation.PushPanel(GameState.HandDecorationPanel);
            toSelection();
            Assert.True(!Shown(GameState.HandDecorationPanel) && Shown(GameState.SelectionScene));
        }
        // Home is expected to pop past the selection scene down to MainMenu.
        decoration.OnClickHomeButton();
        Assert.True(!Shown(GameState.SelectionScene) && Shown(GameState.MainMenu));
    }

    [Fact]
    public void FinishingHidesTheToolsAndShowsAnAdThePhotoAndTheShine()
    {
        // (?s) lets . match across lines, so the ad must be printed before the particles.
        Assert.Matches("(?s)Ad: interstitial.*Particles play", Output(decoration.OnNextButtonClicked));
        Assert.All(decoration.itemsToTurnOff.Append(decoration.nextBtn), item => Assert.False(item.activeSelf));
        Assert.True(decoration.photoPanel.activeSelf);
    }

    [Fact]
    public void ShareSharesAScreenshotWithItsText()
    {
        // The share text is expected to begin with "Hi, Check out".
        Assert.Contains("a screenshot with \"Hi, Check out", Output(decoration.OnShareButtonClicked));
    }

    [Fact]
    public void MoreGamesClicksAndOpensTheLink()
    {
        // moregamelink is set by BuildScene, and the click sound must come before the link opens.
        Assert.Matches("(?s)Sound plays.*Opens " + game.moregamelink, Output(decoration.MorefunButtonClicked));
    }

    [Fact]
    public void OpeningANailShowsItInTheIsolatedScene()
    {
        // The guide is shown first, so the assertion can see that NailListner hides it.
        decoration.nailsGuid.SetActive(true);
        Assert.Contains("Sound plays", Output(() => decoration.NailListner("2", decoration.NailTexture[2])));
        TweenAlpha fade = decoration.isolatedFingerScene.GetComponent<TweenAlpha>();
        // The tuple checks the fade from 0 to 1 being on, the isolated scene shown, and both the
        // fingers and the nails guide hidden.
        Assert.Equal((0f, 1f, true, true, false, false), (fade.from, fade.to, fade.enabled, decoration.isolatedFingerScene.activeSelf, decoration.CompletePanelThings.activeSelf, decoration.nailsGuid.activeSelf));
        // The GemContainer leaves finger 2's Gems and is handed over as decoratedGems, and nail 2
        // is recorded as the tapped one.
        Assert.Equal((0, "GemContainer", 2), (decoration.gemParent[2].transform.childCount, game.decoratedGems.gameObject.name, game.previousTappedNail));
        // The painter must show the very texture object that nail 2 had.
        Assert.Same(decoration.NailTexture[2].mainTexture, decoration.nailPainter.GetComponent<UITexture>().mainTexture);
        Assert.Same(decoration.PattrenTexture[2].mainTexture, game.decoratedPattren.mainTexture);
    }

    [Fact]
    public void PlacingOnOneNailWritesBackToThatNail()
    {
        decoration.NailListner("2", decoration.NailTexture[2]);
        // A pattern named Stripes is set on the handed pattern, so the next assertion can tell
        // that it was written back to PattrenTexture[2].
        game.decoratedPattren.mainTexture = new Texture2D { name = "Stripes" };
        Transform gems = game.decoratedGems;
        decoration.PlaceDecoratedNails(true);
        // Placing hides the isolated scene, shows the fingers again and clears the painted nail's
        // texture.
        Assert.True(!decoration.isolatedFingerScene.activeSelf && decoration.CompletePanelThings.activeSelf && game.decoratedNail.mainTexture == null);
        // Nail 0 is untouched. Nail 2 gets a copy of its own texture, and the stub's Instantiate
        // names that copy Nail2(Clone).
        Assert.Equal(("Nail0", "Nail2(Clone)", "Stripes"), (decoration.NailTexture[0].mainTexture.name, decoration.NailTexture[2].mainTexture.name, decoration.PattrenTexture[2].mainTexture.name));
        // The gems go back under finger 2's Gems at scale 0.15 and position zero.
        Assert.Equal((decoration.gemParent[2].transform, Vector3.one * 0.15f, Vector3.zero), (gems.parent, gems.localScale, gems.localPosition));
    }

    [Fact]
    public void PlacingOnAllNailsGivesEachItsOwnCopy()
    {
        // A spare object under finger 0's Gems checks that placing on all nails leaves only the
        // new copy there.
        new GameObject("OldGems").transform.parent = decoration.gemParent[0].transform;
        decoration.NailListner("2", decoration.NailTexture[2]);
        Transform gems = game.decoratedGems;
        decoration.PlaceDecoratedNails(false);
        // Five distinct textures mean that each nail gets its own copy, with no texture shared
        // between nails.
        Assert.Equal(5, decoration.NailTexture.Select(nail => nail.mainTexture).Distinct().Count());
        for (int i = 0; i < 5; i++)
        {
            Transform copy = decoration.gemParent[i].transform.GetChild(0);
            Assert.Equal(("Nail2(Clone)", "Pattern2"), (decoration.NailTexture[i].mainTexture.name, decoration.PattrenTexture[i].mainTexture.name));
            // Each Gems holds exactly one GemContainer copy, which holds the one Gem and is scaled
            // to 0.15.
            Assert.Equal((1, "GemContainer", 1, Vector3.one * 0.15f), (copy.parent.childCount, copy.gameObject.name, copy.childCount, copy.localScale));
        }
        // The gems that were handed over end up with no parent, so only the copies remain on the
        // fingers.
        Assert.Null(gems.parent);
    }

    [Fact]
    public void ANailOpenedWithoutGemsMovesNoGemsFromAnEarlierNail()
    {
        // Nail 2 is placed first, returning its gems to finger 2. Nail 0, which has no gems, is
        // then opened and placed and must not take finger 2's gems.
        decoration.NailListner("2", decoration.NailTexture[2]);
        decoration.PlaceDecoratedNails(true);
        decoration.NailListner("0", decoration.NailTexture[0]);
        decoration.PlaceDecoratedNails(true);
        Assert.Equal((0, 1), (decoration.gemParent[0].transform.childCount, decoration.gemParent[2].transform.childCount));
    }
}
