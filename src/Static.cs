using System.Collections.Generic;
using Models;
using UnityEngine;

namespace Static
{
    public static class Static_RuntimeVariable
    {
        public static bool LockUserInput;
        public static GameType SelectedGameType;
        public static RetailerData Retailer_Data;
        public static CommonRequest Common_Request;
    }

    public static class Static_Keyboard
    {
        public const KeyCode Key_Close = KeyCode.Escape;
        public const KeyCode Key_Barcode = KeyCode.F1;
        public const KeyCode Key_Claim = KeyCode.Return;
        public const KeyCode Key_CancelTicket = KeyCode.Delete;
    }

    public static class Static_FixedVariable
    {
        public const string Message_InputBarcode = "Please type or scan the ticket number";
        public const string Error_Code_NetworkIssue = "Network issue";
        public const string Message_TicketClaimError = "Ticket claim failed";
        public const string Message_CancelSuccedded = "Ticket cancelled";
        public const string Message_CancelNotAllowed = "This ticket can't be cancelled";
        public const string Message_TicketCancelError = "Ticket cancel failed";
    }

    public static class Static_ServiceVariable
    {
        /// <summary>
        /// The ticket service's base URL, a setting; the start points it at its service.
        /// </summary>
        public static string ServiceURL = "http://127.0.0.1:8080/";
        public static string ServiceURL_TicketClaim => ServiceURL + "Ticket/Claim/{0}/{1}";
        public static string ServiceURL_TicketCancel => ServiceURL + "Ticket/Cancel/{0}";
        /// <summary>
        /// The public key (hex) of the service's certificate, a setting; while empty, no https server is trusted.
        /// </summary>
        public static string ServicePublicKey = "";
        public static int ServiceRequestTimeout = 10;
        public const string ServiceRequestContentHeader = "Content-Type";
        public const string ServiceRequestContentType = "application/json";
    }

    public static class Static_Function
    {
        public static string TruncateLongString(string Text, int MaxLength)
        {
            return Text.Length <= MaxLength ? Text : Text.Substring(0, MaxLength);
        }
    }

    public static class Static_ResultList
    {
        /// <summary>
        /// The twelve Card_Joker results, in the order of the result sprites.
        /// </summary>
        public static readonly List<string> ResultList_12 = new List<string> { "JS", "JH", "JD", "JC", "QS", "QH", "QD", "QC", "KS", "KH", "KD", "KC" };
    }
}
