/*
 * Tests helper classes one at a time, outside the menu and level flow: the saved profile, the CSV
 * reader, the Timer, the SoundPlayer's volume scaling, the background sizing and the trigger
 * helper. Each test builds its own objects, then moves time with Engine.Run or steps frames with
 * Engine.Frame. It reads the effects back from components, PlayerPrefs or printed lines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PartsTests : Play
{
    [Fact]
    public void ProfileStoresDefaultsAndOnlyRaisesStarsAndLevels()
    {
        // The profile writes through to PlayerPrefs. Defaults read level 1 and sound on, stored as
        // 1, and a score set here is read back by a fresh BaseProfile.
        BaseProfile profile = MApplication.instance.profile;
        Assert.Equal(1, profile.level);
        Assert.True(profile.isSound);
        Assert.Equal(1, PlayerPrefs.GetInt("isSound"));
        profile.score = 7;
        Assert.Equal(7, new BaseProfile().score);

        // setStars keeps the higher value, so 2 and then 1 for level 3 leave 2.
        profile.setStars(3, 2);
        profile.setStars(3, 1);
        Assert.Equal(2, profile.getStars(3));

        // levels only rises, and it reads one above the value that raised it: 4 gives 5, 2 leaves
        // 5, and 5 gives 6.
        profile.levels = 4;
        Assert.Equal(5, profile.levels);
        profile.levels = 2;
        Assert.Equal(5, profile.levels);
        profile.levels = 5;
        Assert.Equal(6, profile.levels);
    }

    [Fact]
    public void CsvReaderSplitsRowsAndCellsAndExpandsEscapes()
    {
        // The "table" resource gives a header row and a second row whose second cell has its
        // newline and tab escapes expanded. A missing resource leaves data null.
        List<List<string>> data = new CSVReader("table").data;
        Assert.Equal(new[] { "name", "note" }, data[0]);
        Assert.Equal(new[] { "hop", "line\none\tcell" }, data[1]);
        Assert.Null(new CSVReader("missing").data);
    }

    [Fact]
    public void TimerCallsItsHandlerAndHoldsWhilePaused()
    {
        Timer timer = new GameObject("timer").AddComponent<Timer>();
        int calls = 0;
        timer.timerHendler = t => calls++;
        // The timer makes three calls 1000 ms apart, so two fall within 2.5 s. A pause holds the
        // count at 2 for 2 s. After start the third and last call comes, and no fourth follows in
        // 5 s.
        timer.newTimer(3, 1000);
        timer.start();
        Engine.Run(2.5f);
        Assert.Equal(2, calls);
        timer.pause();
        Engine.Run(2);
        Assert.Equal(2, calls);
        timer.start();
        Engine.Run(5);
        Assert.Equal(3, calls);

        // A pause or stop with no run waiting holds no later start.
        timer.newTimer(1, 1000);
        // A fresh one-call timer that was paused, or later stopped, before starting still fires
        // once within 1.5 s, raising the count to 4 and then 5.
        timer.pause();
        timer.start();
        Engine.Run(1.5f);
        Assert.Equal(4, calls);
        timer.newTimer(1, 1000);
        timer.stop();
        timer.start();
        Engine.Run(1.5f);
        Assert.Equal(5, calls);
    }

    [Fact]
    public void SoundPlayerScalesBySoundVolumeButNotAtAFullPoint()
    {
        var clip = new AudioClip { name = "jump" };
        SoundPlayer player = new GameObject("sound").AddComponent<SoundPlayer>();
        Engine.Frame();
        // At sound volume 0.5, Play scales by it: 0.5 alone, and 0.5 × 0.5 = 0.25 with its own
        // 0.5. PlayAtPoint with no volume plays at 1 unscaled, but with 0.5 it also gives 0.25.
        MSound.volume = 0.5f;
        player.Play(clip);
        player.Play(clip, 0.5f);
        player.PlayAtPoint(clip, new Vector3(1, 2));
        player.PlayAtPoint(clip, 0.5f, new Vector3(1, 2));
        // Carriage returns are stripped so that the expected text, which uses \n only, matches
        // however the console ends its lines.
        Assert.Equal("[sound] jump 0.5\n[sound] jump 0.25\n[sound] jump 1 at (1, 2)\n[sound] jump 0.25 at (1, 2)\n", Printed.Replace("\r", ""));
    }

    [Fact]
    public void BackgroundCoversTheViewAndUnderlayFitsInside()
    {
        // A default camera gives the view used below, and the sprite is 5 by 5.
        new GameObject("camera").AddComponent<Camera>();
        var sprite = new Sprite { size = new Vector2(5, 5) };
        var listed = new GameObject("listed");
        GameObject back = Background(sprite, false, listed), underlay = Background(sprite, true);
        Engine.Frame();

        // The view is 10 high and 10 * 16 / 9 wide around (0, 0).
        Assert.Equal(16f / 9 * 10 / 5, back.transform.localScale.x, 3);
        Assert.Equal(16f / 9 * 10 / 5, listed.transform.localScale.x, 3);
        Assert.Equal(10 / 5.5f, underlay.transform.localScale.y, 3);
        Assert.Equal(0, back.transform.position.x, 3);
        Assert.Equal(0.4f, back.GetComponent<SpriteRenderer>().color.a);
    }

    /// <summary>
    /// Builds a sprite object at (3, 3) with MSprite and a BackScript set from the arguments.
    /// flagPodlojka is the switch that the test above expects to fit inside the view rather than
    /// cover it.
    /// </summary>
    static GameObject Background(Sprite sprite, bool underlay, params GameObject[] listed)
    {
        var go = new GameObject("back");
        go.transform.position = new Vector3(3, 3);
        go.AddComponent<SpriteRenderer>().sprite = sprite;
        go.AddComponent<MSprite>();
        BackScript back = go.AddComponent<BackScript>();
        back.flagPodlojka = underlay;
        back.alpha = 0.4f;
        back.scaleObjects = listed;
        return go;
    }

    [Fact]
    public void TriggerHelperPassesOnlyTriggerContactsToItsController()
    {
        // The helper child carries the trigger collider and forwards its contacts to the
        // controller's events. The wall and the coin both overlap it at the origin, but only the
        // coin, whose collider is a trigger, yields events.
        var events = new List<string>();
        var character = new GameObject("character");
        CharacterController2D controller = character.AddComponent<CharacterController2D>();
        controller.onTriggerEnterEvent += c => events.Add("enter " + c.name);
        controller.onTriggerStayEvent += c => events.Add("stay " + c.name);
        controller.onTriggerExitEvent += c => events.Add("exit " + c.name);
        var helper = new GameObject("helper");
        helper.transform.SetParent(character.transform, false);
        helper.AddComponent<BoxCollider2D>().isTrigger = true;
        helper.AddComponent<CC2DTriggerHelper>().setParentCharacterController(controller);
        new GameObject("wall").AddComponent<BoxCollider2D>();
        var coin = new GameObject("coin");
        coin.AddComponent<BoxCollider2D>().isTrigger = true;

        // Frame one brings enter and frame two stay. Moving the coin to x 5 before frame three
        // brings exit, and the list must hold exactly these three.
        Engine.Frame();
        Engine.Frame();
        coin.transform.position = new Vector3(5, 0);
        Engine.Frame();
        Assert.Equal(new[] { "enter coin", "stay coin", "exit coin" }, events);
    }
}
