/*
 * Shows the items on one ticket in an OSA grid, each with its point count. For Card_Joker, each
 * item also gets a sprite chosen by the item's index in ResultList_12. BindDataToGrid replaces the
 * list, and UpdateCellViewsHolder fills each cell by its ItemIndex.
 */
using frame8.Logic.Misc.Other.Extensions;
using Models;
using System.Collections.Generic;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using UnityEngine;
using UnityEngine.UI;
using Static;

public class TicketItemGridAdapter : GridAdapter<GridParams, TicketChildItemViewsHolder>
{
    [SerializeField]
    public Sprite[] ResultImages_12;

    public SimpleDataHelper<RetailerTicketDetails_Response.RetailerTicketDetails> Data { get; private set; }

    protected override void Start()
    {
        // Calling this initializes internal data and prepares the adapter to handle item count changes
        Data = new SimpleDataHelper<RetailerTicketDetails_Response.RetailerTicketDetails>(this);

        base.Start();
    }

    /// <summary>
    /// The won text is cleared on every bind, so a recycled cell starts blank. Only Card_Joker sets
    /// the item sprite, and model.Item must appear in ResultList_12 for the lookup to choose one.
    /// </summary>
    protected override void UpdateCellViewsHolder(TicketChildItemViewsHolder newOrRecycled)
    {
        var model = Data[newOrRecycled.ItemIndex];

        newOrRecycled.Item.text = model.Item;
        newOrRecycled.Count.text = model.Point.ToString();
        newOrRecycled.Won.text = string.Empty;

        if (Static_RuntimeVariable.SelectedGameType == GameType.Card_Joker)
        {
            int ResultIndex = Static_ResultList.ResultList_12.IndexOf(model.Item);
            newOrRecycled.ItemImg.sprite = ResultImages_12[ResultIndex];
        }
    }

    /// <summary>
    /// Returns without change before Start; after Start it replaces all items and notifies the
    /// grid.
    /// </summary>
    public void BindDataToGrid(List<RetailerTicketDetails_Response.RetailerTicketDetails> newItems)
    {
        if (Data == null)
            return;

        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally(false);
    }
}
