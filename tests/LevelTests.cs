/*
 * Plays the first level end to end through Play's text commands and checks the results in printed
 * lines, "show" dumps of the UI, components gathered by All and saved PlayerPrefs. Every test gets
 * a fresh engine and empty prefs from Play's constructor, and most then enter the level with
 * StartLevel, so their timings count from that start. Hops and ToTheRiver build the command lists
 * that walk the character forward. Player and PlayerSprite find the character by name on each use,
 * so they follow a restart.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>"Level1", reached from the start through the menu, with the example's commands.</summary>
public class LevelTests : Play
{
    /// <summary>
    /// Repeats a wait, a tap and a 0.6 s wait count times and flattens them into one list: Hops(2,
    /// "0.1") gives wait 0.1, tap, wait 0.6, wait 0.1, tap, wait 0.6.
    /// </summary>
    static string[] Hops(int count, string wait)
    {
        return Enumerable.Repeat(new[] { "wait " + wait, "tap", "wait 0.6" }, count).SelectMany(c => c).ToArray();
    }

    /// <summary>Across the sidewalks and the first traffic part, to the grass before a river.</summary>
    void ToTheRiver()
    {
        // Nine sidewalk hops, then one hop after a 2 s wait, then four hops 0.1 s apart: fourteen
        // hops in all, so every river test below starts from the same step.
        Run(Sidewalks);
        Run("wait 2", "tap", "wait 0.6");
        Run(Hops(4, "0.1"));
    }

    /// <summary>
    /// The name is looked up on every access, so a restart that builds a new Player is picked up.
    /// PlayerSprite is the SpriteRenderer on the player's first child, which the death tests check.
    /// </summary>
    static GameObject Player { get { return GameObject.Find("Player"); } }
    static SpriteRenderer PlayerSprite { get { return Player.transform.GetChild(0).GetComponent<SpriteRenderer>(); } }

    [Fact]
    public void RoadLaysTenTiltedPartsEachOnTopOfTheOneBefore()
    {
        StartLevel();
        // The parts come in Engine.objects order, which the asserts below take as the order in
        // which they were laid, with the three sidewalks first.
        List<RoadPartScript> parts = All<RoadPartScript>();
        Assert.Equal(10, parts.Count);
        Assert.All(parts.Take(3), p => Assert.Equal("sidewalk", p.transform.GetChild(0).name));
        // From the second part on, each part sits at the previous part's top edge: that part's
        // position plus its up vector times Height. At z -14.5 degrees, up is about (0.250,
        // 0.968), so a part of Height 3 would put the next one about (0.75, 2.90) further on.
        for (int i = 1; i < parts.Count; i++)
        {
            Vector3 top = parts[i - 1].transform.position + parts[i - 1].transform.up * parts[i - 1].Height;
            Assert.Equal(-14.5f, parts[i].transform.eulerAngles.z, 3);
            Assert.Equal(top.x, parts[i].transform.position.x, 3);
            Assert.Equal(top.y, parts[i].transform.position.y, 3);
            Assert.Equal(1, parts[i].StepLenght, 3);
        }
        // grass, rail, a road of two tracks, grass: sorting falls by 5 a track from 100.
        Assert.Equal(new[] { "grass", "rail", "road", "grass" }, Enumerable.Range(0, 4).Select(i => parts[3].transform.GetChild(i).name));
        Assert.Equal(95, parts[3].transform.GetChild(1).GetComponent<SpawnerScript>().SortingOrder);
        Assert.Equal(85, parts[3].transform.GetChild(2).GetComponent<SpawnerScript>().SortingOrder);
        Assert.Equal(80, parts[3].transform.GetChild(3).GetComponent<TreeGeneratorScript>().SortingOrder);

        // After fourteen hops the first part is destroyed, and a destroyed Unity object tests
        // false. No part has been added yet, so the remaining nine are parts 1 to 9 in order.
        ToTheRiver();
        Assert.False(parts[0]);
        Assert.Equal(parts.Skip(1), All<RoadPartScript>());
        // Calling CheckParts directly with the eighth part drops part 1 and appends one new part.
        // Parts 2 to 9 stay in front and the count is back to 9.
        RoadManagerScript.Instance.CheckParts(parts[7]);
        Run("wait 0.1");
        List<RoadPartScript> now = All<RoadPartScript>();
        Assert.Equal(parts.Skip(2), now.Take(8));
        Assert.Equal(9, now.Count);
    }

    [Fact]
    public void SpawnersSendTrafficAcrossTheirRowsAndTheRailroadLightsUp()
    {
        StartLevel();
        // StartLevel already waited 1 s, so these checks fall 3.1, 4.4 and 5.4 s after the level
        // loads: two trains under red lights, then gray lights, then cars.
        Run("wait 2.1");
        List<CarScript> trains = All<CarScript>().Where(c => c.name == "Train").ToList();
        Assert.Equal(new[] { "Train", "Train" }, trains.Select(t => t.name));
        Assert.All(All<TrafficLightScript>(), l => Assert.Equal(Color.red, l.GetComponent<SpriteRenderer>().color));
        Run("wait 1.3");
        Assert.All(All<TrafficLightScript>(), l => Assert.Equal(Color.gray, l.GetComponent<SpriteRenderer>().color));
        Run("wait 1");
        List<CarScript> cars = All<CarScript>().Where(c => c.name == "Car").ToList();
        // Guards the loop below, which would pass if there were no cars at all.
        Assert.NotEmpty(cars);
        foreach (CarScript car in cars)
        {
            Assert.InRange(car.Speed, 8, 11);
            // The sprite follows the spawn side: a left spawn uses car_front, and any other side
            // uses car_back.
            Assert.Equal(car.SpawnSide == RoadObjectScript.Side.Left ? "car_front" : "car_back", car.GetComponent<SpriteRenderer>().sprite.name);
        }
        Assert.All(All<LogScript>(), l => Assert.Equal(4, l.Speed));
        // Assert.All on the line above passes for an empty list, so only this line proves that
        // logs exist.
        Assert.NotEmpty(All<LogScript>());
        Run("wait 3");
        // Three seconds later every car and train seen earlier is destroyed, which makes each of
        // them test false.
        Assert.All(cars.Concat(trains), c => Assert.False(c));

        foreach (TreeGeneratorScript grass in All<TreeGeneratorScript>())
        {
            // Each grass row grows one to three children, and its first child's renderer shares
            // the row's SortingOrder.
            Assert.InRange(grass.transform.childCount, 1, 3);
            Assert.Equal(grass.SortingOrder, grass.transform.GetChild(0).renderer.sortingOrder);
        }
    }

    [Fact]
    public void LogsStopTheLogsTheyTouchAndGoOnceOutOfView()
    {
        StartLevel();
        // The river is the spawner tagged Water. Two logs from its first prefab are built by hand
        // and stacked on the player's spot so that they overlap each other.
        SpawnerScript river = All<SpawnerScript>().First(s => s.tag == "Water");
        var first = (GameObject)Object.Instantiate(river.RoadObjectPrefabs[0]);
        var second = (GameObject)Object.Instantiate(river.RoadObjectPrefabs[0]);
        foreach (GameObject log in new[] { first, second })
        {
            // Each log is tied to the river through Road before any frame runs.
            log.GetComponent<LogScript>().Road = river.gameObject;
            log.transform.position = Player.transform.position;
        }
        Run("wait 0.1");
        // After 0.1 s both logs report Speed 0, each stopped by touching the other.
        Assert.Equal(0, first.GetComponent<LogScript>().Speed);
        Assert.Equal(0, second.GetComponent<LogScript>().Speed);
        // Moved to x 100, the first log is gone 0.1 s later, while the second, left in place,
        // stays.
        first.transform.position = new Vector3(100, 0);
        Run("wait 0.1");
        Assert.False(first);
        Assert.True(second);
    }

    [Fact]
    public void TapHopsOneStepAndScoresOnLandingButNotFromTheTopOrMidHop()
    {
        StartLevel();
        Vector3 start = Player.transform.position;
        // The second tap comes mid-hop and is ignored, so exactly one jump sound prints.
        // Assert.Single fails on zero matches or on two.
        string printed = Run("tap", "tap", "wait 0.6", "show");
        Assert.Single(printed.Split('\n'), l => l == "[sound] jump 1");
        Assert.Equal("Jump", Player.transform.GetChild(0).GetComponent<Animator>().trigger);
        // One hop moves the character one unit along the first part's up vector, and the camera
        // ends at the same point. The expected text relies on Vector3's own ToString.
        Vector3 step = start + All<RoadPartScript>()[0].transform.up;
        Assert.Contains("Score \"Score: 1\"\n", printed);
        Assert.Contains("player at " + step + ", camera at " + step, printed);

        // A tap at y 900 starts no hop and one at y 860 does, so the cut-off lies between them.
        Assert.DoesNotContain("jump", Run("tap 960 900", "wait 0.6"));
        Assert.Contains("jump", Run("tap 960 860", "wait 0.6"));
    }

    [Fact]
    public void CarsAndTrainsSquashTheCharacterAndAGameEnds()
    {
        StartLevel();
        // The nine sidewalk hops are safe, and the tenth tap, at this moment, lands in traffic and
        // squashes the character.
        Run(Sidewalks);
        Assert.Contains("[sound] squash 1", Run("tap", "wait 0.6"));
        Assert.Equal("pers1_2_dead", PlayerSprite.sprite.name);
        // After a squash, later taps print no jump, and 3 s on the EndPanel shows.
        Assert.DoesNotContain("jump", Run("tap", "wait 0.6"));
        Assert.Contains("EndPanel", Run("wait 3", "show"));
    }

    [Fact]
    public void WaterDrownsTheCharacterOffALog()
    {
        StartLevel();
        ToTheRiver();
        // From the river's edge, a hop after a 0.5 s wait lands in water: the water sound plays,
        // the sprite's object is switched off and a Splash object appears.
        Assert.Contains("[sound] water 1", Run("wait 0.5", "tap", "wait 0.6"));
        Assert.False(PlayerSprite.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Splash"));
        Assert.Contains("EndPanel", Run("wait 3", "show"));
    }

    [Fact]
    public void LandingOnALogStopsItAndItsRiver()
    {
        StartLevel();
        ToTheRiver();
        // With only a 0.1 s wait the hop lands on a log. No water sound plays, the river stops
        // spawning, at least one log stands still and the character can hop on from it.
        string printed = Run("wait 0.1", "tap", "wait 0.6");
        Assert.DoesNotContain("[sound] water", printed);
        SpawnerScript river = All<SpawnerScript>().First(s => s.tag == "Water");
        Assert.True(river.CantSpawn);
        Assert.Contains(All<LogScript>(), l => l.Speed == 0);
        Assert.Contains("jump", Run("tap", "wait 0.6"));
    }

    [Fact]
    public void StandingStillBringsTheBirdThatCarriesTheCharacterOff()
    {
        StartLevel();
        // The tap at 7 s restarts the idle count, so 7 s more bring no bird. The bird sound comes
        // 1.5 s after that, and exactly one bird then exists.
        Assert.DoesNotContain("[sound] bird", Run("wait 7", "tap", "wait 7"));
        Assert.Contains("[sound] bird 1", Run("wait 1.5"));
        BirdScript bird = All<BirdScript>().Single();
        // 2.1 s later the bird has picked the character up, so the player's transform is parented
        // to the bird's.
        Run("wait 2.1");
        Assert.Equal(bird.transform, Player.transform.parent);
        Assert.Contains("EndPanel", Run("wait 3", "show"));
    }

    [Fact]
    public void SavedScoresOpenNewCharactersThatLaterRunsDraw()
    {
        // With a saved score of 100, the first scoring hop opens the second character.
        // CharacterPanel shows pers2_big, and the game stays frozen at timeScale 0 until Continue
        // sets it back to 1.
        PlayerPrefs.SetInt("score", 100);
        StartLevel();
        Assert.Contains("CharacterPanel\n    Character [pers2_big]\n    Continue\n", Run("tap", "wait 0.6", "show"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("CharacterPanel", Run("click Continue", "show"));
        Assert.Equal(1, Time.timeScale);

        // After the saved score rises to 1000 and the level restarts, the character drawn is
        // pers2, the next hop offers pers3_big, and openedCharacter reads 2.
        PlayerPrefs.SetInt("score", 1000);
        Run("click Pause", "click Restart", "wait 0.1");
        Assert.Equal("pers2", PlayerSprite.sprite.name);
        Assert.Contains("Character [pers3_big]", Run("tap", "wait 0.6", "show"));
        Assert.Equal(2, MApplication.instance.profile.openedCharacter);
    }

    [Fact]
    public void EndOfGameSavesScoresShowsTheEndPanelAndUnlocksTheNextLevel()
    {
        // With a saved best of 20 and a score of 50, nine sidewalk hops score 9 and the squashing
        // tenth scores none. The profile's score therefore becomes 50 + 9 = 59, while the run
        // itself shows 9 against a best of 20.
        PlayerPrefs.SetInt("maxScore", 20);
        PlayerPrefs.SetInt("score", 50);
        StartLevel();
        Run(Sidewalks);
        Run("tap", "wait 0.6");
        Assert.Equal(59, MApplication.instance.profile.score);
        // 3 s after the death the end screen shows the interstitial line and the game is frozen.
        // Level 2 is unlocked and a progress key for level 1 is written.
        string screen = Run("wait 3", "show");
        Assert.Contains("[ad] interstitial would show", screen);
        Assert.Contains("Final \"Complete\"", screen);
        Assert.Contains("Scores \"9\"\n    BestCaption \"Best\"\n    TopScore \"20\"\n    Next\n", screen);
        Assert.Equal(0, Time.timeScale);
        Assert.True(LevelsInfo.GetStatus(2));
        Assert.True(PlayerPrefs.HasKey("levelProgress1"));

        // Next makes level 2 the current level and unfreezes time.
        Run("click Next", "wait 0.1");
        Assert.Equal(2, LevelsInfo.GetCurrentLevel());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ANewRecordShowsAsTheBest()
    {
        // The saved best of 5 is below this run's 9, so the end screen shows 9 as TopScore. The
        // 3.6 s wait covers the 0.6 s hop plus the 3 s before the panel.
        PlayerPrefs.SetInt("maxScore", 5);
        StartLevel();
        Run(Sidewalks);
        Assert.Contains("TopScore \"9\"", Run("tap", "wait 3.6", "show"));
    }

    [Fact]
    public void TheLastLevelEndsWithoutANextButton()
    {
        // Level 5 is unlocked by hand and entered from the menu, and 14 s without a tap end the
        // game there. Its end panel has no Next button, and no status is set for a level 6.
        LevelsInfo.SetStatus(5, true);
        Host.Start();
        Run("wait 0.1", "click Play", "click level5", "wait 14");
        string screen = Run("show");
        Assert.Contains("EndPanel", screen);
        Assert.DoesNotContain("Next", screen);
        Assert.False(LevelsInfo.GetStatus(6));
    }

    [Fact]
    public void PauseStopsTheGameAndTheMenuResumesRestartsOrLeaves()
    {
        // StartLevel's output includes the game music starting in a loop.
        Assert.Contains("[sound] game 1 loop", StartLevel());
        Vector3 start = Player.transform.position;
        Assert.Contains("PausePanel", Run("click Pause", "show"));
        Assert.Equal(0, Time.timeScale);
        // While paused at timeScale 0, a tap and 9 s print no sound at all: no hop and no bird.
        Assert.DoesNotContain("[sound]", Run("tap", "wait 9"));
        // Back resumes the game: the GamePanel returns and the next hop scores 1.
        Assert.Contains("GamePanel", Run("click Back", "show"));
        Assert.Contains("Score \"Score: 1\"", Run("tap", "wait 0.6", "show"));

        // Restart resets the score to 0 and puts the player back at the recorded start. Menu loads
        // the Menu scene with its looping music.
        Assert.Contains("Score \"Score: 0\"", Run("click Pause", "click Restart", "wait 0.1", "show"));
        Assert.Equal(start, Player.transform.position);
        Assert.Contains("[sound] menu 1 loop", Run("click Pause", "click Menu", "wait 0.1"));
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
