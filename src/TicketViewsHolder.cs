/*
 * Binds one ticket-list cell by finding eleven child components by path name. The click Button is
 * taken from the cell root itself rather than from a child. TicketGridAdapter attaches a listener
 * to that Button which selects the row's ticket.
 */
using frame8.Logic.Misc.Other.Extensions;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using UnityEngine;
using UnityEngine.UI;

public class TicketViewsHolder : CellViewsHolder
{
    // Fields
    public Text TicketID, GameID, PlayPoint, WinPoint, EndPoint, ClaimStatus, Result, Multiply, DrawTime, TicketTime;
    public Image ResultImg;
    public Button RowClick;
    public Image MultiplyCoin;

    // Retrieving the views from the item's root GameObject
    public override void CollectViews()
    {
        base.CollectViews();
        views.GetComponentAtPath("TicketID", out TicketID);
        views.GetComponentAtPath("GameID", out GameID);
        views.GetComponentAtPath("PlayPoint", out PlayPoint);
        views.GetComponentAtPath("WinPoint", out WinPoint);
        views.GetComponentAtPath("EndPoint", out EndPoint);
        views.GetComponentAtPath("ClaimStatus", out ClaimStatus);
        views.GetComponentAtPath("Result", out Result);
        views.GetComponentAtPath("Multiply", out Multiply);
        views.GetComponentAtPath("DrawTime", out DrawTime);
        views.GetComponentAtPath("TicketTime", out TicketTime);
        views.GetComponentAtPath("ResultImg", out ResultImg);
        // Reads the Button on the root views object, so the whole row is the click target.
        RowClick = views.GetComponent<Button>();
    }
}
