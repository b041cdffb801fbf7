/*
 * Both slips share one header built by Slip, and each adds its own closing lines before the text
 * goes to ReceiptPrinter.
 */
using System;

namespace Assets.scripts.Games
{
    /// <summary>
    /// Formats the claim and cancel slips and sends them to the receipt printer.
    /// </summary>
    public class PrintController
    {
        /// <summary>
        /// This is a 12-hour clock with a marker, so 14:05:09 prints as 02:05:09 PM.
        /// </summary>
        private const string TimeFormat = "dd-MM-yyyy hh:mm:ss tt";

        public void PrintClaim(string DrawName, int TicketID, int GameID, DateTime DrawTime, decimal PlayAmt, decimal ClaimAmt, DateTime ClaimTime)
        {
            ReceiptPrinter.Print(Slip("CLAIM", DrawName, TicketID, GameID, DrawTime, PlayAmt) + $"Claim: {ClaimAmt}\nClaimed: {ClaimTime.ToString(TimeFormat)}");
        }

        public void PrintCancel(string DrawName, int TicketID, int GameID, DateTime DrawTime, decimal PlayAmt, DateTime CancelTime)
        {
            ReceiptPrinter.Print(Slip("CANCEL", DrawName, TicketID, GameID, DrawTime, PlayAmt) + $"Cancelled: {CancelTime.ToString(TimeFormat)}");
        }

        private static string Slip(string Title, string DrawName, int TicketID, int GameID, DateTime DrawTime, decimal PlayAmt)
        {
            // The trailing newline makes each caller's tail start on its own line.
            return $"=== {Title} ===\n{DrawName}\nTicket: {TicketID}\nGame: {GameID}\nDraw: {DrawTime.ToString(TimeFormat)}\nPlay: {PlayAmt}\n";
        }
    }
}
