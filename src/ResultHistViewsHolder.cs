/*
 * Binds one result-history cell by finding its Result, DrawTime, Multiply and ResultImg components
 * by child path under the cell root. The prefab's child names must match these strings.
 */
using frame8.Logic.Misc.Other.Extensions;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using UnityEngine;
using UnityEngine.UI;

public class ResultHistViewsHolder : CellViewsHolder
{
    // Fields
    public Text DrawTime, Multiply, Result;
    public Image ResultImg;

    #region "Events"

    // Retrieving the views from the item's root GameObject
    public override void CollectViews()
    {
        base.CollectViews();
        views.GetComponentAtPath("Result", out Result);
        views.GetComponentAtPath("DrawTime", out DrawTime);
        views.GetComponentAtPath("Multiply", out Multiply);
        views.GetComponentAtPath("ResultImg", out ResultImg);
    }

    #endregion
}
