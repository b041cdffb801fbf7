/*
 * Lists a retailer's tickets in an OSA grid. Clicking a row writes that row's ticket ID into the
 * TicketDetails script. Each cell shows its ticket's points, claim status, result and times. For
 * Card_Joker it also shows a result sprite, matched by the result's index in ResultList_12.
 * BindDataToGrid needs Start to have run first, since Data is created there.
 */
using frame8.Logic.Misc.Other.Extensions;
using Models;
using System;
using System.Collections.Generic;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using UnityEngine;
using UnityEngine.UI;
using Static;

public class TicketGridAdapter : GridAdapter<GridParams, TicketViewsHolder>
{
    #region "Global Variables"

    /// <summary>
    /// Receives SelectedTicketID from the row click handlers set in UpdateCellViewsHolder.
    /// </summary>
    [SerializeField]
    public TicketDetails GameScript = null;

    /// <summary>
    /// Must follow the order of Static_ResultList.ResultList_12.
    /// </summary>
    [SerializeField]
    public Sprite[] ResultImages_12;

    public SimpleDataHelper<RetailerTicketList_Response.RetailerTicketList> Data { get; private set; }

    #endregion

    protected override void Start()
    {
        // Calling this initializes internal data and prepares the adapter to handle item count changes
        Data = new SimpleDataHelper<RetailerTicketList_Response.RetailerTicketList>(this);

        base.Start();
    }

    protected override void UpdateCellViewsHolder(TicketViewsHolder newOrRecycled)
    {
        var model = Data[newOrRecycled.ItemIndex];

        newOrRecycled.TicketID.text = model.TicketID.ToString();
        newOrRecycled.GameID.text = model.GameID.ToString();
        newOrRecycled.PlayPoint.text = model.SalePoint.ToString();
        newOrRecycled.WinPoint.text = model.WinPoint.ToString();
        newOrRecycled.EndPoint.text = model.EndPoint.ToString();
        newOrRecycled.ClaimStatus.text = model.ClaimStatus.ToString();
        newOrRecycled.Result.text = model.Result;

        if (Static_RuntimeVariable.SelectedGameType == GameType.Card_Joker)
        {
            // Tickets with no result yet get a null sprite, so a recycled cell does not keep an
            // earlier ticket's image.
            if (!string.IsNullOrEmpty(model.Result))
            {
                int ResultIndex = Static_ResultList.ResultList_12.IndexOf(model.Result);
                newOrRecycled.ResultImg.sprite = ResultImages_12[ResultIndex];
            }
            else
            {
                newOrRecycled.ResultImg.sprite = null;
            }
        }


        // As in the result grid, the multiplier shows only when ShowJackpot is set. When
        // JackpotMultiply is null, the text is cleared, so a recycled cell drops its old value.
        if (model.JackpotMultiply != null)
        {
            if (Static_RuntimeVariable.Retailer_Data.ShowJackpot == true)
            {
                newOrRecycled.Multiply.text = "- " + model.JackpotMultiply;
            }
            else
            {
                newOrRecycled.Multiply.text = string.Empty;
            }
        }
        else
        {
            newOrRecycled.Multiply.text = string.Empty;
        }

        // Both times are shown as day-month-year with 12-hour time and an AM/PM marker.
        newOrRecycled.DrawTime.text = model.DrawTime.ToString("dd-MM-yyyy hh:mm:ss tt");
        newOrRecycled.TicketTime.text = model.TicketTime.ToString("dd-MM-yyyy hh:mm:ss tt");

        //Player Row Click Event For Ticket Details
        newOrRecycled.RowClick.onClick.RemoveAllListeners();
        // The lambda captures this row's model, so a click sends its ticket ID. The listeners are
        // cleared first because cells are reused, and an old handler would otherwise still fire
        // for an earlier ticket.
        newOrRecycled.RowClick.onClick.AddListener(() =>
                                                            {
                                                                GameScript.SelectedTicketID = model.TicketID;
                                                            });
    }

    /// <summary>
    /// Unlike the other adapters, there is no null guard, so this must not be called before Start.
    /// </summary>
    public void BindDataToGrid(List<RetailerTicketList_Response.RetailerTicketList> newItems)
    {
        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally(false);
    }
}
