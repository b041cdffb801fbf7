/*
 * Tests that bind parsed service rows to the report, result, ticket and item grids and read back
 * each row's texts, sprites and click handling. Fixtures are single-quoted JSON, which Json.NET
 * accepts. The helpers locate a named child of a row and return its text or sprite name. Retailer
 * and game-type runtime settings change what the grids show, such as hiding multipliers and
 * sprites.
 */
using System.Collections.Generic;
using System.Linq;
using Models;
using Newtonsoft.Json;
using Static;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GridTests : SceneTest
{
    /// <summary>
    /// The first ticket has been drawn and won, with a result and a multiplier. The second is still
    /// open and omits its win, end and multiplier fields, so it exercises the empty cases.
    /// </summary>
    private const string Tickets = "[{'TicketID':1001,'GameID':12,'SalePoint':10,'WinPoint':110,'EndPoint':100,'ClaimStatus':'Won','Result':'QH','JackpotMultiply':'3','DrawTime':'2026-12-13T20:00:00','TicketTime':'2026-12-13T09:05:00'},"
        + "{'TicketID':1003,'GameID':12,'SalePoint':30,'ClaimStatus':'Open','Result':'','DrawTime':'2026-12-14T20:00:00','TicketTime':'2026-12-14T10:00:00'}]";

    private static List<T> Parse<T>(string Json) => JsonConvert.DeserializeObject<List<T>>(Json);

    private static string Text(Component Grid, int Index, string Name) => Row(Grid, Index).Find(Name).GetComponent<Text>().text;

    /// <summary>
    /// Returns null when the image has no sprite, which is how the tests detect hidden result and
    /// item images.
    /// </summary>
    private static string Sprite(Component Grid, int Index, string Name) => Row(Grid, Index).Find(Name).GetComponent<Image>().sprite?.name;

    [Fact]
    public void ReportGridShowsARowPerReport()
    {
        // The empty second object still produces a row, so the grid makes one row per entry. The
        // date is shown day-first (2026-03-07 becomes 07-03-2026), and the retailer name comes
        // from runtime retailer data rather than from the report.
        Scene.ReportGrid.BindDataToGrid(Parse<RetailerSaleReport_Response.RetailerSaleReport>("[{'Date':'2026-03-07','SalePoint':100,'WinPoint':20,'ClaimPoint':10,'EndsPoint':70,'Commi':5,'NTP':65},{}]"));

        Assert.Equal(2, Scene.ReportGrid.transform.Cast<Transform>().Count());
        Assert.Equal("07-03-2026", Text(Scene.ReportGrid, 0, "SaleDate"));
        Assert.Equal("Corner Shop", Text(Scene.ReportGrid, 0, "RetailerName"));
        Assert.Equal("100 20 10 70 5 65", string.Join(" ", new[] { "SalePoint", "WinPoint", "ClaimPoint", "EndPoint", "Commi", "NTP" }.Select(name => Text(Scene.ReportGrid, 0, name))));
        Assert.Equal("", Text(Scene.ReportGrid, 0, "UnclaimPoint"));
    }

    [Fact]
    public void ResultGridShowsResultSpriteTimeAndMultiplier()
    {
        // A draw at 21:05 is shown on a 12-hour clock as 09:05:00 PM. A multiplier of N is
        // rendered as "-  1K", while 2 is rendered as "- 2".
        Scene.ResultGrid.BindDataToGrid(Parse<GetRecentResult_Response.RecentResultList>("[{'Result':'QH','DrawTime':'2026-12-13T21:05:00','Multiply':'N'},{'Result':'KC','DrawTime':'2026-12-13T09:00:00','Multiply':'2'}]"));

        Assert.Equal("QH", Text(Scene.ResultGrid, 0, "Result"));
        Assert.Equal("QH", Sprite(Scene.ResultGrid, 0, "ResultImg"));
        Assert.Equal("13-12-2026 09:05:00 PM", Text(Scene.ResultGrid, 0, "DrawTime"));
        Assert.Equal("-  1K", Text(Scene.ResultGrid, 0, "Multiply"));
        Assert.Equal("- 2", Text(Scene.ResultGrid, 1, "Multiply"));
    }

    [Fact]
    public void GridsHideTheMultiplierWithoutShowJackpotAndSpritesOutsideCardJoker()
    {
        // With the jackpot hidden and a non-card game type selected, the grids must blank the
        // multiplier and leave the result and item images without sprites.
        Static_RuntimeVariable.Retailer_Data.ShowJackpot = false;
        Static_RuntimeVariable.SelectedGameType = GameType.Number_Draw;

        Scene.ResultGrid.BindDataToGrid(Parse<GetRecentResult_Response.RecentResultList>("[{'Result':'7','DrawTime':'2026-12-13T21:05:00','Multiply':'N'}]"));
        Scene.TicketGrid.BindDataToGrid(Parse<RetailerTicketList_Response.RetailerTicketList>(Tickets));
        Scene.ItemGrid.BindDataToGrid(Parse<RetailerTicketDetails_Response.RetailerTicketDetails>("[{'Item':'7','Point':1}]"));

        Assert.Equal("", Text(Scene.ResultGrid, 0, "Multiply"));
        Assert.Equal("", Text(Scene.TicketGrid, 0, "Multiply"));
        Assert.Null(Sprite(Scene.ResultGrid, 0, "ResultImg"));
        Assert.Null(Sprite(Scene.TicketGrid, 0, "ResultImg"));
        Assert.Null(Sprite(Scene.ItemGrid, 0, "ItemImg"));
    }

    [Fact]
    public void TicketGridShowsTicketsAndARowClickSelectsOne()
    {
        Scene.TicketGrid.BindDataToGrid(Parse<RetailerTicketList_Response.RetailerTicketList>(Tickets));

        // The PlayPoint column shows the ticket's SalePoint value of 10.
        Assert.Equal("1001 12 10 110 100 Won QH", string.Join(" ", new[] { "TicketID", "GameID", "PlayPoint", "WinPoint", "EndPoint", "ClaimStatus", "Result" }.Select(name => Text(Scene.TicketGrid, 0, name))));
        Assert.Equal("QH", Sprite(Scene.TicketGrid, 0, "ResultImg"));
        Assert.Equal("- 3", Text(Scene.TicketGrid, 0, "Multiply"));
        Assert.Equal("13-12-2026 08:00:00 PM", Text(Scene.TicketGrid, 0, "DrawTime"));
        Assert.Equal("13-12-2026 09:05:00 AM", Text(Scene.TicketGrid, 0, "TicketTime"));
        Assert.Null(Sprite(Scene.TicketGrid, 1, "ResultImg"));

        // Clicking the first row selects its ticket in the details view.
        Click("TicketRow");
        Assert.Equal(1001, Scene.TicketDetails.SelectedTicketID);
    }

    [Fact]
    public void TicketGridRebindsARecycledRowToATicketNotYetDrawn()
    {
        Scene.TicketGrid.BindDataToGrid(Parse<RetailerTicketList_Response.RetailerTicketList>(Tickets));
        int StaleClicks = 0;
        // A listener added directly to the first row's button must not survive the rebind.
        // Otherwise a recycled row would still fire actions from its previous ticket.
        Row(Scene.TicketGrid, 0).GetComponent<Button>().onClick.AddListener(() => StaleClicks++);
        Scene.TicketGrid.BindDataToGrid(Parse<RetailerTicketList_Response.RetailerTicketList>("[{'TicketID':1003,'ClaimStatus':'Open'}]"));

        // The recycled row must also lose the previous ticket's multiplier and sprite, because the
        // new ticket has no result yet.
        Assert.Equal("", Text(Scene.TicketGrid, 0, "Multiply"));
        Assert.Null(Sprite(Scene.TicketGrid, 0, "ResultImg"));
        Click("TicketRow");
        Assert.Equal(1003, Scene.TicketDetails.SelectedTicketID);
        Assert.Equal(0, StaleClicks);
    }

    [Fact]
    public void ItemGridShowsItemsWithTheirSprites()
    {
        Scene.ItemGrid.BindDataToGrid(Parse<RetailerTicketDetails_Response.RetailerTicketDetails>("[{'Item':'JS','Point':10},{'Item':'KC','Point':5}]"));

        // The item has no Won value, so that cell is empty and the joined text ends in a space.
        Assert.Equal("JS 10 ", Text(Scene.ItemGrid, 0, "Item") + " " + Text(Scene.ItemGrid, 0, "Count") + " " + Text(Scene.ItemGrid, 0, "Won"));
        Assert.Equal("KC", Sprite(Scene.ItemGrid, 1, "ItemImg"));
    }
}
