/*
 * Binds one ticket-detail cell by looking up its item text, count, background, item image and won
 * text by child path. The background field reads the child "BackgroundImage", so the prefab name
 * keeps that capitalisation.
 */
using frame8.Logic.Misc.Other.Extensions;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using UnityEngine;
using UnityEngine.UI;

public class TicketChildItemViewsHolder : CellViewsHolder
{
    // Fields
    public Text Item, Count;
    public Image backgroundImage;
    public Image ItemImg;
    public Text Won;

    // Retrieving the views from the item's root GameObject
    public override void CollectViews()
    {
        base.CollectViews();
        views.GetComponentAtPath("Item", out Item);
        views.GetComponentAtPath("Count", out Count);
        views.GetComponentAtPath("BackgroundImage", out backgroundImage);
        views.GetComponentAtPath("ItemImg", out ItemImg);
        views.GetComponentAtPath("Won", out Won);
    }
}
