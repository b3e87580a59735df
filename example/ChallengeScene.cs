// The Controller's scene, built in code as the scene file and the Inspector would set it up.
using System.Collections.Generic;
using Apps;
using Challenge;
using Challenge.Panels;
using Models;
using UnityEngine;

/// <summary>
/// Builds the playable scene in code. Program and the tests call Load, then read its objects
/// through the static fields below.
/// </summary>
public static class ChallengeScene
{
    /// <summary>
    /// The Controller of the last Load; each reload replaces it, so Program.Frame reads it anew
    /// after a level change.
    /// </summary>
    public static Controller controller;
    /// <summary>
    /// The material on the Background object. Print reports its "_MainTex" offset, which the
    /// Background script changes frame by frame.
    /// </summary>
    public static Material background;
    /// <summary>
    /// The Camera on the UICamera object. Print reports its rect and orthographicSize.
    /// </summary>
    public static Camera viewport;

    public static Controller Load()
    {
        // Must come first: it clears the host's object list, started scripts and contacts, so
        // nothing from a previous scene is updated or collides. Every GameObject made afterwards
        // joins the new scene.
        Host.NewScene();
        // Camera.main looks up the first active object tagged MainCamera, so this must stay the
        // only one.
        var mainCamera = Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.orthographicSize = 1;

        background = new Material();
        var back = Make("Background", 0, 0);
        back.AddComponent<Renderer>().sharedMaterial = background;
        back.AddComponent<Background>();

        var player = Make("Player", 0, -0.4f, Tag.Player).AddComponent<Player>();
        // Five dots around the player. Example: i = 1 gives x = 0.05 * -1 = -0.05 and y = -0.4 -
        // 0.02 = -0.42, so odd dots sit a little lower.
        for (int i = 0; i < 5; i++)
            Dot(0.05f * (i - 2), -0.4f - 0.02f * (i % 2));

        var header = Make("HeaderBar", 0, 0.9f).AddComponent<HeaderBar>();
        header.scoreBoardLabel = header.gameObject.AddComponent<UILabel>();
        Make("HeaderBackground", 0, 0.9f).AddComponent<UITiledSprite>();

        var panel = Make("GameOverPanel", 0, 0).AddComponent<GameOverPanel>();
        panel.currentScoreValueLabel = Make("CurrentScore", 0, 0.2f).AddComponent<UILabel>();
        panel.bestScoreValueLabel = Make("BestScore", 0, 0).AddComponent<UILabel>();
        panel.newRecordSprite = Make("NewRecord", 0, 0.4f).AddComponent<UISprite>();
        // Starts hidden; Program.Frame treats the switch to active as the game-over moment.
        panel.gameObject.SetActive(false);

        var ui = Make("UICamera", 0, 0).AddComponent<UIViewport>();
        viewport = ui.camera;
        ui.topLeft = Make("TopLeft", -0.6f, 1).transform;
        ui.bottomRight = Make("BottomRight", 0.6f, 0.8f).transform;

        // The pair's two obstacles stay in the scene at y 4, x ±0.5, unlike the four prefabs
        // below.
        var pair = Make("ObstaclePair", 0, 0).AddComponent<ObstacleMovement>();
        pair.obstacles.Add(Obstacle("LeftObstacle", ObstacleColor.Red, -0.5f, 4));
        pair.obstacles.Add(Obstacle("RightObstacle", ObstacleColor.Red, 0.5f, 4));

        var red = Obstacle("RedObstacle", ObstacleColor.Red, 0, 0);
        red.GetComponent<Obstacle>().movementType = ObstacleMovementType.RightLeft;
        var yellow = Obstacle("YellowObstacle", ObstacleColor.Yellow, 0, 0);
        yellow.AddComponent<ObstacleAnimation>().movementType = ObstacleMovementType.LeftRight;
        var wall = Make("DamageWall", 0, 0);
        wall.AddComponent<DamageObstacle>();
        // Not a trigger, so an overlapping dot gets OnCollisionEnter2D rather than
        // OnTriggerEnter2D.
        wall.AddComponent<Collider2D>().radius = 0.15f;
        var item = Make("ItemDot", 0, 0);
        // The dot is made in the scene for a moment, then Host.Prefab takes it out so it is not
        // counted, moved or hit.
        item.AddComponent<ItemDot>().originalDot = Host.Prefab(Dot(0, 0));
        var trigger = item.AddComponent<Collider2D>();
        trigger.radius = 0.05f;
        trigger.isTrigger = true;

        controller = Make("Controller", 0, 0).AddComponent<Controller>();
        controller.headerBar = header;
        controller.gameOverPanel = panel;
        controller.player = player;
        controller.originalObstacleGroupList = new List<GameObject> { red, yellow, wall, item };
        // Takes each original out of Host.objects so it is never updated, found or collided. The
        // Controller's copies come from Instantiate, which puts them back in the scene.
        controller.originalObstacleGroupList.ForEach(prefab => Host.Prefab(prefab));
        return controller;
    }

    /// <summary>
    /// Every object made here joins the loaded scene at z = 0. The default tag matches GameObject's
    /// own default.
    /// </summary>
    public static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    public static GameObject Dot(float x, float y)
    {
        var dot = Make("Dot", x, y, Tag.Dot);
        dot.AddComponent<Dot>();
        dot.AddComponent<Rigidbody2D>();
        // The Rigidbody2D lets the host step move the dot by its velocity. Radius 0.03 makes two
        // dots touch closer than 0.06.
        dot.AddComponent<Collider2D>().radius = 0.03f;
        return dot;
    }

    /// <summary>
    /// [RequireComponent] adds the Rigidbody2D.
    /// </summary>
    static GameObject Obstacle(string name, ObstacleColor color, float x, float y)
    {
        var obstacle = Make(name, x, y);
        obstacle.AddComponent<Obstacle>().color = color;
        obstacle.AddComponent<Collider2D>().radius = 0.1f;
        return obstacle;
    }
}
