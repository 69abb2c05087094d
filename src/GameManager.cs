using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item of a grid, named after its texture in Resources.
/// </summary>
public class Item
{
    public string itemName;
    public bool isLocked;
}

/// <summary>
/// Shared state of the game. The dictionaries are in grid order; the last items of some are locked.
/// </summary>
public class GameManager
{
    public int washingTableSequence;
    public int characterIndex;
    public string handimagename;
    public string moregamelink;

    public OrderedDictionary<string, Item> nailsDictionary = Items("NailShape", 1, 6, 2);
    public OrderedDictionary<string, Item> skinShadesDictionary = Items("", 0, 4, 0);
    public OrderedDictionary<string, Item> RingsDictionary = Items("Ring", 0, 6, 2);
    public OrderedDictionary<string, Item> backgroundsDictionary = Items("Background", 0, 6, 2);

    public int previousTappedNail;
    public Texture unDecoratedPattren;
    public UITexture decoratedNail;
    public UITexture decoratedPattren;
    public Transform decoratedGems;

    static OrderedDictionary<string, Item> Items(string prefix, int first, int count, int locked)
    {
        OrderedDictionary<string, Item> items = new OrderedDictionary<string, Item>();
        for (int i = first; i < first + count; i++)
        {
            items.Add(prefix + i, new Item { itemName = prefix + i, isLocked = i >= first + count - locked });
        }
        return items;
    }
}
