using System;

namespace Models
{
    public enum GameType
    {
        Card_Joker,
        Number_Draw
    }

    /// <summary>
    /// The signed-in retailer, as the terminal holds it.
    /// </summary>
    public class RetailerData
    {
        public string UserName;
        public decimal Balance;
        public bool AutoClaim, ShowJackpot;
    }

    /// <summary>
    /// Sent as the body of every service request, so the service knows the retailer.
    /// </summary>
    public class CommonRequest
    {
        public int RetailerID;
    }

    /// <summary>
    /// Answer to a claim or a cancel. DrawTime, ClaimTime and CancelTime arrive as text.
    /// </summary>
    public class TicketClaim_Response
    {
        public bool Status;
        public string Message, DrawName, DrawTime, ClaimTime, CancelTime;
        public int GameID;
        public decimal Balance, PlayAmt, ClaimAmt;
    }

    public class RetailerSaleReport_Response
    {
        public class RetailerSaleReport
        {
            public DateTime Date;
            public decimal SalePoint, WinPoint, ClaimPoint, EndsPoint, Commi, NTP;
        }
    }

    public class GetRecentResult_Response
    {
        public class RecentResultList
        {
            public string Result, DrawTime, Multiply;
        }
    }

    public class RetailerTicketList_Response
    {
        public class RetailerTicketList
        {
            public int TicketID, GameID;
            public decimal SalePoint, WinPoint, EndPoint;
            public string ClaimStatus, Result, JackpotMultiply;
            public DateTime DrawTime, TicketTime;
        }
    }

    public class RetailerTicketDetails_Response
    {
        public class RetailerTicketDetails
        {
            public string Item;
            public decimal Point;
        }
    }
}
