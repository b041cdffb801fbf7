/*
 * Shows recent draw results in an OSA grid. For the Card_Joker game type, each result is matched
 * to a sprite by its position in ResultList_12. Rows arrive through BindDataToGrid, and each cell
 * is filled from its ItemIndex.
 */
using frame8.Logic.Misc.Other.Extensions;
using Models;
using System.Collections.Generic;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using UnityEngine;
using UnityEngine.UI;
using Static;
using System;

public class ResultHistGridAdapter : GridAdapter<GridParams, ResultHistViewsHolder>
{
    #region "Global Variables"

    /// <summary>
    /// Must be ordered to match Static_ResultList.ResultList_12, because a result's index in that
    /// list picks the sprite here.
    /// </summary>
    [SerializeField]
    private Sprite[] ResultImages_12;

    public SimpleDataHelper<GetRecentResult_Response.RecentResultList> Data { get; private set; }

    #endregion

    protected override void Start()
    {
        // Calling this initializes internal data and prepares the adapter to handle item count changes
        Data = new SimpleDataHelper<GetRecentResult_Response.RecentResultList>(this);

        base.Start();
    }

    protected override void UpdateCellViewsHolder(ResultHistViewsHolder newOrRecycled)
    {
        var model = Data[newOrRecycled.ItemIndex];

        newOrRecycled.Result.text = model.Result.ToString();

        // Only Card_Joker results get an image; for other game types the sprite is not touched.
        if (Static_RuntimeVariable.SelectedGameType == GameType.Card_Joker)
        {
            int ResultIndex = Static_ResultList.ResultList_12.IndexOf(model.Result);
            newOrRecycled.ResultImg.sprite = ResultImages_12[ResultIndex];
        }

        // DrawTime is converted with Convert.ToDateTime and shown in 12-hour form with an AM/PM
        // marker.
        newOrRecycled.DrawTime.text = Convert.ToDateTime(model.DrawTime).ToString("dd-MM-yyyy hh:mm:ss tt");

        // The multiplier is hidden unless the retailer has ShowJackpot set. When shown, "N"
        // becomes "-  1K" and any other value is prefixed, so "2" gives "- 2".
        if (Static_RuntimeVariable.Retailer_Data.ShowJackpot == false)
        {
            newOrRecycled.Multiply.text = string.Empty;
        }
        else
        {
            if (model.Multiply == "N")
                newOrRecycled.Multiply.text = "-  1K";
            else
                newOrRecycled.Multiply.text = "- " + model.Multiply.ToString();
        }
    }

    /// <summary>
    /// Does nothing before Start; after Start it replaces all rows and refreshes the grid.
    /// </summary>
    public void BindDataToGrid(List<GetRecentResult_Response.RecentResultList> newItems)
    {
        if (Data == null)
            return;

        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally(false);
    }
}
