// Stand-in for the ticket service (a game's server): an HttpListener on loopback that answers the claim and
// cancel URLs from its own data file, TicketService.json, tracking each ticket's state and the retailer's
// balance. Any other URL gets 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class TicketService : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly JObject data = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "TicketService.json")), new JsonSerializerSettings { FloatParseHandling = FloatParseHandling.Decimal });

    /// <summary>
    /// Starts on a free port of 127.0.0.1.
    /// </summary>
    public TicketService()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        BaseURL = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(BaseURL);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string BaseURL { get; }
    public JObject Retailer => (JObject)data["Retailer"];

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            Match route = Regex.Match(context.Request.Url.AbsolutePath, @"^/Ticket/(?:Claim/(\d+)/\w+|Cancel/(\d+))$");
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            JObject answer = route.Success ? Answer(route.Groups[1].Success, route.Groups[1].Value + route.Groups[2].Value, body) : null;
            byte[] bytes = Encoding.UTF8.GetBytes(answer?.ToString() ?? "Not Found");
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    /// <summary>
    /// A winning ticket is claimed once and credits its win; an open ticket is cancelled and refunds its
    /// play. Anything else is refused with a message.
    /// </summary>
    JObject Answer(bool claim, string ticketID, string body)
    {
        JToken ticket = data["Tickets"].FirstOrDefault(t => (string)t["TicketID"] == ticketID);
        string state = (string)ticket?["State"];
        string refusal = (int?)JsonConvert.DeserializeObject<JObject>(body)?["RetailerID"] != (int)Retailer["RetailerID"] ? "Unknown retailer"
            : ticket == null ? "Ticket " + ticketID + " not found"
            : state != (claim ? "Won" : "Open") ? "Ticket " + ticketID + " can't be " + (claim ? "claimed" : "cancelled") + ": " + state
            : null;
        if (refusal != null)
            return new JObject { ["Status"] = false, ["Message"] = refusal };

        ticket["State"] = claim ? "Claimed" : "Cancelled";
        Retailer["Balance"] = (decimal)Retailer["Balance"] + (decimal)ticket[claim ? "ClaimAmt" : "PlayAmt"];
        JObject answer = (JObject)ticket.DeepClone();
        answer["Status"] = true;
        answer["Message"] = "Ticket " + ticketID + (claim ? " claimed" : " cancelled");
        answer["Balance"] = Retailer["Balance"];
        answer["ClaimTime"] = answer["CancelTime"] = DateTime.Now.ToString("s");
        return answer;
    }

    public void Dispose() => listener.Close();
}
