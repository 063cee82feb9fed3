/*
 * Reads commands from standard input and drives the game one command at a time. It first loads the
 * scene with the save folder taken from the first argument, or "save" when there is none. Run
 * turns each line into engine steps, touches, clicks or contacts, and returns false for an unknown
 * or malformed command, which prints the usage again. Any exception from the game is printed and
 * the loop goes on. Status is rebuilt from GameData.instance after every line.
 */
using System;
using UnityEngine;

// Hace de motor: carga la escena, corre el bucle y convierte cada línea escrita en toques, pulsaciones y contactos.
const string usage = "commands: step N | touch X | release | click NAME | contact NAME [OTHER] | quit";
// Set before Scene.Load, so the folder is already in place when the scene's scripts wake.
Application.persistentDataPath = args.Length > 0 ? args[0] : "save";
Scene.Load();
Console.WriteLine(usage);
Console.WriteLine(Status());

string line;
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries drops the gaps left by repeated spaces, so "step   3" still gives two
    // words.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "quit")
    {
        break;
    }
    try
    {
        if (!Run(words))
        {
            Console.WriteLine(usage);
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e);
    }
    Console.WriteLine(Status());
}

static bool Run(string[] words)
{
    switch (words[0])
    {
        // Each step is 0.02 s of game time at timeScale 1, so "step 50" advances one second; a
        // negative count runs no steps but still counts as a valid command.
        case "step" when words.Length == 2 && int.TryParse(words[1], out int steps):
            for (int i = 0; i < steps; i++)
            {
                Engine.Step();
            }
            return true;
        case "touch" when words.Length == 2 && float.TryParse(words[1], out float x):
            Input.Press(x);
            return true;
        case "release" when words.Length == 1:
            Input.Lift();
            return true;
        // An unknown name makes Find return null, the pattern fails and the usage is shown; a
        // known one gets a whole press and release.
        case "click" when words.Length == 2 && GameObject.Find(words[1]) is GameObject button:
            button.SendMessage("OnMouseDown");
            button.SendMessage("OnMouseUp");
            return true;
        case "contact" when words.Length == 2 || words.Length == 3:
            GameObject one = GameObject.Find(words[1]);
            // With one name, the other side is the rider's "Collider" child, tagged Player by
            // Scene.
            GameObject other = words.Length == 3 ? GameObject.Find(words[2]) : GameData.instance.playerData.transform.Find("Collider").gameObject;
            // Contact is false when either object has no enabled collider, which also prints the
            // usage.
            return one != null && other != null && Engine.Contact(one, other);
    }
    return false;
}

// Lo que se vería en pantalla
static string Status()
{
    GameData data = GameData.instance;
    if (data == null)
    {
        // GameData.instance is set by the first step that Scene.Load runs, so this shows only
        // before loading ends.
        return "loading";
    }
    ScreenController screens = data.screencontroller;
    string showing = "";
    // Active screens are listed in this fixed order; each name is followed by a space, which the
    // Trim below removes.
    foreach (GameObject screen in new[] { screens.Menu_Camera, screens.GameScreen, screens.Tutorial_Camera, screens.Pause_Camera, screens.Popup_Camera, screens.PuntuationMenu_Camera, screens.Closet_Camera, screens.Transition_Camera })
    {
        showing += screen.activeSelf ? screen.name + " " : "";
    }
    PlayerData player = data.playerData;
    string status = $"[{showing.Trim()}] score {Label(data.scoreFlags.transform, 0)} flag {data.scoreFlags.GetComponent<SpriteRenderer>().sprite?.name ?? "-"}"
        + $" coins {Label(data.coinManager.transform, 0)} | rider {player.stateMachine?.index_state.ToString() ?? "-"} speed {player.velocity.magnitude:0.00}"
        + $" | avalanche {data.avalancha.distFromPlayer:0.00}";
    // FinalScore's children are RunFlag, RunScore, BestFlag and HighScore, in the order Scene
    // creates them.
    if (screens.PuntuationMenu_Camera.activeSelf)
    {
        Transform final = data.finalScore.transform;
        status += $" | run {final.GetChild(0).GetComponent<SpriteRenderer>().sprite?.name} {Label(final, 1)} best {final.GetChild(2).GetComponent<SpriteRenderer>().sprite?.name} {Label(final, 3)}";
    }
    return status;
}

static string Label(Transform parent, int child)
{
    // Throws when the child index is missing or that child has no TextMesh.
    return parent.GetChild(child).GetComponent<TextMesh>().text;
}
