// The host's part: plays Unity for one dialog in a console. It builds a small world, a party and the
// dialog's object with its fields set, as a scene would; then each line of standard input is a frame:
// "x y" a click at those GUI coordinates, an empty line a frame without one.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Resets the static game state and builds a fresh world, so every call, as each test makes,
    /// starts from 100 gold, 2 crystals and zero fame and karma; then adds the named dialog's
    /// component and sends Start. An unknown name returns null after the world is already built.
    /// </summary>
    public static GameObject Open(string dialog)
    {
        Time.time = 0;
        Game.Inventory.Clear();
        Game.Fame = 0;
        Game.Karma = 0;
        // At 1.5, AdjustResources turns 20 gold into 30 and 1 crystal into 1.
        Game.Difficulty = new Difficulty { ResourceFactor = 1.5f };

        // Indexed [x, y], so 96 tiles wide and 192 high.
        TileMap tiles = new TileMap { Types = new TileType[96, 192] };
        for (int y = 0; y < tiles.Height; y++)
        {
            for (int x = 0; x < tiles.Width; x++)
            {
                // Terrain in blocks 8 wide and 12 high, cycling the four types: tile (41, 100)
                // gives (5 + 8) % 4 = 1, Forest.
                tiles.Types[x, y] = (TileType)((x / 8 + y / 12) % 4);
            }
        }
        Game.World = new World { Resources = new Treasure { Gold = 100, Crystal = 2 }, Tiles = tiles };

        // Holds four 16x16 entries side by side; entry i starts at x = i * 16.
        Texture2D texture = new Texture2D(64, 16);
        AnimatedTextureAtlas atlas = new AnimatedTextureAtlas
        {
            Texture = texture,
            Entries = Enumerable.Range(0, 4).Select((i) => new AnimatedTextureAtlas.Entry { Rect = new Rect(i * 16, 0, 16, 16) }).ToArray(),
            Animations = new Dictionary<string, TextureAnimationEntry>
            {
                { "trainer", new TextureAnimationEntry { Frames = new[] { 0 }, FrameRate = 1.0f } },
                { "chest", new TextureAnimationEntry { Frames = new[] { 1, 2, 3 }, FrameRate = 0.25f } }
            }
        };
        // The chest's Icon 1 is the index of "chest" in IconAnimations, the trainer's default 0
        // that of "trainer".
        WorldObjectType type = new WorldObjectType { IconAnimations = new[] { "trainer", "chest" } };
        WorldObject trainer = new WorldObject { Name = "Old Guard", Type = type, Position = new Point(41, 100) };
        WorldObject chest = new WorldObject
        {
            Name = "Chest", Description = "A heavy chest, its lock rusted.", Type = type, Icon = 1, Position = new Point(44, 103),
            OnEndInteraction = () => Console.WriteLine("Interaction ended")
        };
        Game.World.Objects.AddRange(new[] { trainer, chest });

        Skill swordplay = new Skill { Name = "Swordplay" };
        Party party = new Party { Position = new Point(40, 101) };
        // Ayla gets the very Skill object the trainer offers; CanTeachSkill compares by reference,
        // so a new Skill named Swordplay would not count as known.
        party.ActiveMembers.Add(new Character { Name = "Ayla", Skills = { swordplay } });
        party.ActiveMembers.Add(new Character { Name = "Bren" });
        Game.World.Parties.Add(party);
        // State lists only Parties[0], so the player's party must be added first.
        Game.World.Parties.Add(new Party { Position = new Point(70, 150) });

        // AddComponent runs Awake, which makes this WorldUI Instance; SetView turns the party's
        // tile (40, 101) into (640, 1616).
        new GameObject().AddComponent<WorldUI>().SetView(party.Position);

        GameObject obj = new GameObject();
        if (dialog == "trainer")
        {
            TrainerUI ui = obj.AddComponent<TrainerUI>();
            // On the same object, so one OnGUI message per frame draws both the dialog and the
            // party row.
            obj.AddComponent<PlayerHud>().Party = party;
            ui.WorldObject = trainer;
            ui.WorldObjectTexture = atlas;
            ui.TrainerType = new WorldTrainerType
            {
                InteractiveDescription = "\"I can teach you, for a price.\"",
                Skills = new List<TrainerSkill>
                {
                    new TrainerSkill { Skill = swordplay, Cost = 30 },
                    new TrainerSkill { Skill = new Skill { Name = "Archery" }, Cost = 45 },
                    new TrainerSkill { Skill = new Skill { Name = "Alchemy" }, Cost = 150 }
                }
            };
            // The widths add to 232, the width of the dialog and inventory rects.
            ui.SkillColumns = new[] { new HeaderColumn { Name = "Name", Width = 160 }, new HeaderColumn { Name = "Cost", Width = 72 } };
            ui.DialogRect = new Rect(8, 8, 232, 48);
            ui.IconRect = new Rect(256, 8, 32, 32);
            ui.InventoryRect = new Rect(8, 64, 232, 120);
        }
        else if (dialog == "event")
        {
            WorldEventUI ui = obj.AddComponent<WorldEventUI>();
            ui.EventType = new WorldEventType
            {
                Description = "The Toll Bridge",
                Details = "A guard blocks the bridge and asks for a toll.",
                Choices = new[]
                {
                    new WorldEventChoice
                    {
                        Text = "Pay the toll", Response = "The guard lets you pass and shows you a cache.",
                        Cost = new Treasure { Gold = 20 }, Reward = new Treasure { Gold = 20, Crystal = 1 },
                        ItemQuality = 2, Fame = 10, Karma = 1,
                        Actions = new[] { new WorldEventAction { Object = new WorldObject { Name = "Cache", Position = new Point(42, 99) } } }
                    },
                    new WorldEventChoice { Text = "Walk away", Karma = -1 },
                    new WorldEventChoice { Text = "Bribe the captain", Response = "He pockets it.", Cost = new Treasure { Gold = 50, Crystal = 5 } }
                }
            };
            ui.OptionColumns = new[] { new HeaderColumn { Name = "Choice", Width = 304 } };
            ui.TitleRect = new Rect(8, 8, 304, 16);
            ui.TextRect = new Rect(8, 28, 304, 60);
            ui.OptionsRect = new Rect(8, 92, 304, 80);
            ui.TextReplyRect = new Rect(8, 28, 304, 120);
            ui.NoOptionsRect = new Rect(8, 152, 304, 24);
            ui.OnChoiceMade = (e, index) => Console.WriteLine("Choice made: " + index);
            ui.OnChoiceApplied = (e, index) => Console.WriteLine("Choice applied: " + index);
        }
        else if (dialog == "map")
        {
            obj.AddComponent<WorldMapUI>().Background = new Texture2D(240, 240);
        }
        else if (dialog == "object")
        {
            WorldObjectUI ui = obj.AddComponent<WorldObjectUI>();
            ui.WorldObject = chest;
            ui.WorldObjectTexture = atlas;
            ui.Buttons = new[] { GameUI.CreateButtonInfo("Open", IconTypes.None), GameUI.CreateButtonInfo("Leave", IconTypes.None) };
            ui.OnChoice = (name) => Console.WriteLine("Chosen: " + name);
            ui.TitleRect = new Rect(8, 8, 304, 16);
            ui.TextRect = new Rect(8, 28, 304, 100);
            ui.IconRect = new Rect(160, 180, 0, 0);
            ui.ButtonRect = new Rect(8, 200, 304, 20);
        }
        else
        {
            return null;
        }

        // The stub engine never calls Start itself; this reaches every component here that
        // declares one, after each has had Awake.
        obj.SendMessage("Start");
        return obj;
    }

    /// <summary>
    /// A line of exactly two numbers is a left-button release at that GUI point; any other token
    /// count is a frame without a click, and non-numeric tokens make int.Parse throw.
    /// </summary>
    public static void Frame(GameObject obj, string line)
    {
        string[] click = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

        // -1 clears the previous frame's release, so a click acts in one frame only.
        Input.buttonUp = click.Length == 2 ? 0 : -1;
        if (click.Length == 2)
        {
            // Input measures y from the bottom: "20 108" becomes (20, 132), which GUI.Button flips
            // back to (20, 108).
            Input.mousePosition = new Vector2(int.Parse(click[0]), Screen.height - int.Parse(click[1]));
        }

        Console.WriteLine("-- frame at " + Time.time.ToString("0.0") + "s" + (click.Length == 2 ? ", click at " + line : string.Empty));
        obj.SendMessage("OnGUI");
        // Time advances after drawing, so the first frame is at 0.0 s.
        Time.time += 0.1f;
    }

    public static string State()
    {
        // (640, 1616) / 16 gives tile (40, 101).
        Vector2 tile = WorldUI.Instance.WorldToTile(WorldUI.Instance.View);

        return "Gold " + Game.World.Resources.Gold + ", Crystals " + Game.World.Resources.Crystal +
               ", Fame " + Game.Fame + ", Karma " + Game.Karma +
               ", Inventory [" + string.Join(", ", Game.Inventory.Select((i) => i.Name)) + "]" +
               ", Objects [" + string.Join(", ", Game.World.Objects.Select((o) => o.Name + " " + o.Position)) + "]" +
               ", View tile (" + tile.x + ", " + tile.y + ")\n" +
               string.Join("; ", Game.World.Parties[0].ActiveMembers.Select((c) => c.Name + ": " + string.Join(", ", c.Skills.Select((s) => s.Name))));
    }

    public static void Main(string[] args)
    {
        GameObject obj = Open(args.Length > 0 ? args[0] : string.Empty);
        if (obj == null)
        {
            Console.WriteLine("Usage: dotnet run --project example -- trainer|event|map|object");
            return;
        }

        // Draws the dialog once before any input is read.
        Frame(obj, string.Empty);

        string line;
        // obj turns false once destroyed, so the loop ends when the dialog closes itself or input
        // runs out.
        while (obj && (line = Console.ReadLine()) != null)
        {
            Frame(obj, line);
        }

        Console.WriteLine(State());
    }
}
