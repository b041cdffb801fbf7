/*
 * Show and Walk turn the scene into a flat map of object name to displayed value, and the loop
 * keeps the last map in shown so each pass prints only the differences. Every input line becomes
 * one simulated action: a key held for a single frame, typing into the focused field, a button
 * click, a scanned code, or JSON bound straight into one of the grids. After that action, one
 * frame runs, so Update sees the action's results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Models;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

// The Unity player's part: starts the ticket service stand-in, signs in and builds the scene, runs Start,
// then one frame for each line of standard input, and prints what changed on screen after each line.
using (TicketService service = new TicketService())
{
    Scene scene = new Scene(service);
    // This first frame has no keys down; it exists only to run Start on every active behaviour
    // before any input arrives.
    Player.Frame();
    // Comparing against an empty map makes every visible value print once as the starting screen.
    Dictionary<string, string> shown = Show(scene, new Dictionary<string, string>());
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        // The split limit of 2 keeps the rest of the line whole: "type 12 34" gives the text "12
        // 34", and an empty line falls to the default case.
        string[] words = line.Trim().Split(' ', 2);
        string text = words.Length > 1 ? words[1] : "";
        KeyCode[] keys = new KeyCode[0];
        try
        {
            switch (words[0])
            {
                case "key":
                    // A name outside KeyCode throws here, so no frame runs for that line.
                    keys = new[] { Enum.Parse<KeyCode>(text) };
                    break;
                case "type":
                    // Only active fields are searched, and typing with no focused field is dropped
                    // silently.
                    GameObject.FindObjectsOfType<InputField>().FirstOrDefault(field => field.isFocused)?.text += text;
                    break;
                case "click":
                    string[] target = text.Split(' ');
                    // The optional number is 1-based among active buttons of that name: "click
                    // TicketRow 2" presses the second row. A missing button or a non-numeric index
                    // throws and is caught below.
                    GameObject.FindObjectsOfType<Button>().Where(button => button.gameObject.name == target[0]).ElementAt(target.Length > 1 ? int.Parse(target[1]) - 1 : 0).onClick.Invoke();
                    break;
                case "scan":
                    // Decode raises the scan only while the camera plays, so a scan before capture
                    // starts does nothing.
                    scene.Camera.Decode(text);
                    break;
                case "report":
                    scene.ReportGrid.BindDataToGrid(JsonConvert.DeserializeObject<List<RetailerSaleReport_Response.RetailerSaleReport>>(text));
                    break;
                case "results":
                    scene.ResultGrid.BindDataToGrid(JsonConvert.DeserializeObject<List<GetRecentResult_Response.RecentResultList>>(text));
                    break;
                case "tickets":
                    scene.TicketGrid.BindDataToGrid(JsonConvert.DeserializeObject<List<RetailerTicketList_Response.RetailerTicketList>>(text));
                    break;
                case "items":
                    scene.ItemGrid.BindDataToGrid(JsonConvert.DeserializeObject<List<RetailerTicketDetails_Response.RetailerTicketDetails>>(text));
                    break;
                default:
                    Console.WriteLine("unknown: " + line);
                    break;
            }
            Player.Frame(keys);
        }
        catch (Exception e)
        {
            // Unity logs an exception of a script and plays on.
            Console.WriteLine("exception: " + e.GetBaseException().Message);
        }
        // This runs after an exception too, so changes made before the throw are still printed.
        shown = Show(scene, shown);
    }
}

/// <summary>
/// Prints each text, field and sprite that changed, appeared or went hidden; a name seen again in the
/// same screen gets its count, as "SaleDate 2".
/// </summary>
static Dictionary<string, string> Show(Scene scene, Dictionary<string, string> before)
{
    Dictionary<string, string> now = new Dictionary<string, string>();
    Walk(scene.Canvas.transform, now);
    // The selected ticket shows in no Text, so it is put into the snapshot by hand.
    now["SelectedTicketID"] = scene.TicketDetails.SelectedTicketID.ToString();
    foreach (KeyValuePair<string, string> pair in now.Where(pair => !before.TryGetValue(pair.Key, out string old) || old != pair.Value))
        Console.WriteLine(pair.Key + ": " + pair.Value);
    foreach (string name in before.Keys.Except(now.Keys))
        Console.WriteLine(name + ": (hidden)");
    return now;
}

// Walk is depth-first and records a node before its children, so the numbering of repeated names
// follows that order. A suffix therefore names a position, not a fixed object.
static void Walk(Transform node, Dictionary<string, string> shown)
{
    foreach (Transform child in node)
    {
        // An inactive child is skipped with its whole subtree.
        if (!child.gameObject.activeSelf)
            continue;
        string value = child.GetComponent<InputField>()?.text ?? child.GetComponent<Text>()?.text;
        Image image = child.GetComponent<Image>();
        // An Image outranks any text on the same object, and one without a sprite reads "none".
        if (image != null)
            value = image.sprite?.name ?? "none";
        if (value != null)
        {
            string key = child.gameObject.name;
            // Suffixes start at 2: the third "Result" becomes "Result 3".
            for (int count = 2; shown.ContainsKey(key); count++)
                key = child.gameObject.name + " " + count;
            shown[key] = value;
        }
        Walk(child, shown);
    }
}
