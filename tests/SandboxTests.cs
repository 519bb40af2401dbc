/*
 * Plays Sandbox Mode through Play with the host's commands: set a control, press a button, swipe,
 * click, turn the wheel, pinch, wait, or load a scene. Each test starts a fresh game, builds with
 * BuildMenu and SizeSlider, and then throws weapons chosen with WeaponMenu. It checks the outcome
 * through object counts, positions, velocities, UI texts, and the sound lines in the log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The sandbox, typed into as a player would.</summary>
public class SandboxTests
{
    static Vector2 Velocity(string name) { return Play.Find(name).GetComponent<Rigidbody2D>().velocity; }

    [Fact]
    public void BuildsTheKindAndSizePickedAndClearsTheLast()
    {
        // The dropdown already holds 0 and fires only on a change, so picking 1 and then 0 is what
        // makes kind 0 get built.
        Play.Start("Sandbox Mode", "set BuildMenu 1", "set BuildMenu 0", "set SizeSlider 30", "wait 1");
        Assert.Equal("Size: 30", Play.Text("SizeText"));
        Assert.Equal(30, Play.Count("Crate(Clone)"));
        // Precision 1 rounds both values to one decimal, so the top crate of the 30 must end near
        // y 5.5.
        Assert.Equal(5.5f, Engine.SceneObjects.Where(o => o.name == "Crate(Clone)").Max(o => o.transform.position.y), 1);
        Play.Do("set SizeSlider 10", "set BuildMenu 1");
        Assert.Equal(10, Play.Count("Crate(Clone)"));
        Play.Do("set SizeSlider 16", "set BuildMenu 2");
        // Choosing a new kind clears the old pieces, so no crates are left beside the 16 bricks.
        Assert.Equal((16, 0), (Play.Count("Brick(Clone)"), Play.Count("Crate(Clone)")));
        Play.Do("set SizeSlider 12", "set BuildMenu 3");
        Assert.Equal((8, 4), (Play.Count("Brick(Clone)"), Play.Count("Plank(Clone)")));
        Play.Do("set SizeSlider 27", "set BuildMenu 4");
        Assert.Equal((0, 27), (Play.Count("Brick(Clone)"), Play.Count("Log(Clone)")));
        Play.Do("set BuildMenu 5");
        // The slider still reads 27 here, and these counts are what kinds 5 and 6 are expected to
        // give.
        Assert.Equal((117, 30), (Play.Count("Brick(Clone)"), Play.Count("Plank(Clone)")));
        Play.Do("set BuildMenu 6");
        Assert.Equal((0, 77), (Play.Count("Brick(Clone)"), Play.Count("Plank(Clone)")));
        Play.Do("set BuildMenu 0", "set SizeSlider 2");
        // Kind 0 at size 2 is expected to leave the build list empty, so the earlier pieces must
        // be gone.
        Assert.Empty(Play.Find("System").GetComponent<Build_Script>().objects);
    }

    [Fact]
    public void ThrowsTheChosenWeaponAlongTheSwipeAndPaysForIt()
    {
        string log = Play.Start("Sandbox Mode", "set BuildMenu 0", "set SizeSlider 3", "set WeaponMenu 1", "swipe -15 5 -14 5", "swipe 0 5 -15 5 0.1", "wait 0.5");
        // Neither of the first two swipes throws anything, so there is no bomb, no cost and no
        // throw sound.
        Assert.Equal((0, "Costs:\n0"), (Play.Count("Bomb(Clone)"), Play.Text("CostText")));
        Assert.DoesNotContain("Throw_Sound", log);
        log = Play.Do("swipe 10 10 5 8", "wait 0.05");
        Assert.Contains("sound: Throw_Sound", log);
        // The bomb flies the way of the swipe from (10,10) to (5,8), that is left and down.
        Assert.True(Velocity("Bomb(Clone)").x < -15f && Velocity("Bomb(Clone)").y < 0f);
        Play.Do("wait 2");
        Assert.Equal("Costs:\n1500", Play.Text("CostText"));
        // Reloading the scene keeps the chosen weapon because it is held in GameData.weapon, which
        // only Play.Start clears.
        Play.Do("scene Sandbox Mode");
        Assert.Equal("Bomb", Play.Text("Label"));
        Assert.Equal("Bomb", Play.Find("System").GetComponent<Weaponary_Script>().equiped.name);
    }

    [Fact]
    public void BombAndDynamiteGoOffOnTheirTimersPushingPiecesAndShakingTheCamera()
    {
        Play.Start("Sandbox Mode", "set BuildMenu 0", "set SizeSlider 9", "set WeaponMenu 1", "swipe 2 0 2 0 0.1", "wait 1.7");
        Assert.True(Play.Count("Bomb(Clone)") == 1 && Play.Count("Smoke(Clone)") > 0);
        int frames = 0;
        for (; Play.Count("Explosion(Clone)") == 0 && frames < 60; frames++) Engine.Frame();
        // At 60 frames a second, 15 to 25 frames is 0.25 to 0.42 s, so the bomb goes off between
        // about 1.95 and 2.12 s after the 1.7 s wait began.
        Assert.InRange(frames, 15, 25);
        Assert.Equal(0, Play.Count("Bomb(Clone)"));
        Vector2 blast = Play.At("Explosion(Clone)").position;
        Vector3[] before = Engine.SceneObjects.Where(o => o.name == "Crate(Clone)").Select(o => o.transform.position).ToArray();
        Engine.Run(0.05f);
        Assert.NotEqual(0f, Play.At("Main Camera").eulerAngles.z);
        // Each crate's velocity is projected on the unit vector pointing away from the blast, so
        // at least one crate must be moving outward faster than 3 units per second.
        Assert.True(Engine.SceneObjects.Where(o => o.name == "Crate(Clone)").Max(o => Vector2.Dot(o.GetComponent<Rigidbody2D>().velocity, ((Vector2)o.transform.position - blast).normalized)) > 3f);
        string log = Play.Do("wait 1");
        Assert.Equal(0, Play.Count("Explosion(Clone)"));
        Assert.True(Play.Count("Particle(Clone)") > 0 && Play.Count("Smoke(Clone)") > 0);
        // Crates share one name, so a crate counts as moved only if it is more than 1 unit from
        // every starting crate position.
        Assert.Contains(Engine.SceneObjects.Where(o => o.name == "Crate(Clone)"), o => before.All(p => Vector2.Distance(p, o.transform.position) > 1f));
        Play.Do("press ToggleMenu", "set WeaponMenu 2", "swipe 8 -2 8 -2 0.1", "wait 2.8");
        Assert.Equal(1, Play.Count("Dynamit(Clone)"));
        // The dynamite is still there at 2.8 s and gone by 3.1 s, which brackets its fuse.
        log = Play.Do("wait 0.3");
        Assert.Equal(0, Play.Count("Dynamit(Clone)"));
        Assert.Contains("sound: Bomb_Sound", log);
        Play.Do("wait 8");
        // After 8 more seconds every smoke, particle and Boom effect has removed itself.
        Assert.Equal((0, 0, 0), (Play.Count("Smoke(Clone)"), Play.Count("Particle(Clone)"), Play.Count("Boom(Clone)")));
    }

    [Fact]
    public void AnvilKnocksCratesOffTheStackAndFallsToTheGround()
    {
        // WeaponMenu 4 produces Rock(Clone), and it lands on a 30-crate stack given 3 s to settle.
        Play.Start("Sandbox Mode", "set BuildMenu 0", "set SizeSlider 30", "wait 3", "set WeaponMenu 4", "swipe 10 4 6 4 0.1", "wait 0.3");
        Assert.True(Play.Count("Boom(Clone)") > 0);
        Play.Do("wait 4");
        // The counter text splits at the line break and the slash, so "Destruction:\n0/1350" gives
        // the parts Destruction:, 0 and 1350, and index 1 is the amount done.
        Assert.InRange(int.Parse(Play.Text("DestructionCounter").Split('\n', '/')[1]), 6000, 36000);
        // On the ground, or on a crate lying there.
        Assert.InRange(Vector2.Distance(Play.At("Rock(Clone)").position, new Vector2(0, -250)), 246f, 248f);
        // The throw costs 50000, and its Boom effects are gone after the 4 s wait.
        Assert.Equal((50000f, 0), (Play.Find("System").GetComponent<System_Script>().cost, Play.Count("Boom(Clone)")));
    }

    [Fact]
    public void ProximityBombAndNukeGoOffOnContact()
    {
        // This bomb has no fuse to wait for; within 1 s of landing on the stack it has gone off.
        Play.Start("Sandbox Mode", "set BuildMenu 0", "set SizeSlider 3", "set WeaponMenu 3", "swipe 8 0 8 0 0.1");
        string log = Play.Do("wait 1");
        Assert.Equal(0, Play.Count("ProximityBomb(Clone)"));
        Assert.Contains("sound: Bomb_Sound", log);
        // The nuke plays its falling sound on the way down, and the sound is stopped when the nuke
        // goes off.
        log = Play.Do("press ToggleMenu", "set WeaponMenu 5", "swipe 8 4 8 4 0.1", "wait 0.5");
        Assert.Contains("sound: BombFalling_Sound", log);
        Assert.Equal(1, Play.Count("Nuke(Clone)"));
        log = Play.Do("wait 2");
        Assert.Equal(0, Play.Count("Nuke(Clone)"));
        Assert.Contains("sound stopped: BombFalling_Sound", log);
    }

    [Fact]
    public void RemoteBombsStickUntilTheButtonSetsThemOff()
    {
        Play.Start("Sandbox Mode", "set BuildMenu 0", "set SizeSlider 3", "wait 0.1");
        // The detonate button is hidden until a remote bomb exists.
        Assert.False(Play.Find("RemoteBombButton").activeSelf);
        Play.Do("set WeaponMenu 7", "swipe 8 0 8 0 0.1", "press ToggleMenu", "swipe -8 0 -8 0 0.1", "wait 1");
        Vector3 at = Play.At("RemoteBomb(Clone)").position;
        Play.Do("wait 2");
        // Play.At finds the first bomb, so its position must be unchanged after 2 s while both
        // bombs remain.
        Assert.Equal((2, at), (Play.Count("RemoteBomb(Clone)"), Play.At("RemoteBomb(Clone)").position));
        Assert.True(Play.Find("RemoteBombButton").activeSelf);
        string log = Play.Do("press RemoteBombButton", "wait 0.1");
        // Splitting the log at the sound line gives one more part than there are matches, so two
        // explosions give three parts.
        Assert.Equal(2, log.Split("sound: Bomb_Sound").Length - 1);
        Assert.Equal(0, Play.Count("RemoteBomb(Clone)"));
        Assert.False(Play.Find("RemoteBombButton").activeSelf);
    }

    [Fact]
    public void MeteorComesInFromTheRightAndTheWeightDropsFromRest()
    {
        Play.Start("Sandbox Mode", "set BuildMenu 0", "set SizeSlider 3", "set WeaponMenu 8", "swipe 8 8 2 8 0.1", "wait 0.1");
        // The meteor appears near x 105 to 110 for a swipe at x 8 and moves left faster than 35
        // units per second.
        Assert.InRange(Play.At("Meteor(Clone)").position.x, 105f, 110f);
        Assert.True(Velocity("Meteor(Clone)").x < -35f);
        Play.Do("press ToggleMenu", "set WeaponMenu 6", "swipe 8 8 2 8 0.1");
        Engine.Frame();
        // One frame after the swipe the weight is almost still, because it is dropped and not
        // thrown.
        Assert.True(Velocity("Weight(Clone)").magnitude < 0.5f);
        Play.Do("wait 0.5");
        Assert.True(Velocity("Weight(Clone)").y < -2f && Mathf.Abs(Velocity("Weight(Clone)").x) < 0.5f);
    }

    [Fact]
    public void DestructionMeterRisesToTheAchievementAndRebuildingResetsIt()
    {
        Play.Start("Sandbox Mode", "wait 0.1");
        Assert.Equal(0, Play.Count("Achievement(Clone)"));
        Play.Do("set BuildMenu 0", "set SizeSlider 9", "wait 1");
        // A 9-crate build sets the destruction target to 1350.
        Assert.Equal("Destruction:\n0/1350", Play.Text("DestructionCounter"));
        Play.Do("set WeaponMenu 1", "swipe -2 -3 -2 -3 0.1", "wait 6");
        // Reaching the target spawns one Achievement and 100 Glitter pieces.
        Assert.Equal((1, 100), (Play.Count("Achievement(Clone)"), Play.Count("Glitter(Clone)")));
        float scale = Play.At("RebuildButton").localScale.x;
        Play.Do("wait 0.5");
        // The rebuild button keeps changing its scale while the achievement shows.
        Assert.NotEqual(scale, Play.At("RebuildButton").localScale.x);
        Assert.Equal(100, Play.Count("Glitter(Clone)"));
        Play.Do("press RebuildButton", "wait 0.1");
        // Rebuilding restores the stack, sets the meter back to 0 and removes the achievement.
        Assert.Equal("Destruction:\n0/1350", Play.Text("DestructionCounter"));
        Assert.Equal(0, Play.Count("Achievement(Clone)"));
    }

    /// <summary>
    /// Each call starts a fresh game, drops a ball from rest at height 8 with the given time speed
    /// and gravity, and returns how far it fell.
    /// </summary>
    static float Drop(string timeScale, string gravity, string wait)
    {
        Play.Start("Sandbox Mode", "set BuildMenu 0", "set SizeSlider 3", "set TimeControl " + timeScale, "set GravitySlider " + gravity, "set WeaponMenu 0", "swipe 8 8 8 8 0.1", "wait " + wait);
        return 8f - Play.At("Basketball(Clone)").position.y;
    }

    [Fact]
    public void GravityAndTimeSpeedChangeHowPiecesFall()
    {
        // At 1g a ball falls 2.81 in 0.75 s, within 5%.
        float normal = Drop("1", "5", "0.75"), strong = Drop("1", "10", "0.75");
        // Half of 10 units/s² times 0.75² gives 2.81, the 1g fall.
        Assert.InRange(normal, 2.67f, 2.95f);
        // The last run used gravity slider 10, which reads as 2g and sets the globe's pull to -10.
        Assert.Equal("Gravity: 2g", Play.Text("GravityText"));
        Assert.Equal(-10f, Play.Find("Globe").GetComponent<PointEffector2D>().forceMagnitude);
        // A fall from rest grows in step with gravity, so doubling g should roughly double the
        // distance.
        Assert.InRange(strong / normal, 1.9f, 2.1f);
        // At half speed, half the game time passes, so a quarter of the fall.
        float slow = Drop("0.5", "5", "0.75");
        Assert.Equal("Time Speed: 0.5 x", Play.Text("TimeSpeedText"));
        // At half speed only 0.375 s of game time passes, and ½·10·0.375² ≈ 0.70, about a quarter
        // of 2.81.
        Assert.InRange(slow / normal, 0.22f, 0.28f);
    }

    [Fact]
    public void CameraZoomsOrbitsAndKeepsItsZoom()
    {
        Play.Start("Sandbox Mode", "wait 0.1");
        float sky = Play.Find("Sky(Clone)").GetComponent<SpriteRenderer>().color.r;
        Play.Do("wheel 1");
        Assert.True(Camera.main.orthographicSize < 7f);
        // Zooming in with the wheel shrinks the view below size 7 and lightens the sky's red.
        Assert.True(Play.Find("Sky(Clone)").GetComponent<SpriteRenderer>().color.r > sky);
        float size = Camera.main.orthographicSize;
        Play.Do("pinch 100 300");
        Assert.True(Camera.main.orthographicSize < size);
        Play.Do("swipe 0 -4.5 2 -4.5 0.5");
        // A swipe along the ground to the right moves the camera left and turns it the other way
        // around the globe.
        Assert.True(Play.At("Main Camera").position.x < -1f && Play.At("Main Camera").eulerAngles.z > 0.1f);
        Play.Do("swipe 0 -4.5 9 -4.5 0.5", "swipe 0 -4.5 9 -4.5 0.5", "swipe 0 -4.5 9 -4.5 0.5", "swipe 0 -4.5 9 -4.5 0.5");
        // After four long swipes the camera stops at x -25, where its travel is limited.
        Assert.Equal(-25f, Play.At("Main Camera").position.x, 0);
        size = Camera.main.orthographicSize;
        Play.Do("scene Sandbox Mode");
        // The zoom survives a scene reload through GameData.cameraZoom, which Play.Start resets.
        Assert.Equal(size, Camera.main.orthographicSize);
    }

    [Fact]
    public void SoundButtonSilencesAndRestoresTheSounds()
    {
        Play.Start("Sandbox Mode", "set BuildMenu 0", "set SizeSlider 3", "press SoundButton", "set WeaponMenu 1");
        // While muted, neither the throw nor the explosion prints any sound line.
        Assert.DoesNotContain("sound:", Play.Do("swipe 8 2 8 2 0.1", "wait 2.5"));
        string log = Play.Do("press SoundButton", "swipe 8 2 8 2 0.1", "wait 2.5");
        Assert.Contains("sound: Throw_Sound", log);
        Assert.Contains("sound: Bomb_Sound", log);
    }

    [Fact]
    public void MenuHidesAndShowsAndTheControlsTurnOffAndOn()
    {
        Play.Start("Sandbox Mode", "press ToggleMenu");
        Assert.False(Play.Find("SizeText").activeInHierarchy);
        // Hiding the menu turns the toggle arrow half a turn.
        Assert.Equal(180f, Play.At("ToggleMenu").eulerAngles.z);
        Play.Do("press ToggleMenu");
        Assert.True(Play.Find("SizeText").activeInHierarchy);
        Play.Do("press HideUI");
        Assert.False(Play.Find("SizeSlider").GetComponent<Slider>().enabled || Play.Find("BuildMenu").GetComponent<Dropdown>().enabled);
        // The host refuses to set a control that HideUI has disabled and prints that it is not
        // shown.
        Assert.Contains("SizeSlider is not shown", Play.Do("set SizeSlider 20"));
        Play.Do("press ShowUI", "set SizeSlider 20");
        Assert.Equal("Size: 20", Play.Text("SizeText"));
    }

    [Fact]
    public void NotificationTypesItsTextAndLeavesOnAClickAndBonusWordsFade()
    {
        Play.Start("Sandbox Mode", "wait 0.1");
        Effect.CreateNotification("Hello");
        Play.Do("wait 0.1");
        // The text is typed out over time, so after 0.1 s only 1 to 4 of the 5 letters show.
        Assert.True(Play.Text("NotificationText").Length is > 0 and < 5);
        Play.Do("wait 0.5");
        Assert.Equal("Hello", Play.Text("NotificationText"));
        Play.Do("click 0 0", "wait 2");
        // A click anywhere dismisses the notification, and within 2 s its object, named after the
        // text, is gone.
        Assert.Equal(0, Play.Count("Hello"));
        Effect.CreateBonus();
        Play.Do("wait 0.5");
        Assert.Equal(2, Play.Count("BonusWord(Clone)"));
        // Halfway through, the two bonus words have grown almost to full size while fading below
        // 0.6 opacity, and they are gone by 1.5 s.
        Assert.True(Play.At("BonusWord(Clone)").localScale.x > 0.9f && Play.Find("BonusWord(Clone)").GetComponent<Text>().color.a < 0.6f);
        Play.Do("wait 1");
        Assert.Equal(0, Play.Count("BonusWord(Clone)"));
    }

    [Fact]
    public void SceneryStandsOnTheGlobeAndMoves()
    {
        Play.Start("Sandbox Mode", "wait 2");
        Assert.True(Play.Count("Tree(Clone)") > 0 && Play.Count("Grass(Clone)") > 0 && Play.Count("Star(Clone)") > 0);
        // Every tree stands about 249.5 from the globe's centre at (0, -250), which puts it on the
        // surface.
        Assert.All(Engine.SceneObjects.Where(o => o.name == "Tree(Clone)"), t => Assert.InRange(Vector2.Distance(t.transform.position, new Vector2(0, -250)), 249.4f, 249.6f));
        Transform cloud = Play.At("Cloud(Clone)");
        float x = cloud.position.x, sun = Play.At("Sun").eulerAngles.z;
        Play.Do("wait 1");
        Assert.Equal(x + 1f, cloud.position.x, 1);
        // Clouds drift right by 1 unit per second, and the sun turns 2 degrees per second
        // clockwise.
        Assert.Equal(sun - 2f, Play.At("Sun").eulerAngles.z, 1);
        cloud.position = new Vector3(99.99f, 0f, 0f);
        Play.Do("wait 0.1");
        // A cloud pushed past x 100 reappears on the far left.
        Assert.True(cloud.position.x < -99f);
    }

    [Fact]
    public void RemoveObjectAndBuildTowerDoWhatTheySay()
    {
        Play.Start("Sandbox Mode", "set BuildMenu 0", "set SizeSlider 9");
        var objects = Play.Find("System").GetComponent<Build_Script>().objects;
        GameObject first = objects[0];
        Build.RemoveObject(0);
        Play.Do("wait 0.1");
        Assert.Equal((8, 8), (objects.Count, Play.Count("Crate(Clone)")));
        // The first piece is destroyed, and the check relies on == treating a destroyed object as
        // null, as the engine's Object does.
        Assert.True(first == null);
        Build.BuildTower(new Vector2(20f, -3f), 2);
        // A two-level tower adds 4 bricks and 2 planks to the 8 remaining crates, giving 14 pieces
        // in all.
        Assert.Equal((4, 2, 14), (objects.Count(o => o.name == "Brick(Clone)"), objects.Count(o => o.name == "Plank(Clone)"), objects.Count));
    }
}
