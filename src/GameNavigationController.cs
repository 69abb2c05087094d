using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the game's panels as a stack; the scene gives one panel per state, in GameState's order.
/// </summary>
public class GameNavigationController : MonoBehaviour
{
    public enum GameState { MainMenu, SelectionScene, HandWashPanel, HandDecorationPanel, WatchVideoPopUp, HandResetPopup }

    public static GameNavigationController Instance;
    public GameObject[] panels;
    Stack<GameState> shownStates = new Stack<GameState>();

    void Awake()
    {
        Instance = this;
    }

    public void PushPanel(GameState state)
    {
        shownStates.Push(state);
        panels[(int)state].SetActive(true);
    }

    public void PopMenuToState(GameState state)
    {
        while (shownStates.Count > 0 && shownStates.Peek() != state)
        {
            panels[(int)shownStates.Pop()].SetActive(false);
        }
    }
}
