/*
 * Runs the hand-washing step as a fixed sequence. washingTableSequence on GameManager counts
 * finished tools, and only the tool at that index can be clicked. Start resets the count to zero,
 * loads the skin image and enables the first tool. When the count reaches four, every tool is
 * disabled and the next button appears, leading to HandDecorationPanel.
 */
using UnityEngine;

public class HandWashPanel : BasePanel
{
    public GameObject handTxt;
    public GameObject[] screenItems;
    public GameObject[] tableItems;
    public GameObject nextButton;
    
    void Start()
    {
        Singleton<GameManager>.Instance.washingTableSequence = 0;
        handTxt.GetComponent<UITexture>().mainTexture = Resources.Load("SkinShades/" + Singleton<GameManager>.Instance.characterIndex) as Texture;
        handTxt.GetComponent<UITexture>().MakePixelPerfect();

        EnableNextItem();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// toolParent's name must be a number that indexes screenItems, and child 3 of toolParent must
    /// carry a TweenAlpha.
    /// </summary>
    public void TableItemListner(GameObject toolParent,GameObject tool)
    {
        screenItems[int.Parse(toolParent.name)].SetActive(true);
        toolParent.GetComponent<TweenScale>().PlayForward();
        tool.GetComponent<TweenScale>().enabled = false;
        tool.transform.localScale = Vector3.one;
        toolParent.transform.GetChild(3).GetComponent<TweenAlpha>().enabled = true; 
    }

    public void NextButton()
    {
        SoundManager.Instance.PlayButtonClickSound();
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.HandDecorationPanel);
    }

    /// <summary>
    /// With a count of 2, this shrinks tool 1's parent and stops its movement tween, starts tool
    /// 2's parent moving, and enables tool 2. The count itself is not increased here. At a count of
    /// 4 there is no next tool to animate.
    /// </summary>
    public void EnableNextItem()
    {
        if (Singleton<GameManager>.Instance.washingTableSequence != 0)
        {
            tableItems[Singleton<GameManager>.Instance.washingTableSequence - 1].transform.parent.GetComponent<TweenScale>().PlayReverse();
            tableItems[Singleton<GameManager>.Instance.washingTableSequence - 1].transform.parent.GetComponent<TweenPosition>().enabled = false;
            if (Singleton<GameManager>.Instance.washingTableSequence < 4)
            {
                tableItems[Singleton<GameManager>.Instance.washingTableSequence].transform.parent.GetComponent<TweenPosition>().enabled = true;
            }
        }
        EnableItem(Singleton<GameManager>.Instance.washingTableSequence);
	}
	
    /// <summary>
    /// The sequence count, not the argument, decides whether the run is finished. Otherwise every
    /// tool's button and scale tween is switched off and only itemIndexToOn is enabled.
    /// </summary>
    void EnableItem(int itemIndexToOn)
    {
        if (Singleton<GameManager>.Instance.washingTableSequence == 4)
        {
            tableItems[3].GetComponent<UIButton>().isEnabled = false;
            nextButton.SetActive(true);
        } else
        {
            foreach (GameObject table in tableItems)
            {
                table.GetComponent<UIButton>().isEnabled = false;
                table.GetComponent<TweenScale>().enabled = false;
            }
            tableItems[itemIndexToOn].GetComponent<UIButton>().isEnabled = true;
        }
    }

    /// <summary>
    /// Turns on the grid's UIWrapContent component.
    /// </summary>
    public void EnableWrapeMode(GameObject grid)
    {
        grid.GetComponent<UIWrapContent>().enabled = true;
    }
}
