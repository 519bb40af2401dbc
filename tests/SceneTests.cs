/*
 * Drives whole scenes through the Play helper with scripted presses, clicks, swipes, waits and
 * typed text, then checks the results. Play.Start loads a scene and runs the first steps. Play.Do
 * runs more steps on the same running game and returns a log, which the tests search for sounds,
 * links and errors. Each test starts its own scene, so only state a test sets up itself is relied
 * on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The materials menu, moving between scenes, the start menu, the level and the food app.</summary>
public class SceneTests
{
    /// <summary>
    /// Reads the sprite name on the Image of child `index` under the named transform, so
    /// `Slot("House", 1)` is the second material of the House recipe.
    /// </summary>
    static string Slot(string building, int index) { return Play.At(building).GetChild(index).GetComponent<Image>().sprite.name; }

    [Fact]
    public void MaterialDroppedOnASlotBuildsThatBuildingOfIt()
    {
        Play.Start("Sandbox Mode", "press MenuButton", "wait 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Before any drop, the House recipe is Plank then Brick.
        Assert.Equal(("Plank", "Brick"), (Slot("House", 0), Slot("House", 1)));
        // Each press picks up a material and the click after it drops that material. The assertion
        // below shows where the targets are: y 2 is the Stack slot, y -5.5 is the House row and y
        // -8 is the Tower row, with x 12.5 for the first slot and x 11 for the second.
        Play.Do("press Brick", "click 12.5 2", "press Log", "click 12.5 -5.5", "press Rock", "click 11 -5.5", "press Brick", "click 12.5 -8", "press Plank", "click 11 -8");
        Assert.Equal(("Brick", "Log", "Rock", "Brick", "Plank"), (Slot("Stack", 0), Slot("House", 0), Slot("House", 1), Slot("Tower", 0), Slot("Tower", 1)));
        // A drop leaves nothing carried, so the transport sprite is null again.
        Assert.Null(Play.Find("MaterialTransport").GetComponent<SpriteRenderer>().sprite);
        // A click with nothing carried must leave the Stack slot as it was.
        Play.Do("click 12.5 2");
        Assert.Equal("Brick", Slot("Stack", 0));
        Play.Do("swipe 14 0 14 3 0.2", "swipe -15 0 -15 -2 0.2");
        // Rounding the Crate height lets small float drift after the swipe still compare equal to
        // 6.
        Assert.Equal((5f, 5f, 6f), (Play.At("Stack").position.y, Play.At("Stack").GetChild(0).position.y, (float)System.Math.Round(Play.At("Crate").position.y)));
        Play.Do("press ToMainButton", "wait 0.1", "set BuildMenu 0", "set SizeSlider 9");
        // With Stack set to Brick, a size-9 build is nine bricks and no crates.
        Assert.Equal((9, 0), (Play.Count("Brick(Clone)"), Play.Count("Crate(Clone)")));
        Play.Do("set SizeSlider 12", "set BuildMenu 3");
        // At size 12 the House uses its new recipe, Log then Rock, split 8 Rock to 4 Log.
        Assert.Equal((8, 4), (Play.Count("Rock(Clone)"), Play.Count("Log(Clone)")));
        Play.Do("set SizeSlider 9", "set BuildMenu 4");
        // At size 9 the Tower recipe, Brick then Plank, gives 6 Brick and 3 Plank.
        Assert.Equal((6, 3), (Play.Count("Brick(Clone)"), Play.Count("Plank(Clone)")));
        // A drop on a later visit keeps what the other slots hold.
        Play.Do("press MenuButton", "wait 0.1", "press Crate", "click 12.5 2", "press ToMainButton", "wait 0.1", "set SizeSlider 12", "set BuildMenu 3");
        Assert.Equal((8, 4), (Play.Count("Rock(Clone)"), Play.Count("Log(Clone)")));
    }

    [Fact]
    public void ButtonsMoveBetweenTheScenes()
    {
        Play.Start("Sandbox Mode", "press MenuButton", "wait 0.1", "press ToMainButton", "wait 0.1");
        // The reference is taken before the reload. Unity's overloaded == then reports the
        // destroyed object as null, while Find returns the new System.
        GameObject system = Play.Find("System");
        Assert.Equal("Sandbox Mode", SceneManager.GetActiveScene().name);
        Assert.Contains("Load: Sandbox Mode", Play.Do("press ReloadButton", "wait 0.1"));
        Assert.True(system == null && Play.Find("System") != null);
        Play.Do("press StartMenuButton", "wait 0.1");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartMenuSpellsTheTitleSlidesTilesAndPlaysTheCentredLevel()
    {
        Play.Start("StartMenu", "wait 3.5");
        // Joins the texts of the letter objects in scene order, so both the letters and their
        // order must spell the title.
        Assert.Equal("Physic Destruction World", string.Concat(Engine.SceneObjects.Where(o => o.GetComponent<Letter_Script>() != null).Select(o => o.GetComponent<Text>().text)));
        Assert.True(Play.Count("TitleStar(Clone)") > 0);
        // The countdown reads days, hours, minutes and seconds, for example 2d5h3m9s.
        Assert.Matches(@"^\d+d\d+h\d+m\d+s$", Play.Text("UpdateAnnouncement"));
        Assert.Equal("Rate", Play.Find("Rate").GetComponent<SpriteRenderer>().sortingLayerName);
        // Clicking Rate logs a store link and moves the button from the Rate sorting layer to
        // Default.
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.game", Play.Do("click -14 -1"));
        Assert.Equal("Default", Play.Find("Rate").GetComponent<SpriteRenderer>().sortingLayerName);
        // A swipe three units to the left moves the Sandbox Mode tile from 0 to x -3.
        Play.Do("swipe 0 3 -3 3 0.2");
        Assert.Equal(-3f, Play.At("Sandbox Mode").position.x, 1);
        // Clicking a side tile plays its sound and slides it to the centre.
        Assert.Contains("sound: Domino volume 1", Play.Do("click 5 3"));
        Assert.Equal(0f, Play.At("Domino").position.x, 1);
        // After the wait, pressing the title shows an ad, sets off one explosion and throws P to
        // the left. The level loads only between 0.5 and 0.7 s later.
        string log = Play.Do("wait 7", "press Title_Animation", "wait 0.1");
        Assert.Contains("ad: interstitial shown", log);
        Assert.True(Play.Count("Explosion(Clone)") == 1 && Play.Find("P").GetComponent<Rigidbody2D>().velocity.x < -1f);
        Play.Do("wait 0.5");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Play.Do("wait 0.2");
        Assert.Equal("Domino", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelCountsLowersItsRingAndEndsWellDone()
    {
        // This seed has Build_Script pick the stack.
        Random.InitState(9);
        string log = Play.Start("Domino", "wait 1.2");
        // The stack level has 50 rocks, 99 crates and one marker per rock.
        Assert.Equal((50, 99, 50), (Play.Count("Rock(Clone)"), Play.Count("Crate(Clone)"), Play.Count("Marker(Clone)")));
        Assert.Equal(10f - 20.87f, Play.At("Marker(Clone)").position.y, 1);
        // The figure is on the second line of DestructionText.
        int start = int.Parse(Play.Text("DestructionText").Split('\n')[1]);
        Assert.InRange(start, -10000, 10000);
        Assert.Contains("BuildMenu is not shown", Play.Do("set BuildMenu 1"));
        float pointer = Play.At("Pointer").eulerAngles.z;
        // Left alone for 28.8 s, the built stack loses no crate and makes no crack sound.
        log += Play.Do("wait 28.8");
        Assert.Equal(99, Play.Count("Crate(Clone)"));
        Assert.DoesNotContain("Crack_Sound", log);
        // Dynamite beside the foot of what stands highest, one side then the other, until the level is done: twelve at the most.
        log = Play.Do("set WeaponMenu 2");
        int least = start;
        Vector2 centre = new Vector2(0f, -250f);
        for (int throws = 0; Play.Find("Well Done!") == null; throws++)
        {
            Assert.True(throws < 12);
            // Finds the material farthest from the centre at (0, -250) and takes the unit
            // direction to it.
            Vector2 up = ((Vector2)GameObject.FindGameObjectsWithTag("Material").Select(o => o.transform.position).OrderBy(p => -Vector2.Distance(p, centre)).First() - centre).normalized;
            // Places the charge 249 units out along that direction and 1.5 units to one side. If
            // the top is straight above the centre, up is (0, 1), so even throws land at (-1.5,
            // -1) and odd throws at (1.5, -1).
            Vector2 at = centre + up * 249f + new Vector2(up.y, -up.x) * (throws % 2 == 0 ? -1.5f : 1.5f);
            // A swipe with the same start and end acts as a 0.1 s tap.
            log += Play.Do($"swipe {at.x} {at.y} {at.x} {at.y} 0.1", "wait 4");
            least = System.Math.Min(least, int.Parse(Play.Text("DestructionText").Split('\n')[1]));
        }
        // The figure falls while pieces fly up and rises as they come down.
        Assert.Contains("sound: Crack_Sound", log);
        // After the pieces land, the final figure must be more than 10000 above the lowest one
        // seen.
        Assert.True(int.Parse(Play.Text("DestructionText").Split('\n')[1]) > least + 10000);
        Assert.NotEqual(pointer, Play.At("Pointer").eulerAngles.z);
        Play.Do("wait 2");
        // The marker has come down from 10 - 20.87 to at most 5 - 20.87, with 0.1 of slack.
        Assert.True(Play.At("Marker(Clone)").position.y < 5f - 20.87f + 0.1f);
        Assert.Equal("Well Done!", Play.Text("LevelDoneText"));
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.crashdemo", Play.Do("click -2 3.5"));
        // The second button shares plain text through an Android send chooser.
        Assert.Contains("android: startActivity android.content.Intent.createChooser(android.content.Intent [setAction(android.content.Intent.ACTION_SEND), setType(text/plain)", Play.Do("click 2 4"));
        Play.Do("scene Sandbox Mode", "set BuildMenu 0", "set SizeSlider 9", "wait 1");
        Assert.Equal(0, System_Script.gameMode);
        // A size-9 Sandbox stack counts against a total of 1350 and starts at 0.
        Assert.Equal("Destruction:\n0/1350", Play.Text("DestructionCounter"));
    }

    [Fact]
    public void FoodSearchFillsTheListAndThePickFillsTheTexts()
    {
        Play.Start("Food", "wait 0.1", "type SearchField nuss");
        // Searching "nuss" finds three foods, listed in the order the assertion below gives.
        Assert.Equal("3\nErgebnisse", Play.Text("SearchNumber"));
        Assert.Equal(new[] { "Walnuss", "Haselnuss", "Erdnuss" }, Play.Find("FoodDropdown").GetComponent<Dropdown>().options.Select(o => o.text));
        // Picking index 2 selects Erdnuss and fills the name, the three value texts and the
        // calculation.
        Play.Do("set FoodDropdown 2");
        Assert.Equal(("Erdnuss", "15600 mg/100g", "Unbekannt", "Unbekannt"), (Play.Text("FoodName"), Play.Text("LS"), Play.Text("ALS"), Play.Text("V")));
        Assert.StartsWith("Davon kann ich 0.0115", Play.Text("Calc"));
        Assert.True(Play.Find("Background").GetComponent<SpriteRenderer>().color.g < 1f);
        Play.Do("type SearchField Paranüsse");
        // The query with ü still finds the entry spelled with ue, and finds only that one.
        Assert.Equal("Paranuesse", Play.Find("FoodDropdown").GetComponent<Dropdown>().options.Single().text);
        Assert.False(Play.Find("GoogleButton").activeSelf);
        Play.Do("type SearchField Pizza");
        // The search button is hidden while the list has results and shows for the query Pizza.
        // Pressing it sends the typed text to a web search.
        Assert.True(Play.Find("GoogleButton").activeSelf);
        Assert.Contains("url: https://www.google.de/search?ei=MRiLWvufHY3hkgW25Y1o&q=Pizza linols", Play.Do("press GoogleButton"));
    }
}
