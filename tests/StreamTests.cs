/*
 * Checks the audience simulation: viewers built from data files, moved between the Online and
 * Offline ViewersContainers, donations made when an action's tag meets a viewer's taste, the
 * donation popup, door transactions and generated actions. Fan builds a Canada viewer with 1000
 * money, interest 50 and one tagged taste. Disco loads the room, sets ChanceDonBase to 1, adds the
 * viewers, lets one 0.02 s frame take them in, then sends a single Disco action.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 25 to 27: the audience, its reactions and donations, generated actions.</summary>
public class StreamTests
{
    static StreamingFacade Stream => Object.FindObjectOfType<StreamingFacade>();
    static ViewersContainer Online => Room.Get<ViewersContainer>("Online");
    static ViewersContainer Offline => Room.Get<ViewersContainer>("Offline");

    static Viewer Fan(float taste, int money = 1000, string tag = "Disco")
        => new Viewer { name = "Fan", Nationality = new Country { Name = "Canada", Money = 52000 }, Money = money,
                        Interest = 50, StreamLike = 100, Activities = new Dictionary<string, float> { { tag, taste } } };

    [Fact]
    public void ViewersArriveFromTheFilesAndTheCountersShowThem()
    {
        Room.Load();
        Room.Run("wait 20");
        Assert.True(Stream.Viewers > 0);
        // Split() with no arguments splits on whitespace, so each first name in the file is one
        // entry.
        var names = System.IO.File.ReadAllText("Data/Prenoms.txt").Split();
        var viewer = Online.First();
        Assert.Contains(viewer.name.Split(' ')[0], names);
        Assert.NotNull(viewer.Nationality.Name);
        // A generated viewer's money lies between 1 and its country's Money divided by 36.
        Assert.InRange(viewer.Money, 1, viewer.Nationality.Money / 36);
        Assert.Equal(Stream.Viewers.ToString(), Room.Get<UnityEngine.UI.Text>("ViewerCount").text);
        // The room starts with 10 money, the base the donation sums below build on.
        Assert.Equal("10", Room.Get<UnityEngine.UI.Text>("MoneyCount").text);
    }

    [Fact]
    public void BoredViewersDisconnectThenReconnectOrAreForgotten()
    {
        Room.Load();
        // With BaseChance at 0, Online holds only the two viewers added here.
        Room.Get<ViewerSpawning>("Stream").BaseChance = 0;
        var bored = Fan(0);
        bored.Interest = -1000;
        bored.StreamLike = -1000;
        var keen = Fan(0);
        keen.TotalWatchTime = 1e9f;
        keen.StreamLike = 1000;
        Online.Add(bored);
        Online.Add(keen);
        // Add takes effect on the next frame: the count is 0 at once and 2 after 0.02 s.
        Assert.Equal(0, Online.Count);
        Room.Run("wait 0.02");
        Assert.Equal(2, Online.Count);
        // With Interest and StreamLike at -1000, the bored viewer goes Offline within 5.1 s and is
        // then dropped from both lists within 21 s.
        Room.Run("wait 5.1");
        Assert.DoesNotContain(bored, Online);
        Assert.Contains(bored, Offline);
        Room.Run("wait 21");
        Assert.DoesNotContain(bored, Offline);
        Assert.DoesNotContain(bored, Online);
        // The keen viewer, with a huge watch time and StreamLike, is moved to Offline and must be
        // back Online within 21 s.
        Online.Remove(keen);
        Room.Run("wait 0.02");
        Offline.Add(keen);
        Room.Run("wait 21");
        Assert.Contains(keen, Online);
    }

    /// <summary>The room with these viewers online, every donation roll passing, and one Disco action.</summary>
    static void Disco(params Viewer[] viewers)
    {
        Room.Load();
        Stream.ChanceDonBase = 1;
        foreach (var v in viewers) Online.Add(v);
        Room.Run("wait 0.02");
        Stream.Receive(new Action("Disco"));
    }

    [Fact]
    public void StrongTastesDonateWithAMessageAndMoneyGrows()
    {
        var fan = Fan(1);
        var hater = Fan(-1);
        Disco(fan, hater);
        Assert.Equal(1, fan.Don);
        Assert.Equal(1, hater.Don);
        // Starting money 10, plus the fan's 10, plus the hater's 1, gives 21.
        Assert.Equal(10 + 10 + 1, Stream.Money);
        // The fan's expected interest is 50 + 10 - 0.5 × 0.02 = 59.99; the hater's drops to 46.
        Assert.Equal(50 + 10 - 0.5f * 0.02f, fan.Interest, 1);
        Assert.Equal(50 - 4, hater.Interest, 1);
        // 0.25 s on, the popup shows the 10$ donation, a second later the 1$ one, and after
        // another second it is hidden.
        Room.Run("wait 0.25");
        string shown = Room.Get<UnityEngine.UI.Text>("DonText").text;
        Assert.StartsWith("Fan 10$\n", shown);
        Assert.True(Room.Find("DonPopup").activeSelf);
        Room.Run("wait 1");
        Assert.StartsWith("Fan 1$\n", Room.Get<UnityEngine.UI.Text>("DonText").text);
        Room.Run("wait 1");
        Assert.False(Room.Find("DonPopup").activeSelf);
    }

    [Fact]
    public void DonationRulesHoldAtTheirEdges()
    {
        var mild = Fan(.69f);
        var broke = Fan(1, 0);
        var fan = Fan(1);
        Disco(mild, broke, fan);
        // A taste of .69 and a viewer with 0 money both give nothing, so only the fan's 10 is
        // added: 10 + 10 = 20.
        Assert.Equal(0, mild.Don);
        Assert.Equal(0, broke.Don);
        Assert.Equal(10 + 10, Stream.Money);
        // From 0 money, a second Disco action gives the fan's second donation, which brings the
        // total to 15, while the broke viewer still gives nothing.
        Stream.Money = 0;
        Stream.Receive(new Action("Disco"));
        Assert.Equal(2, fan.Don);
        Assert.Equal(0, broke.Don);
        Assert.Equal(15, Stream.Money);
    }

    [Fact]
    public void FormatsFollowTheirTagsAndUntaggedOnesFitAll()
    {
        Room.Load();
        var positive = Room.Get<DonMessageGenerator>("DonsPositifs");
        // 100 draws for a tag no format names yield exactly two formats, those without a tag.
        var forOther = Enumerable.Range(0, 100).Select(_ => positive.GetFormatForTag("anything")).Distinct().ToList();
        Assert.Equal(2, forOther.Count);
        // 200 draws for Disco must include both formats below and never the Fish power one.
        var forDisco = Enumerable.Range(0, 200).Select(_ => positive.GetFormatForTag("Disco")).Distinct().ToList();
        Assert.Contains("Dance! {2}$ from {1}", forDisco);
        Assert.Contains("{1} says: nice {0}! Take {2}$", forDisco);
        Assert.DoesNotContain("Fish power! {2}$", forDisco);
    }

    [Fact]
    public void TransactionsFromTheDoorLowerTheMoneyItReads()
    {
        Room.Load();
        var door = Object.FindObjectOfType<PhoneNeighbor>();
        // A transaction worth 4 lowers the money from 10 to 6, and the door reads the same 6.
        door.SendTransaction(new Transaction { Valeur = 4 });
        Assert.Equal(6, Stream.Money);
        Assert.Equal(6, door.Money);
    }

    [Fact]
    public void GeneratedActionsReachTheStreamEveryThirdOfASecond()
    {
        Room.Load(3);
        var gen = Room.Get<GenerateActoin>("Stream");
        var viewer = Room.Watcher(gen.action);
        float interest = viewer.Interest;
        Room.Run("wait 3");
        // Over 3 s an action every third of a second arrives 9 times; at about 5 interest each,
        // the gain must lie between 9 × 5 - 3 = 42 and 11 × 5 = 55.
        Assert.InRange(viewer.Interest - interest, 9 * 5 - 3, 11 * 5);
    }
}
