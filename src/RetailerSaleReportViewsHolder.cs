/*
 * Binds one sales-report cell by looking up nine Text components by child path. base.CollectViews
 * runs first so that views is set before the lookups. Each string must match a child name in the
 * cell prefab, and ReportGridAdapter writes to every field found here.
 */
using frame8.Logic.Misc.Other.Extensions;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using UnityEngine;
using UnityEngine.UI;

public class RetailerSaleReportViewsHolder : CellViewsHolder
{
    // Fields
    public Text SaleDate, RetailerName, SalePoint, WinPoint, ClaimPoint, UnclaimPoint, EndPoint, Commi, NTP;

    // Retrieving the views from the item's root GameObject
    public override void CollectViews()
    {
        base.CollectViews();
        views.GetComponentAtPath("SaleDate", out SaleDate);
        views.GetComponentAtPath("RetailerName", out RetailerName);
        views.GetComponentAtPath("SalePoint", out SalePoint);
        views.GetComponentAtPath("WinPoint", out WinPoint);
        views.GetComponentAtPath("ClaimPoint", out ClaimPoint);
        views.GetComponentAtPath("UnclaimPoint", out UnclaimPoint);
        views.GetComponentAtPath("EndPoint", out EndPoint);
        views.GetComponentAtPath("Commi", out Commi);
        views.GetComponentAtPath("NTP", out NTP);
    }
}
