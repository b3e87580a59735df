/*
 * Checks the game's scripts by running host frames, either on the full scene from
 * ChallengeScene.Load or on a few objects built with Stage, Body and Make. Frames are a fixed 0.02
 * s, so the expected positions and speeds follow from that step. xUnit makes a fresh instance per
 * test, and the constructor gives each test an empty scene and its own prefs file. Parallel runs
 * are switched off because the host, Time, Input, Screen, Random and the ad flag are all static.
 * Time.frameCount, Screen and Random are not reset between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Apps;
using Challenge;
using Models;
using UnityEngine;
using Xunit;
using static ChallengeScene;

// The scene and the stand-in's frame loop are shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
    public JobTests()
    {
        // A new file per test keeps best scores from leaking between tests or into the user's real
        // prefs file.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Host.NewScene();
    }

    public void Dispose()
    {
        // File.Delete does not throw when the file was never written.
        File.Delete(PlayerPrefs.path);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    /// <summary>
    /// A main camera at the origin and the player that dots follow.
    /// </summary>
    static void Stage()
    {
        var camera = Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        Make("Player", 0, 0.5f, Tag.Player).AddComponent<Player>();
    }

    /// <summary>
    /// A plain colliding body: no script, no tag, zero velocity, radius 0.05.
    /// </summary>
    static GameObject Body(float x, float y)
    {
        var made = Make("Body", x, y);
        made.AddComponent<Rigidbody2D>();
        made.AddComponent<Collider2D>().radius = 0.05f;
        return made;
    }

    static int DotsLeft()
    {
        return GameObject.FindGameObjectsWithTag(Tag.Dot).Length;
    }

    /// <summary>
    /// After the first frame the camera is at 0.02 and the player has moved with it from -0.4 to
    /// -0.38. The score shows 0 after frame one and 1 after frame two.
    /// </summary>
    [Fact]
    public void RoundHidesTheAdCountsTheScoreAndScrollsFaster()
    {
        AdMobManager.instance.show();
        var controller = ChallengeScene.Load();
        Host.Frame();
        Assert.False(AdMobManager.instance.shown);
        Assert.Equal("0", controller.headerBar.scoreBoardLabel.text);
        Assert.Equal(0.02f, Camera.main.transform.position.y, 5);
        Assert.Equal(-0.38f, controller.player.transform.position.y, 5);
        Host.Frame();
        Assert.Equal("1", controller.headerBar.scoreBoardLabel.text);

        Frames(98);
        float before = Camera.main.transform.position.y;
        Host.Frame();
        // The 101st frame's step is (1 + 100 * 0.02 / 100) * 0.02 = 1.02 * 0.02 = 0.0204, so
        // scrolling speeds up as frames pass.
        Assert.Equal((1 + 100 * 0.02f / 100) * 0.02f, Camera.main.transform.position.y - before, 5);
    }

    [Fact]
    public void ObstacleGroupsAppearAboveTheCameraAfterEachInterval()
    {
        var controller = ChallengeScene.Load();
        Host.Frame();
        // The first group appears on the first frame, 2 above the camera.
        Assert.Single(controller.obstacleGroupList);
        Assert.Equal(Camera.main.transform.position.y + 2, controller.obstacleGroupList[0].transform.position.y, 5);
        Frames(90);
        // Ninety-one frames pass with only that group; the second comes on the 92nd frame.
        Assert.Single(controller.obstacleGroupList);
        Host.Frame();
        Assert.Equal(2, controller.obstacleGroupList.Count);
    }

    [Fact]
    public void ObstacleGroupsNeverRepeatThePreviousPrefab()
    {
        // A fixed seed fixes the sequence of picks.
        UnityEngine.Random.seed = 3;
        var controller = ChallengeScene.Load();
        // Takes the pair's two obstacles out of the scene. The prefab originals are already out.
        Host.objects.RemoveAll(o => o.GetComponent<Obstacle>() != null);
        // The dots follow the player to the right edge, away from every obstacle.
        foreach (var command in new[] { "down 0 0", "wait 1", "move 200 0", "wait 1", "up", "wait 1600" })
            Program.Run(command);
        // Instantiate copies the original's name, so each group's name tells which prefab it came
        // from.
        var names = controller.obstacleGroupList.Select(group => group.name).ToList();
        Assert.True(names.Count > 15);
        for (int i = 1; i < names.Count; i++)
            Assert.NotEqual(names[i - 1], names[i]);

        // One prefab is picked again and again.
        var only = controller.originalObstacleGroupList[0];
        // With one prefab left, the no-repeat rule must still yield a group each interval, and
        // every new one is that prefab.
        controller.originalObstacleGroupList = new List<GameObject> { only };
        Program.Run("wait 200");
        Assert.True(controller.obstacleGroupList.Count > names.Count + 1);
        Assert.All(controller.obstacleGroupList.Skip(names.Count), group => Assert.Equal(only.name, group.name));
    }

    [Fact]
    public void GameOverOnlyOnceNoDotIsLeft()
    {
        var controller = ChallengeScene.Load();
        var panel = controller.gameOverPanel;
        var dots = GameObject.FindGameObjectsWithTag(Tag.Dot);
        foreach (var dot in dots.Skip(1))
            UnityEngine.Object.Destroy(dot);
        // One dot is left, so three frames pass without game over.
        Frames(3);
        Assert.False(panel.gameObject.activeSelf);

        UnityEngine.Object.Destroy(dots[0]);
        Host.Frame();
        // Game over shows in the same frame the last dot is gone, and the ad banner comes back.
        Assert.True(panel.gameObject.activeSelf);
        Assert.True(AdMobManager.instance.shown);
        string shown = controller.headerBar.scoreBoardLabel.text;
        Frames(2);
        // The score label stays frozen on the frames after game over.
        Assert.Equal(shown, controller.headerBar.scoreBoardLabel.text);
        // Four frames ran in all and the final score is 4. The prefs file is fresh, so that score
        // is a new best and is saved.
        Assert.Equal("4", panel.currentScoreValueLabel.text);
        Assert.Equal("4", panel.bestScoreValueLabel.text);
        Assert.Equal(4, PlayerPrefs.GetInt(PlayerPrefKey.ChallengeBestScore, 0));
        Assert.True(panel.newRecordSprite.gameObject.activeSelf);
    }

    [Fact]
    public void BestScoreIsSavedOnlyWhenStrictlyHigher()
    {
        var panel = ChallengeScene.Load().gameOverPanel;
        PlayerPrefs.SetInt(PlayerPrefKey.ChallengeBestScore, 50);
        PlayerPrefs.SetInt(PlayerPrefKey.EndlessBestScore, 10);
        foreach (int score in new[] { 50, 49 })
        {
            // Set before each call, so the assert shows that UpdateScore hides the sprite when the
            // score only equals or falls below the best of 50.
            panel.newRecordSprite.gameObject.SetActive(true);
            panel.UpdateScore(score);
            Assert.Equal(score.ToString(), panel.currentScoreValueLabel.text);
            Assert.Equal("50", panel.bestScoreValueLabel.text);
            Assert.False(panel.newRecordSprite.gameObject.activeSelf);
        }
        panel.UpdateScore(51);
        Assert.Equal("51", panel.bestScoreValueLabel.text);
        Assert.True(panel.newRecordSprite.gameObject.activeSelf);
        // Only the challenge key is written; the endless best stays at 10.
        Assert.Equal(10, PlayerPrefs.GetInt(PlayerPrefKey.EndlessBestScore, 0));
    }

    [Fact]
    public void GameOverButtonsLoadChallengeAndTitle()
    {
        var panel = ChallengeScene.Load().gameOverPanel.gameObject;
        // Host.Send skips scripts on inactive objects, so the panel must be shown before the
        // messages reach it.
        panel.SetActive(true);
        panel.SendMessage("TryAgainButtonClicked", null);
        Assert.Equal(Scene.Challenge, Host.levelToLoad);
        panel.SendMessage("QuitButtonClicked", null);
        Assert.Equal(Scene.Title, Host.levelToLoad);
    }

    [Fact]
    public void PlayerFollowsTheDragOneFrameAfterThePressWithinItsBounds()
    {
        Stage();
        var player = GameObject.FindGameObjectWithTag(Tag.Player).transform;
        // Each tuple gives a command and the expected player x and y after one frame. Moves before
        // the press and the press frame itself leave the player at (0, 0.5). The next 20-pixel
        // drag moves it by 0.1, from 0 to 0.1 and from 0.5 to 0.6. Larger drags stop at x ±0.6, y
        // 0.9 and y -0.7. After "up", moves are ignored.
        var steps = new[]
        {
            Tuple.Create("move 100 100", 0f, 0.5f), Tuple.Create("move 140 140", 0f, 0.5f),
            Tuple.Create("down 160 140", 0f, 0.5f), Tuple.Create("move 180 160", 0.1f, 0.6f),
            Tuple.Create("move 380 160", 0.6f, 0.6f), Tuple.Create("move 0 160", -0.6f, 0.6f),
            Tuple.Create("move 0 1000", -0.6f, 0.9f), Tuple.Create("move 0 -1000", -0.6f, -0.7f),
            Tuple.Create("up", -0.6f, -0.7f), Tuple.Create("move 100 -900", -0.6f, -0.7f),
        };
        foreach (var step in steps)
        {
            Program.Run(step.Item1);
            Host.Frame();
            Assert.Equal(step.Item2, player.position.x, 5);
            Assert.Equal(step.Item3, player.position.y, 5);
        }
    }

    [Fact]
    public void DotsHeadForThePlayerWithYCountingMore()
    {
        Stage();
        var right = ChallengeScene.Dot(0.4f, 0.5f).GetComponent<Rigidbody2D>();
        var below = ChallengeScene.Dot(0, 0.1f).GetComponent<Rigidbody2D>();
        // Start runs in the same frame as FixedUpdate, so velocities are set on the first frame.
        Host.Frame();
        // Both dots are 0.4 from the player. Along x that gives speed 2 toward it; along y the
        // same offset gives 5.
        Assert.Equal(-2f, right.velocity.x, 4);
        Assert.Equal(0f, right.velocity.y, 4);
        Assert.Equal(5f, below.velocity.y, 4);
    }

    [Fact]
    public void DotsAreCappedAt25AndRemovedOnlyFarBelowTheCamera()
    {
        Stage();
        var far = ChallengeScene.Dot(10, 0.5f).GetComponent<Rigidbody2D>();
        ChallengeScene.Dot(0.5f, -1.05f);
        ChallengeScene.Dot(-0.5f, -1.15f);
        Host.Frame();
        // Ten units to the right gives a speed capped at 25.
        Assert.Equal(-25f, far.velocity.x, 4);
        // With the camera at 0, the dot at y -1.05 stays and the one at -1.15 is removed. What is
        // left is the far dot and the -1.05 dot.
        Assert.Equal(2, DotsLeft());
    }

    [Fact]
    public void RedObstaclesAndDamageWallsRemoveOnlyDots()
    {
        Stage();
        Body(-0.4f, 0).AddComponent<Obstacle>().color = ObstacleColor.Red;
        ChallengeScene.Dot(-0.4f, 0);
        Body(0, 0).AddComponent<Obstacle>().color = ObstacleColor.Yellow;
        var yellowsDot = ChallengeScene.Dot(0, 0);
        Body(0.4f, 0).AddComponent<DamageObstacle>();
        var other = Body(0.4f, 0);
        // 0.02 from the wall, within 0.05 + 0.03 = 0.08, so the wall's collision reaches it. The
        // plain body at 0.4 overlaps the wall too but stays.
        ChallengeScene.Dot(0.42f, 0);
        Host.Frame();
        Assert.Equal(new[] { yellowsDot }, GameObject.FindGameObjectsWithTag(Tag.Dot));
        Assert.Contains(other, Host.objects);
    }

    [Fact]
    public void ObstaclesMoveInOppositeDirectionsByType()
    {
        var types = new[] { ObstacleMovementType.UpDown, ObstacleMovementType.DownUp, ObstacleMovementType.RightLeft,
                            ObstacleMovementType.LeftRight, ObstacleMovementType.UnMove };
        var bodies = types.Select(type =>
        {
            var obstacle = Make("Obstacle", 0, 0).AddComponent<Obstacle>();
            obstacle.movementType = type;
            // Obstacle's RequireComponent has already added the Rigidbody2D, so rigidbody2D is not
            // null.
            return obstacle.rigidbody2D;
        }).ToList();
        var animation = Make("Animated", 0, 0).AddComponent<ObstacleAnimation>();
        animation.movementType = ObstacleMovementType.RightLeft;
        var pair = Make("ObstaclePair", 0, 0).AddComponent<ObstacleMovement>();
        pair.obstacles = new List<GameObject> { Make("Left", 0, 0), Make("Right", 0, 0) };
        Host.Frame();

        Assert.NotEqual(0f, bodies[0].velocity.y);
        Assert.Equal(0f, bodies[0].velocity.x);
        Assert.Equal(-bodies[0].velocity.y, bodies[1].velocity.y);
        Assert.NotEqual(0f, bodies[2].velocity.x);
        Assert.Equal(0f, bodies[2].velocity.y);
        Assert.Equal(-bodies[2].velocity.x, bodies[3].velocity.x);
        Assert.Equal(new Vector2(), bodies[4].velocity);
        // RightLeft moves 0.3 per second: 0.3 * 0.02 = 0.006 on the first frame.
        Assert.Equal(0.3f * 0.02f, animation.transform.position.x, 5);
        float sway = pair.obstacles[0].transform.position.x;
        // The sway uses Time.time, which counts every frame since start across all tests, so the
        // expected value is read from Time.time rather than fixed.
        Assert.Equal(0.005f * Mathf.Sin(Time.time), sway, 6);
        Assert.Equal(-sway, pair.obstacles[1].transform.position.x);
    }

    [Fact]
    public void ObstacleAnimationTurnsOncePastEachBound()
    {
        var animation = Make("Animated", 0.29f, 0).AddComponent<ObstacleAnimation>();
        animation.movementType = ObstacleMovementType.LeftRight;
        var xs = Enumerable.Range(0, 4).Select(i => { Host.Frame(); return animation.transform.position.x; }).ToList();
        // Starting at 0.29 and moving right 0.006 a frame: 0.296, then 0.302, which is past 0.3.
        // The direction then flips once, giving 0.296 and 0.290.
        Assert.Equal(new[] { 0.296f, 0.302f, 0.296f, 0.290f }, xs.Select(x => (float)Math.Round(x, 3)));

        // The object is now moving left. The next frame reaches -0.305, past -0.3, and turns; the
        // one after brings it back to -0.299.
        animation.transform.position = new Vector3(-0.299f, 0, 0);
        Frames(2);
        Assert.Equal(-0.299f, animation.transform.position.x, 5);
    }

    [Fact]
    public void ItemDotCopiesTheFirstDotThatEntersIt()
    {
        Stage();
        var item = Make("ItemDot", 0, 0);
        item.AddComponent<ItemDot>().originalDot = Host.Prefab(ChallengeScene.Dot(5, 5));
        // The radius keeps the default 0.5, so every object made below overlaps the item.
        item.AddComponent<Collider2D>().isTrigger = true;
        Body(0, 0);
        Host.Frame();
        Assert.Contains(item, Host.objects);
        // The plain body does not consume the item, and the original dot is out of the scene, so
        // no dot is counted.
        Assert.Equal(0, DotsLeft());

        ChallengeScene.Dot(0.01f, 0.02f);
        Host.Frame();
        Assert.DoesNotContain(item, Host.objects);
        // The item is destroyed, and a copy of the original dot appears at the entering dot's x of
        // 0.01.
        Assert.Equal(new[] { 0.01f, 0.01f }, GameObject.FindGameObjectsWithTag(Tag.Dot).Select(dot => dot.transform.position.x));

        ChallengeScene.Dot(0, 0);
        Host.Frame();
        // The item is gone, so a later dot makes no copy: the count is 2 + 1 = 3.
        Assert.Equal(3, DotsLeft());
    }

    [Fact]
    public void BackgroundOffsetScrollsAndWraps()
    {
        var material = new Material();
        var background = Make("Background", 0, 0);
        background.AddComponent<Renderer>().sharedMaterial = material;
        background.AddComponent<Background>();
        var offsets = Enumerable.Range(0, 60).Select(i => { Host.Frame(); return material.GetTextureOffset("_MainTex").y; }).ToList();
        Assert.All(offsets, offset => Assert.InRange(offset, 0f, 1f));
        // Adding 1 before "% 1" turns a wrapping step, such as 0.99 to 0.01 (-0.98), into 0.02,
        // just like a plain step.
        Assert.All(offsets.Zip(offsets.Skip(1), (a, b) => b - a + 1), step => Assert.Equal(0.02f, step % 1, 4));
    }

    [Fact]
    public void ViewportFollowsTheTwoCorners()
    {
        // These values are not restored after the test.
        Screen.width = 1000;
        Screen.height = 500;
        var source = Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        source.orthographicSize = 250;
        var viewport = Make("UICamera", 0, 0).AddComponent<UIViewport>();
        viewport.topLeft = Make("TopLeft", -400, 150).transform;
        viewport.bottomRight = Make("BottomRight", 100, -150).transform;
        // With width 1000, height 500 and size 250 at the origin, WorldToScreenPoint maps (x, y)
        // to (500 + x, 250 + y). TopLeft becomes (100, 400) and BottomRight becomes (600, 100). So
        // rect x = 100/1000 = 0.1, y = 100/500 = 0.2, width = 500/1000 = 0.5, height = 300/500 =
        // 0.6.
        Host.Frame();
        var rect = viewport.camera.rect;
        Assert.Equal(new[] { 0.1f, 0.2f, 0.5f, 0.6f },
                     new[] { rect.x, rect.y, rect.width, rect.height }.Select(v => (float)Math.Round(v, 5)));
        Assert.Equal(0.6f, viewport.camera.orthographicSize, 5);
    }

    [Fact]
    public void TiledSpriteReportsTiled()
    {
        Assert.Equal(UISprite.Type.Tiled, Make("Tiled", 0, 0).AddComponent<UITiledSprite>().type);
    }
}
