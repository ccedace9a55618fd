/*
 * xUnit checks of the street scene, each driven through Room: Load resets the scene, and Run plays
 * scripted input such as waits, key presses, clicks and pointing at a named target. Tests then
 * assert on the spawner's walker list, the door queue, the gun's sound and level, and the police
 * stars. OneWalker sets up one still walker in front of the window, and most gun tests start from
 * it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 18 to 20: the street, the window's gun and the police.</summary>
public class StreetTests
{
    /// <summary>
    /// Expression-bodied properties, so each read returns whatever TheOne holds at that moment,
    /// including the instance a later Room.Load creates.
    /// </summary>
    static CreateurDePersonnage Spawner => CreateurDePersonnage.TheOne;
    static ScriptPourTirerLesDudes Gun => ScriptPourTirerLesDudes.TheOne;

    /// <summary>Faces the window with one walker standing in the street at x.</summary>
    static Marcheur OneWalker(float courage = .2f)
    {
        Room.Load();
        // A cap of zero stops the spawner adding walkers beyond the one forced below, so
        // marcheurs[0] is the walker under test.
        Spawner.nombreMaxDeDude = 0;
        Room.Face(2);
        Spawner.InstantiateMarcheur(Spawner.prefab[0], true);
        // Short wait so the forced spawn has been added to marcheurs before it is read.
        Room.Run("wait 0.05");
        var m = Spawner.marcheurs[0];
        m.gottaGoNoSoFast = 0;
        m.JsuiTuCourageux = courage;
        // Fixed spot in the street that the threat test compares against after fleeing.
        m.transform.position = new Vector3(0, 0, -20);
        // Aims the cursor at the walker so later clicks target it.
        Room.Run("point Punk");
        return m;
    }

    [Fact]
    public void WalkersSpawnUpToTheCapSwingAndSpaceKillsThemAll()
    {
        Room.Load();
        Spawner.spawnTime = new Vector2(.1f, .2f);
        // Set on the prefabs rather than on live walkers, so every later spawn inherits these
        // values.
        foreach (var p in Spawner.prefab) { p.GetComponent<Marcheur>().JsuiTuPatient = 1; p.GetComponent<Marcheur>().relouness = 0; }
        Room.Run("wait 40");
        // With spawns every 0.1 to 0.2 s, 40 s is far more than needed to reach the cap of five.
        Assert.Equal(5, Spawner.marcheurs.Count);
        var limb = Spawner.marcheurs[0].transform.GetChild(0).GetChild(0);
        float angle = limb.localRotation.eulerAngles.z;
        Room.Run("wait 0.5");
        Assert.NotEqual(angle, limb.localRotation.eulerAngles.z);
        Assert.True(Spawner.marcheurs.Count <= 5);
        // Snapshot, because killed walkers may leave marcheurs and the later checks must still
        // reach each one.
        var walkers = Spawner.marcheurs.ToList();
        Room.Run("key Space", "wait 0.5");
        Assert.All(walkers, w => Assert.Equal(80, w.transform.localRotation.eulerAngles.x, 0));
        Room.Run("wait 6");
        // Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.All(walkers, w => Assert.True(w == null));
    }

    [Fact]
    public void WalkersGoToTheWindowThenQueueAtTheDoor()
    {
        Room.Load();
        foreach (var p in Spawner.prefab) p.GetComponent<Marcheur>().relouness = 1;
        Spawner.spawnTime = new Vector2(.1f, .2f);
        Room.Run("wait 40");
        Assert.True(FileDattente.TheOne.dudes.Count > 0);
        var first = FileDattente.TheOne.dudes[0];
        // The head of the queue stands within 0.2 units of the queue's own position.
        Assert.True(Vector3.Distance(FileDattente.TheOne.transform.position, first.transform.position) < .2f);
        Assert.DoesNotContain(first, Spawner.marcheurs);
    }

    [Fact]
    public void GunLevelZeroOnlyClicks()
    {
        var walker = OneWalker();
        Assert.True(Gun.active);
        Room.Run("click left");
        Assert.Equal("Click", Gun.GetComponent<AudioSource>().lastOneShot.name);
        // A click at gun level 0 raises no police level.
        Assert.Equal(0, CestLaPolice.TheOne.CopsLevel);
        Assert.True(walker != null);
    }

    [Fact]
    public void AShotKillsReportsAndRaisesTheStars()
    {
        var walker = OneWalker();
        var viewer = Room.Watcher("kill Punk");
        float interest = viewer.Interest;
        // Delivering a Gun item is what lifts the gun from level 0 to 1.
        Object.FindObjectOfType<PhoneNeighbor>().SendItemToFenetre(new Item { Name = "Gun" });
        Assert.Equal(1, Gun.gunLevel);
        Assert.Equal("Pistol", Room.Get<UnityEngine.UI.Image>("GunImage").sprite.name);
        Room.Run("click left");
        Assert.Equal("Bang", Gun.GetComponent<AudioSource>().lastOneShot.name);
        Assert.True(viewer.Interest > interest + 4);
        Assert.Equal(1, CestLaPolice.TheOne.CopsLevel);
        Assert.Equal("StarFull", Room.Get<UnityEngine.UI.Image>("Star1").sprite.name);
        Assert.Equal("StarEmpty", Room.Get<UnityEngine.UI.Image>("Star2").sprite.name);
        Room.Run("wait 0.5");
        Assert.True(Room.Get<UnityEngine.UI.Image>("Cooldown").fillAmount < 1);
        Room.Run("wait 7");
        Assert.True(walker == null);
    }

    [Fact]
    public void KillingOneHeadingToTheWindowIsLegit()
    {
        var walker = OneWalker();
        // Setting relouness to 1 and laOuJmenViens to its current spot makes this walker one
        // heading to the window, and shooting it brings no police.
        walker.relouness = 1;
        walker.laOuJmenViens = walker.transform.position;
        Room.Run("wait 0.1");
        Object.FindObjectOfType<PhoneNeighbor>().SendItemToFenetre(new Item { Name = "Gun" });
        Room.Run("point Punk", "click left");
        Assert.Equal("Bang", Gun.GetComponent<AudioSource>().lastOneShot.name);
        Assert.Equal(0, CestLaPolice.TheOne.CopsLevel);
    }

    /// <summary>
    /// Searches inactive children too, since Nope is usually hidden; First throws if no such child
    /// exists.
    /// </summary>
    static GameObject Nope(Marcheur m) => m.gameObject.GetComponentsInChildren<Transform>(true).First(t => t.name == "Nope(Clone)").gameObject;

    [Fact]
    public void AThreatMakesAWalkerFleeOrABraveOneSayNope()
    {
        var walker = OneWalker(0);
        var viewer = Room.Watcher("threaten Punk");
        float interest = viewer.Interest;
        Room.Run("click right");
        Assert.True(viewer.Interest > interest + 4);
        Assert.NotEqual(Vector3.zero, walker.laOuJmenViens - new Vector3(0, 0, -20));
        Assert.False(Nope(walker).activeSelf);

        // OneWalker reloads the room, so this brave walker starts fresh.
        walker = OneWalker(1);
        Room.Run("click right");
        Assert.True(Nope(walker).activeSelf);
        Room.Run("wait 2.1");
        Assert.False(Nope(walker).activeSelf);
    }

    [Fact]
    public void PoliceWavesSpawnTheLevelInCopsThenDropIt()
    {
        Room.Load();
        Spawner.nombreMaxDeDude = 0;
        // Levels are clamped: adding 9 stops at 5, and subtracting 9 stops at 0.
        CestLaPolice.TheOne.AddCopsLevel(9);
        Assert.Equal(5, CestLaPolice.TheOne.CopsLevel);
        CestLaPolice.TheOne.AddCopsLevel(-9);
        Assert.Equal(0, CestLaPolice.TheOne.CopsLevel);
        CestLaPolice.TheOne.AddCopsLevel(5);
        Room.Run("wait 5.3");
        // A level-5 wave yields five units, 2 + 2 + 1, and the level then drops to 4.
        Assert.Equal(new[] { 2, 2, 1 }, new[] { Room.Count("Cop"), Room.Count("Sergent"), Room.Count("Capitaine") });
        Assert.Equal(4, CestLaPolice.TheOne.CopsLevel);
        Assert.Equal("StarEmpty", Room.Get<UnityEngine.UI.Image>("Star5").sprite.name);
        Assert.Empty(Spawner.marcheurs);
    }
}
