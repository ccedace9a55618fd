/*
 * Covers the splash scene's timing, turning the CameraRig between four walls by holding the
 * pointer at a screen edge, the TMPro input validators and the benchmark scene. Room.Load(0) and
 * Room.Load(2) load other scenes than the default scene 1. The validator tests load no scene and
 * call Validate directly, or go through Program's "type" command.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1, 2, 28 and 29: the splash, turning between walls, the TMPro samples.</summary>
public class RoomTests
{
    [Fact]
    public void TheSplashOpensTheRoomAfterThreeSeconds()
    {
        Room.Load(0);
        // At 2.9 s the splash is still shown; by 3.1 s no object named Splash remains and the
        // CameraRig exists.
        Room.Run("wait 2.9");
        Assert.NotNull(Room.Find("Splash"));
        Room.Run("wait 0.2");
        Assert.Equal(0, Room.Count("Splash"));
        Assert.NotNull(Room.Find("CameraRig"));
    }

    [Fact]
    public void HoldingAnEdgeTintsThenTurnsAndTellsTheWalls()
    {
        Room.Load();
        var rig = Room.Find("CameraRig").transform;
        var right = Room.Get<UnityEngine.UI.Image>("Droite");
        // Holding the pointer at x 1230 for 0.3 s tints Droite to an alpha of .2 to .4; moving
        // back to the centre clears it to 0 before any turn happens.
        Room.Run("mouse 1230 360", "wait 0.3");
        Assert.InRange(right.color.a, .2f, .4f);
        Room.Run("mouse 640 360");
        Assert.Equal(0, right.color.a);
        Assert.Equal(0, rig.eulerAngles.y, 1);
        // Two right turns reach 180, the window, where ScriptPourTirerLesDudes is active; one more
        // turn deactivates it, and a fourth returns to 0.
        Room.Face(2);
        Assert.Equal(180, rig.eulerAngles.y, 1);
        Assert.True(ScriptPourTirerLesDudes.TheOne.active);
        Room.Face(1);
        Assert.False(ScriptPourTirerLesDudes.TheOne.active);
        Room.Face(1);
        Assert.Equal(0, rig.eulerAngles.y, 1);
    }

    [Fact]
    public void ALeftTurnFromTheFirstWallLandsOnTheFourth()
    {
        Room.Load();
        // Holding at x 50 turns left: 0 - 90 wraps to 270, the fourth wall; a second left turn
        // reaches 180, where the script is active again.
        Room.Run("mouse 50 360", "wait 1.1", "mouse 640 360");
        Assert.Equal(270, Room.Find("CameraRig").transform.eulerAngles.y, 1);
        Assert.False(ScriptPourTirerLesDudes.TheOne.active);
        Room.Run("mouse 50 360", "wait 1.1", "mouse 640 360");
        Assert.True(ScriptPourTirerLesDudes.TheOne.active);
    }

    static string Type(TMP_InputValidator v, string typed)
    {
        // Feeds the characters one at a time into Validate from an empty text with the caret at 0,
        // ignores each returned char and returns the built text.
        string text = "";
        int pos = 0;
        foreach (char c in typed) v.Validate(ref text, ref pos, c);
        return text;
    }

    [Fact]
    public void ValidatorsKeepDigitsAndFormatPhoneNumbers()
    {
        var digits = ScriptableObject.CreateInstance<TMP_DigitValidator>();
        var phone = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        Assert.Equal("123", Type(digits, "1a2-3"));
        Assert.Equal("(123) 456-7890", Type(phone, "1234567890"));
        Assert.Equal("(123) 456-7890", Type(phone, "12x34567890"));
        // The typed "-" is listed as refused, while the validator adds its own ") " before the 4.
        Assert.Equal("text=\"(123) 4\" refused=\"-\"\n", Program.Run("type phone 123-4"));
    }

    [Fact]
    public void PartialPhoneNumbersGetTheirSeparators()
    {
        var phone = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        // Each start already holds part of the format; typing '4' is accepted and the missing
        // separators are added, so "(123" becomes "(123) 4".
        foreach (var (start, expected) in new[] { ("(123", "(123) 4"), ("(123)", "(123) 4"), ("(123) 456", "(123) 456-4") })
        {
            string text = start;
            int pos = 0;
            Assert.Equal('4', phone.Validate(ref text, ref pos, '4'));
            Assert.Equal(expected, text);
        }
    }

    [Fact]
    public void BenchmarkSpawnsYellowLabelsOfBothKinds()
    {
        Room.Load(2);
        var tmp = Object.FindObjectsOfType<TextMeshPro>();
        var legacy = Object.FindObjectsOfType<TextMesh>();
        // Scene 2 must hold 12 labels of each kind; each TextMeshPro shows "@" at size 96,
        // centred, with a zero blue channel as yellow has, at the origin.
        Assert.Equal(12, tmp.Length);
        Assert.Equal(12, legacy.Length);
        Assert.All(tmp, t => Assert.True(t.text == "@" && t.fontSize == 96 && t.alignment == TextAlignmentOptions.Center
                                         && t.color.b == 0 && t.transform.position == Vector3.zero));
        // Each legacy TextMesh's renderer must use its font's own material.
        Assert.All(legacy, t => Assert.Same(t.font.material, t.GetComponent<Renderer>().sharedMaterial));
    }
}
