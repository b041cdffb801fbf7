/*
 * Shows the retailer sales report in an OSA grid, with one cell per report row. BindDataToGrid
 * replaces the whole list and notifies the adapter. UpdateCellViewsHolder then fills each visible
 * or recycled cell from the row at its ItemIndex.
 */
using frame8.Logic.Misc.Other.Extensions;
using Models;
using System.Collections.Generic;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using UnityEngine;
using UnityEngine.UI;
using Static;

public class ReportGridAdapter : GridAdapter<GridParams, RetailerSaleReportViewsHolder>
{
    public SimpleDataHelper<RetailerSaleReport_Response.RetailerSaleReport> Data { get; private set; }

    /// <summary>
    /// Data must exist before base.Start, which starts the adapter that reads it.
    /// </summary>
    protected override void Start()
    {
        // Calling this initializes internal data and prepares the adapter to handle item count changes
        Data = new SimpleDataHelper<RetailerSaleReport_Response.RetailerSaleReport>(this);

        base.Start();
    }

    /// <summary>
    /// The retailer name comes from the logged-in retailer, not from the row, so every row shows
    /// the same name. The unclaimed column is always blank. The date is formatted day-month-year.
    /// </summary>
    protected override void UpdateCellViewsHolder(RetailerSaleReportViewsHolder newOrRecycled)
    {
        var model = Data[newOrRecycled.ItemIndex];

        newOrRecycled.SaleDate.text = model.Date.ToString("dd-MM-yyyy");
        newOrRecycled.RetailerName.text = Static_RuntimeVariable.Retailer_Data.UserName;
        newOrRecycled.SalePoint.text = model.SalePoint.ToString();
        newOrRecycled.WinPoint.text = model.WinPoint.ToString();
        newOrRecycled.ClaimPoint.text = model.ClaimPoint.ToString();
        newOrRecycled.UnclaimPoint.text = string.Empty;
        newOrRecycled.EndPoint.text = model.EndsPoint.ToString();
        newOrRecycled.Commi.text = model.Commi.ToString();
        newOrRecycled.NTP.text = model.NTP.ToString();
    }

    /// <summary>
    /// Returns quietly when called before Start has created Data. Otherwise it swaps in the new
    /// rows in place of all old rows.
    /// </summary>
    public void BindDataToGrid(List<RetailerSaleReport_Response.RetailerSaleReport> newItems)
    {
        if (Data == null)
            return;

        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally(false);
    }
}
