using UnityEngine;

/// <summary>
/// The ticket details view; the ticket grid sets the ticket it shows.
/// </summary>
public class TicketDetails : MonoBehaviour
{
    public int SelectedTicketID;
}
