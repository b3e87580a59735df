// The start: the host's part and no more. It loads the Controller's scene, runs frames, takes the
// mouse from commands typed on standard input and prints what the screen shows.
using System;
using Apps;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// An optional first argument seeds Random, so obstacle picks repeat from run to run. A
    /// non-number makes int.Parse throw. The loop ends at end of input or when Run reports the
    /// title scene.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0)
            UnityEngine.Random.seed = int.Parse(args[0]);
        ChallengeScene.Load();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    /// <summary>
    /// Carries out one command; false once the title scene is loaded.
    /// </summary>
    public static bool Run(string line)
    {
        // Runs of spaces are dropped. A blank line gives "", which matches no case and is reported
        // as unknown.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            // Pressing also moves: control falls through to "move" with the same coordinates. A
            // press only counts as "down" if the button was not already held, and that lasts until
            // the end of the next host frame.
            case "down":
                Input.SetMouseButton(true);
                goto case "move";
            case "move":
                // Missing coordinates make words[1] or words[2] throw; text that is not a number
                // makes float.Parse throw.
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                return true;
            case "up":
                Input.SetMouseButton(false);
                return true;
            case "wait":
                // Runs up to n frames and stops early once a frame loads the title. A count of
                // zero or less runs none.
                for (int i = int.Parse(words[1]); i > 0; i--)
                    if (!Frame())
                        return false;
                return true;
            case "click":
                // Any other button name breaks out to the "unknown command" message.
                if (words[1] != "TryAgain" && words[1] != "Quit")
                    break;
                // As NGUI's button message, within a frame; no button object is modelled.
                ChallengeScene.controller.gameOverPanel.gameObject.SendMessage(words[1] + "ButtonClicked", null);
                // The frame runs after the message, so a LoadLevel asked for by the handler is
                // acted on at once.
                return Frame();
        }
        Console.WriteLine("Unknown command, skipped: " + line);
        return true;
    }

    static bool Frame()
    {
        // The panel, and whether it shows, are taken before the frame. A change from hidden to
        // shown is then reported once per game over.
        var panel = ChallengeScene.controller.gameOverPanel;
        bool panelShown = panel.gameObject.activeSelf;
        Host.Frame();
        // Time.frameCount is never reset by a scene load, so this prints every 50th frame since
        // start, not since the last load.
        if (Time.frameCount % 50 == 0)
            Print();
        if (!panelShown && panel.gameObject.activeSelf)
            Console.WriteLine("Game over panel: score {0}, best {1}, new record {2}", panel.currentScoreValueLabel.text,
                    panel.bestScoreValueLabel.text, panel.newRecordSprite.gameObject.activeSelf ? "shown" : "hidden");
        string level = Host.levelToLoad;
        if (level == null)
            return true;
        // Only the title ends the run. Any other level name rebuilds this same scene; Load's
        // NewScene clears levelToLoad.
        if (level == Scene.Title)
        {
            Console.WriteLine("Title scene loaded; it has no script in this code.");
            return false;
        }
        Console.WriteLine(level + " scene loaded");
        ChallengeScene.Load();
        return true;
    }

    static void Print()
    {
        // Camera.main finds the camera by tag. The dot count covers only active objects left in
        // the scene.
        Vector3 player = ChallengeScene.controller.player.transform.position, camera = Camera.main.transform.position;
        Rect rect = ChallengeScene.viewport.rect;
        Console.WriteLine("frame {0}: header {1} | dots {2} | player ({3:F2}, {4:F2}) | camera y {5:F2} | background offset {6:F2}"
                + " | viewport ({7:F2}, {8:F2}, {9:F2}, {10:F2}) size {11:F2} | ad {12}", Time.frameCount,
                ChallengeScene.controller.headerBar.scoreBoardLabel.text, GameObject.FindGameObjectsWithTag(Tag.Dot).Length,
                player.x, player.y, camera.y, ChallengeScene.background.GetTextureOffset("_MainTex").y, rect.x, rect.y,
                rect.width, rect.height, ChallengeScene.viewport.orthographicSize, AdMobManager.instance.shown ? "shown" : "hidden");
    }
}
