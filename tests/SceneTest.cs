/*
 * Gives each test its own ticket service and scene, routes console output (where the receipt
 * printer writes) into Printed, and runs a first frame so Start runs. Click and Shown then drive
 * and read the scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene, signed in to a fresh ticket service, with the printer's slips caught.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly TicketService Service = new TicketService();
    protected readonly Scene Scene;
    protected readonly StringWriter Printed = new StringWriter();

    protected SceneTest()
    {
        Scene = new Scene(Service);
        Console.SetOut(Printed);
        Player.Frame();
    }

    public void Dispose() => Service.Dispose();

    protected void Click(string Name)
    {
        // Only buttons on active objects are found, and First throws when no button has that name.
        GameObject.FindObjectsOfType<Button>().First(button => button.gameObject.name == Name).onClick.Invoke();
        Player.Frame();
    }

    protected string Shown(string Path) => Scene.Canvas.transform.Find(Path).GetComponent<Text>().text;

    protected static Transform Row(Component Grid, int Index) => Grid.transform.Cast<Transform>().ElementAt(Index);
}
