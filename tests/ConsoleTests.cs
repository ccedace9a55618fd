/*
 * Exercises the HyperVision console through Room commands: power, off and crash states, the shelf
 * and slot, and each cartridge game once it has booted. Play loads the room, adds the owned games
 * to allGames, puts the named HVGame in the slot, presses power and waits 1.6 s for the boot, then
 * points at the Monitor, so every game test starts with its game running. OnScreen counts clones
 * by name under GameSpaceAnchor, and Room.Log collects every logged line, which is how the tests
 * count launches and reboots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 3 to 12: the HyperVision console, its shelf and its cartridges.</summary>
public class ConsoleTests
{
    static HyperVisionCore HV => HyperVisionCore.HVCore;
    /// <summary>
    /// Instantiated copies get their prefab name plus "(Clone)", so this counts the copies of one
    /// prefab that sit under the game space.
    /// </summary>
    static int OnScreen(string name) => HV.GameSpaceAnchor.GetComponentsInChildren<Transform>().Count(t => t.name == name + "(Clone)");

    static void Play(string game)
    {
        Room.Load();
        HVLibrary.TheOneAndOnly.allGames.AddRange(HVLibrary.TheOneAndOnly.ownedGames);
        HV.LoadGame(Object.FindObjectsOfType<HVGame>().First(g => g.GameName == game));
        Room.Run("point PowerButton", "click left", "wait 1.6", "point Monitor");
    }

    [Fact]
    public void PowerBootsThenCrashesOnAnEmptySlotAndOffShutsDown()
    {
        Room.Load();
        // With an empty slot the boot still shows a white screen, the logo and music 0.6 s in, but
        // one second later the console is Crashed, with 16 to 63 CrashArtifact clones on screen.
        Room.Run("point PowerButton", "click left", "wait 0.6");
        Assert.Equal(Color.white, HV.screenCapture.backgroundColor);
        Assert.True(HV.Logo.gameObject.activeSelf);
        Assert.True(HV.MusicChip.isPlaying);
        Room.Run("wait 1");
        Assert.Equal(HyperVisionCore.ConsoleStates.Crashed, HV.currentState);
        Assert.InRange(OnScreen("CrashArtifact"), 16, 63);
        // Off must clear every artifact and hide the logo again.
        Room.Run("point OffButton", "click left");
        Assert.Equal(HyperVisionCore.ConsoleStates.Off, HV.currentState);
        Assert.Equal(0, OnScreen("CrashArtifact"));
        Assert.False(HV.Logo.gameObject.activeSelf);
    }

    [Fact]
    public void OffDuringABootStaysOffAndAQuickSecondPowerLaunchesOnce()
    {
        Room.Load();
        HV.LoadGame(Object.FindObjectsOfType<HVGame>().First(g => g.GameName == "Tarot"));
        // Off pressed 0.3 s into a boot must leave the console Off with no Launching line, even 3
        // s later.
        Room.Run("point PowerButton", "click left", "wait 0.3", "point OffButton", "click left", "wait 3");
        Assert.Equal(HyperVisionCore.ConsoleStates.Off, HV.currentState);
        Assert.False(Room.Logged("Launching"));
        // Two power clicks in a row still log exactly one Launching line.
        Room.Run("point PowerButton", "click left", "click left", "wait 3");
        Assert.Equal(1, Room.Log.Count(l => l.StartsWith("Launching")));
    }

    [Fact]
    public void ShelfEntriesLoadTheSlotAndTheSlotEjects()
    {
        Room.Load();
        var shelf = HVLibrary.TheOneAndOnly;
        Assert.Equal(2, shelf.transform.childCount);
        string first = shelf.ownedGames[0].GameName, second = shelf.ownedGames[1].GameName;
        // A "button" command presses the shelf entry with that name: the game moves into the slot
        // label and the shelf drops from 2 children to 1.
        Room.Run("button " + first);
        Assert.Equal(first, Room.Get<TMPro.TextMeshProUGUI>("SlotLabel").text);
        Assert.Equal(1, shelf.transform.childCount);
        // Choosing the second game swaps the slot, and the first game returns to the shelf as a
        // label.
        Room.Run("button " + second);
        Assert.Equal(second, HV.loadedGame.GameName);
        Assert.Contains(shelf.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), l => l.text == first);
        // Pressing Slot ejects: loadedGame is null, the label is empty and both games are back on
        // the shelf.
        Room.Run("button Slot");
        Assert.Null(HV.loadedGame);
        Assert.Equal("", Room.Get<TMPro.TextMeshProUGUI>("SlotLabel").text);
        Assert.Equal(2, shelf.transform.childCount);
    }

    [Fact]
    public void EjectingOrSwappingDuringPlayCrashes()
    {
        Play("Test");
        Assert.True(Room.Logged("Launching Test"));
        Room.Run("button Slot");
        Assert.Equal(HyperVisionCore.ConsoleStates.Crashed, HV.currentState);
        Play("Test");
        // Loading City while Test runs must crash the console within one 0.1 s wait.
        HV.LoadGame(Object.FindObjectsOfType<HVGame>().First(g => g.GameName == "City"));
        Room.Run("wait 0.1");
        Assert.Equal(HyperVisionCore.ConsoleStates.Crashed, HV.currentState);
    }

    [Fact]
    public void PointingAtTheMonitorMovesTheGameCursor()
    {
        Play("Cursor");
        // Before any mouse command the cursor sits at (0, 1000, 0); moving the mouse must carry
        // the Quad clone with it, with x above 0 and y above 1000.
        Assert.Equal(new Vector3(0, 1000, 0), HV.MousePos);
        Room.Run("mouse 800 500", "wait 0.1");
        Assert.Equal(HV.MousePos, Room.Find("Quad(Clone)").transform.position);
        Assert.True(HV.MousePos.x > 0 && HV.MousePos.y > 1000);
    }

    [Fact]
    public void CityPlacesABuildingOnLeftClickAndATreeOnRightClick()
    {
        Play("City");
        // One left and one right click leave two Building clones and one Tree, the last sound is
        // Blip, and the tree sits at (0, 1000, 0), the cursor's place when no mouse command has
        // moved it.
        Room.Run("click left", "click right");
        Assert.Equal(2, OnScreen("Building"));
        Assert.Equal(1, OnScreen("Tree"));
        Assert.Equal("Blip", HV.FXChip.clip.name);
        Assert.All(HV.GameSpaceAnchor.GetComponentsInChildren<Transform>().Where(t => t.name == "Tree(Clone)"),
            t => Assert.Equal(new Vector3(0, 1000, 0), t.position));
    }

    [Fact]
    public void LawnEnemiesDieOnClickAndOneTooLowReboots()
    {
        Play("Lawn Invaders");
        Room.Run("wait 0.6");
        Assert.Equal(1, OnScreen("Enemy"));
        Room.Run("point Enemy(Clone)", "click left");
        Assert.Equal(0, OnScreen("Enemy"));
        Assert.Equal("Hit", HV.FXChip.clip.name);
        // The log is cleared so that any Booting line seen after the 15 s wait comes from the
        // reboot, not from the first boot.
        Room.Log.Clear();
        Room.Run("mouse 640 700", "wait 15");
        Assert.True(Room.Logged("Booting"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TarotRevealsTheClickedCardThenReboots(bool pickWinner)
    {
        Play("Tarot");
        var tarot = Object.FindObjectOfType<TarotGame>();
        // 12 s lets the shuffle end, and the chosen card's face is the winning one or not,
        // depending on pickWinner.
        Room.Run("wait 12");
        Assert.False(tarot.isShuffling);
        var card = tarot.CardsShuffling.First(c => (c.face == tarot.winningFace) == pickWinner);
        Vector3 before = card.transform.localScale;
        // Invariant culture writes the screen coordinates with a dot as the decimal separator,
        // whatever the current culture is.
        Vector3 at = Program.ScreenPointOf(card.gameObject);
        Room.Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "mouse {0} {1}", at.x, at.y), "click left");
        Room.Run("wait 1");
        Assert.Equal(card.face, card.rend.sprite);
        Room.Run("wait 2");
        // A winning card grows past 1.7 times its width; a losing pick instead turns every card
        // face up.
        if (pickWinner) Assert.True(card.transform.localScale.x > before.x * 1.7f);
        else Assert.All(tarot.CardsShuffling, c => Assert.Equal(c.face, c.rend.sprite));
        Room.Run("wait 1.5");
        // A bool formats as True or False, so the log must hold "donc True" or "donc False";
        // Booting appears twice, once for the first boot and once for the reboot.
        Assert.True(Room.Logged("donc " + pickWinner));
        Assert.Equal(2, Room.Log.Count(l => l == "Booting"));
    }

    [Fact]
    public void AvoidRowsFallAndATouchReboots()
    {
        Play("Avoid");
        Room.Run("wait 0.1");
        // 0.1 s in, between 6 and 23 Obstacle clones are falling; without moving the pointer, a
        // hit and at least one more boot come within 20 s.
        Assert.InRange(OnScreen("Obstacle"), 6, 23);
        Room.Run("wait 20");
        Assert.Equal("Hit", HV.FXChip.clip.name);
        Assert.True(Room.Log.Count(l => l == "Booting") >= 2);
    }

    [Fact]
    public void TestQuadSlidesAtSpeedOverAHundred()
    {
        Play("Test");
        var quad = Room.Find("Quad(Clone)").transform;
        float x = quad.position.x;
        Room.Run("wait 2");
        // The quad's x grows by 1 over 2 s, checked to one decimal place.
        Assert.Equal(x + 1, quad.position.x, 1);
    }

    [Fact]
    public void AStartedGameIsAnnouncedToTheStream()
    {
        Room.Load();
        // A viewer tagged HYPERVISION and City must gain more than 9 interest once City has
        // booted.
        var viewer = Room.Watcher("HYPERVISION", "City");
        HVLibrary.TheOneAndOnly.allGames.AddRange(HVLibrary.TheOneAndOnly.ownedGames);
        HV.LoadGame(Object.FindObjectsOfType<HVGame>().First(g => g.GameName == "City"));
        float before = viewer.Interest;
        Room.Run("point PowerButton", "click left", "wait 1.6");
        Assert.True(viewer.Interest > before + 9);
    }

    [Fact]
    public void GameItemsAddUnownedGamesUntilAllAreOwned()
    {
        Room.Load();
        var door = Object.FindObjectOfType<PhoneNeighbor>();
        // The shelf starts with two owned games, so four Game items make six distinct owned games
        // and the message is not logged yet; a fifth item logs it.
        for (int i = 0; i < 4; i++) door.SendItemToOrdinateur(new Item { Name = "Game" });
        Assert.Equal(6, HVLibrary.TheOneAndOnly.ownedGames.Select(g => g.GameName).Distinct().Count());
        Assert.False(Room.Logged("All games are owned!"));
        door.SendItemToOrdinateur(new Item { Name = "Game" });
        Assert.True(Room.Logged("All games are owned!"));
    }
}
