/*
 * Plays each dialog through Host as the console example does, then checks the static game state.
 * Host.Open rebuilds Game and WorldUI.Instance, so the tests must not run in parallel, as the
 * assembly attribute ensures. Clicks are GUI points, one frame each; an empty string is a frame
 * without one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each dialog as the example host runs it: clicks at GUI coordinates, a frame each.
public class DialogTests
{
    /// <summary>
    /// Returns the object even once destroyed; callers test it as a bool.
    /// </summary>
    private static GameObject Play(string dialog, params string[] clicks)
    {
        GameObject obj = Host.Open(dialog);
        foreach (string click in clicks)
        {
            Host.Frame(obj, click);
        }
        return obj;
    }

    private static Character Member(string name)
    {
        return Game.World.Parties[0].ActiveMembers.First((c) => c.Name == name);
    }

    [Fact]
    public void TrainerTeachesTheChosenMemberAndTakesTheCost()
    {
        // Rows by name: Alchemy, Archery, Swordplay; the members Ayla, Bren.
        GameObject obj = Play("trainer", "20 108", "20 108", "90 220");

        // x 90, y 220 is Bren's HUD box, 76 to 140 by 216 to 229; 100 gold less Swordplay's 30
        // leaves 70.
        Assert.Contains("Swordplay", Member("Bren").Skills.Select((s) => s.Name));
        Assert.Equal(70, Game.World.Resources.Gold);
        Assert.Equal(PlayerHudMode.Disable, obj.GetComponent<PlayerHud>().Mode);
    }

    [Fact]
    public void TrainerRefusesWhatCannotBeTaken()
    {
        // Alchemy is dearer than the gold; Ayla knows Swordplay already; Cancel changes nothing.
        GameObject obj = Play("trainer", "20 80", "20 80");
        // y 80 falls in the first row under the header at 64, 77 to 90.
        Assert.Equal(PlayerHudMode.Disable, obj.GetComponent<PlayerHud>().Mode);

        // x 20 and x 160 at y 220 are Ayla's box and the Cancel button after both members.
        Play("trainer", "20 108", "20 108", "20 220", "160 220");
        Assert.Single(Member("Ayla").Skills);
        Assert.Empty(Member("Bren").Skills);
        Assert.Equal(100, Game.World.Resources.Gold);
    }

    [Fact]
    public void TrainerHeaderSortsAndASecondClickReverses()
    {
        // x 170 is in the Cost header, which spans 168 to 240 at y 64 to 77.
        GameObject obj = Play("trainer", "170 66", "", "170 66", "");

        Assert.Equal(new[] { "Archery", "Swordplay", "Alchemy" },
                     obj.GetComponent<TrainerUI>().TrainerType.Skills.Select((s) => s.Skill.Name));
    }

    [Fact]
    public void EventChoiceWithResponseIsShownThenApplied()
    {
        GameObject obj = Host.Open("event");
        WorldEventUI ui = obj.GetComponent<WorldEventUI>();
        string calls = string.Empty;
        ui.OnChoiceMade = (e, index) => calls += "made " + index + ";";
        ui.OnChoiceApplied = (e, index) => calls += "applied " + index + ";";

        // y 110 is the first option row, 105 to 118, under the header at 92.
        Host.Frame(obj, "20 110");
        Host.Frame(obj, "20 110");
        Assert.StartsWith("The guard lets you pass and shows you a cache.\n\n30 Gold\n1 Crystals\n", ui.Text);
        Assert.Equal(100, Game.World.Resources.Gold);

        Host.Frame(obj, "150 160");
        // 110 gold is 100 less the 20 toll plus the 20 reward scaled by 1.5; crystals 2 plus 1
        // (1.5 truncated) make 3.
        Assert.Equal(new[] { 110, 3, 10, 1 }, new[] { Game.World.Resources.Gold, Game.World.Resources.Crystal, Game.Fame, Game.Karma });
        Assert.Single(Game.Inventory);
        Assert.Contains(Game.World.Objects, (o) => o.Name == "Cache");
        Assert.Equal("made 0;applied 0;", calls);
        Assert.False(obj);
    }

    [Fact]
    public void EventChoiceTheResourcesDoNotCoverIsRefusedAndAFreeOneAppliesAtOnce()
    {
        // The bribe's gold is covered but not its crystals.
        GameObject obj = Play("event", "20 136", "20 136");
        // y 136 is the third option row, 131 to 144: the bribe.
        Assert.Equal("A guard blocks the bridge and asks for a toll.", obj.GetComponent<WorldEventUI>().Text);

        // y 123 is the second row, Walk away, which has neither response nor cost.
        obj = Play("event", "20 123", "20 123");
        Assert.False(obj);
        Assert.Equal(-1, Game.Karma);
    }

    [Fact]
    public void MapClickMovesTheViewToTheTileAndCloses()
    {
        GameObject obj = Host.Open("map");
        bool done = false;
        obj.GetComponent<WorldMapUI>().OnDone = () => done = true;

        // The window is centred on tile (40, 101), shown at (80, 40): a tile is 2 x 1 pixels.
        Host.Frame(obj, "166 123");

        // From the window's centre (160, 120) the click is 6 right and 3 down, 3 tiles each way at
        // 2 x 1 pixels: (43, 104).
        Vector2 tile = WorldUI.Instance.WorldToTile(WorldUI.Instance.View);
        Assert.Equal(new Vector2(43, 104), tile);
        Assert.True(done);
        Assert.False(obj);
    }

    [Fact]
    public void MapTexturesHoldEachTileWhereTheMapReadsItAndAClickOutsideOnlyCloses()
    {
        Host.Open("map");
        Texture2D objects = WorldUI.CreateObjectMap(Game.World);
        int row = objects.height - 1 - 103;
        // Tile (44, 103) is pixels 88 and 89 of row 191 - 103 = 88; pixel 90 is tile 45, empty.
        Assert.Equal(Color.yellow, objects.GetPixel(88, row));
        Assert.Equal(Color.yellow, objects.GetPixel(89, row));
        Assert.Equal(Color.clear, objects.GetPixel(90, row));

        // (10, 10) is left of the window, which starts at x 40.
        GameObject obj = Play("map", "10 10");
        Assert.False(obj);
        Assert.Equal(new Vector2(40, 101), WorldUI.Instance.WorldToTile(WorldUI.Instance.View));
    }

    [Fact]
    public void ObjectButtonReportsItsNameEndsTheInteractionAndCloses()
    {
        GameObject obj = Host.Open("object");
        WorldObjectUI ui = obj.GetComponent<WorldObjectUI>();
        string chosen = null;
        bool ended = false;
        ui.OnChoice = (name) => chosen = name;
        ui.WorldObject.OnEndInteraction = () => ended = true;

        // Buttons 68 apart from x 8 put Leave at 76 to 140, y 200 to 213.
        Host.Frame(obj, "90 205");

        Assert.Equal("Leave", chosen);
        Assert.True(ended);
        Assert.False(obj);
    }
}
