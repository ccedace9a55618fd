/*
 * Drives the aquarium wall through Room commands and checks scene state: the pump and disco pivot
 * tilts, the bubbles, the Nourisseur strokes with their pellets and PilonVide, the fish meshes and
 * count, and the B and P keys. Each test begins with Room.Load, which resets the host and seeds
 * Random with 1, so spawn counts and paths repeat from run to run. Room.Face(3) turns right three
 * times, which Room's own summary names as the aquarium.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 to 17: the aquarium's switches, food, fish and test keys.</summary>
public class AquariumTests
{
    /// <summary>
    /// Unity returns Euler angles in the range 0 to 360, so a tilt of -15 degrees reads as 345 and
    /// every expected tilt below is written in that wrapped form.
    /// </summary>
    static float Tilt(string pivot) => Room.Find(pivot).transform.localRotation.eulerAngles.z;
    /// <summary>
    /// Counts only direct children of Poissons, so any added fish must be parented there to count.
    /// </summary>
    static int Fish => Room.Find("Poissons").transform.childCount;

    [Fact]
    public void AirPumpStartsSlowAndEachClickStepsWithWrap()
    {
        Room.Load();
        Room.Face(3);
        Assert.Equal(345, Tilt("PompePivot"), 1);
        var viewer = Room.Watcher("Breathing", "Asphyxia");
        float interest = viewer.Interest;
        // One click on Aérateur moves the pivot from 345 to 15, a 30 degree step across the 360
        // wrap, and a viewer who likes Breathing or Asphyxia must gain more than 4 interest.
        Room.Run("point Aérateur", "click left");
        Assert.Equal(15, Tilt("PompePivot"), 1);
        Assert.True(viewer.Interest > interest + 4);
        Room.Run("wait 2.5");
        Assert.True(Room.Find("Bulles").transform.childCount > 0);
        // Picks a bubble that is still rising faster than 1 and is below y 5, so it has room to
        // keep rising during the next half second while its first child's x scale shrinks.
        var bubble = Room.Find("Bulles").GetComponentsInChildren<Rigidbody>().First(r => r.velocity.y > 1 && r.transform.position.y < 5).transform;
        float y = bubble.position.y, size = bubble.GetChild(0).localScale.x;
        Room.Run("wait 0.5");
        Assert.True(bubble.position.y > y && bubble.GetChild(0).localScale.x < size);
        // Two clicks on the switch leave the pivot at 315, after 25 s no bubble is left, and one
        // more click on Aérateur returns it to 345.
        Room.Run("point AérateurInterrupteur", "click left", "click left");
        Assert.Equal(315, Tilt("PompePivot"), 1);
        Room.Run("wait 25");
        Assert.Equal(0, Room.Find("Bulles").transform.childCount);
        Room.Run("point Aérateur", "click left");
        Assert.Equal(345, Tilt("PompePivot"), 1);
    }

    [Fact]
    public void DiscoBallStepsLightsAndEasesItsSpin()
    {
        Room.Load();
        Room.Face(3);
        var viewer = Room.Watcher("Disco");
        float interest = viewer.Interest;
        var lights = Room.Find("Boule").GetComponentsInChildren<Light>();
        Assert.All(lights, l => Assert.False(l.enabled));
        Room.Run("point Disco", "click left", "click left");
        Assert.All(lights, l => Assert.True(l.enabled));
        Assert.Equal(165, Tilt("DiscoPivot"), 1);
        Assert.True(viewer.Interest > interest + 9);
        var ball = Room.Find("Boule").transform;
        Room.Run("wait 3");
        float a = ball.localRotation.eulerAngles.y;
        Room.Run("wait 0.5");
        // Adding 360 before the modulo keeps the difference positive when the angle wraps between
        // the samples: 350 then 20 gives (20 - 350 + 360) % 360 = 30.
        float turned = (ball.localRotation.eulerAngles.y - a + 360) % 360;
        // After 3 s of easing, the spin must be 55 to 65 degrees per second, which is 27.5 to 32.5
        // degrees over the half second.
        Assert.InRange(turned, 55f * .5f, 65f * .5f);
        Room.Run("point DiscoInterrupteur", "click left", "click left");
        Assert.Equal(225, Tilt("DiscoPivot"), 1);
        Assert.All(lights, l => Assert.False(l.enabled));
    }

    [Fact]
    public void DispenserDropsOneRationPerStrokeAndFoodRefills()
    {
        Room.Load();
        Room.Face(3);
        var empty = Room.Find("PilonVide").transform;
        // The second stroke comes half a second after the first, and no pellet exists straight
        // after it, so pellets appear only once the stroke has had time to play.
        Room.Run("point Nourisseur", "click left", "wait 0.5", "click left");
        Assert.Equal(0, Room.Find("Granules").transform.childCount);
        Room.Run("wait 0.6");
        Assert.InRange(Room.Find("Granules").transform.childCount, 20, 29);
        Assert.Equal(.06f, empty.localScale.y, 3);
        var pellet = Room.Find("Granule(Clone)").transform;
        float y = pellet.position.y;
        Room.Run("wait 3");
        Assert.True(pellet.position.y < y);
        // After B, PilonVide stays hidden even after a second B and 30 s, and by then every pellet
        // is gone.
        Room.Run("key B");
        Assert.False(empty.gameObject.activeSelf);
        Room.Run("key B", "wait 30");
        Assert.False(empty.gameObject.activeSelf);
        Assert.Equal(0, Room.Find("Granules").transform.childCount);
        // Five strokes 4.1 s apart bring the y scale to .3, which is five times the .06 seen after
        // the first ration.
        for (int i = 0; i < 5; i++) Room.Run("click left", "wait 4.1");
        Assert.Equal(.3f, empty.localScale.y, 3);
        float top = empty.localPosition.y;
        // A sixth stroke must not move PilonVide, so .3 is where the fill stops.
        Room.Run("click left", "wait 0.5");
        Assert.Equal(top, empty.localPosition.y);
    }

    [Fact]
    public void FishSwimChangeShapeAndFishItemsAddOne()
    {
        Room.Load();
        var shop = Object.FindObjectOfType<Poissonnerie>();
        Assert.Equal(4, Fish);
        var meshes = new[] { shop.poissonFermé, shop.poissonMilieu, shop.poissonOuvert };
        // After 3.5 s at least one fish has left poissonFermé, yet each fish still shows one of
        // the three shop meshes.
        Room.Run("wait 3.5");
        Assert.Contains(Room.Find("Poissons").GetComponentsInChildren<MeshFilter>(), f => f.sharedMesh != shop.poissonFermé);
        Assert.All(Room.Find("Poissons").GetComponentsInChildren<MeshFilter>(), f => Assert.Contains(f.sharedMesh, meshes));
        Assert.Same(shop.poissonOuvert, Room.Get<MeshFilter>("PoissonDeco").sharedMesh);
        // A Fish item sent through PhoneNeighbor adds a fifth fish under Poissons.
        Object.FindObjectOfType<PhoneNeighbor>().SendItemToAquarium(new Item { Name = "Fish" });
        Assert.Equal(5, Fish);
        Room.Run("wait 20");
        Assert.All(Room.Find("Poissons").GetComponentsInChildren<Poisson>(), p => Assert.InRange(p.transform.localPosition.x, -6f, 6f));
        // Générer(true) must show the three meshes under Poissonnerie as children named Fermé,
        // Milieu and Ouvert, in that order.
        shop.Générer(true);
        var shown = Room.Find("Poissonnerie").transform;
        Assert.Equal(new[] { "Fermé", "Milieu", "Ouvert" }, new[] { shown.GetChild(0).name, shown.GetChild(1).name, shown.GetChild(2).name });
        Room.Face(3);
        Room.Run("point Toilette", "click left");
        Assert.True(Room.Logged("Toilette cliquée!"));
    }

    [Fact]
    public void TestKeysAddAFishAndARation()
    {
        Room.Load();
        Room.Face(3);
        // P adds one fish to the four the scene starts with, and B hides a PilonVide that a stroke
        // has just shown.
        Room.Run("key P");
        Assert.Equal(5, Fish);
        Room.Run("point Nourisseur", "click left", "wait 4.2");
        Assert.True(Room.Find("PilonVide").activeSelf);
        Room.Run("key B");
        Assert.False(Room.Find("PilonVide").activeSelf);
    }
}
