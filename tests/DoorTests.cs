/*
 * Drives the door wall: the Poignee handle and the Porte's animator and sound, walkers queuing in
 * FileDattente and the TalkingDoorScript dialogue, the phone's line states as keys are pressed,
 * and deliveries taken through DeliveryManager. AtTheDoor loads the room, sets nombreMaxDeDude to
 * 0 and turns right once, to the door. Visitor then sends in a chosen prefab and polls until the
 * queue grows. Dial clicks one Touche key per character, and the phone tests check the status and
 * the AudioSource clip name after each step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 21 to 24: the door, the visitors, the phone and the deliveries.</summary>
public class DoorTests
{
    /// <summary>
    /// Each use looks the object up again, so after Room.Load these always point at the current
    /// scene's objects.
    /// </summary>
    static PhoneScript Phone => Object.FindObjectOfType<PhoneScript>();
    static Porte Door => Object.FindObjectOfType<Porte>();

    static void Dial(string number)
    {
        // Each character becomes "point Touche" plus that character and a left click, so "50"
        // clicks Touche5, then Touche0.
        foreach (char c in number) Room.Run("point Touche" + c, "click left");
    }

    static void AtTheDoor()
    {
        Room.Load();
        CreateurDePersonnage.TheOne.nombreMaxDeDude = 0;
        Room.Face(1);
    }

    /// <summary>Sends one walker down the street to the door and waits until it queues.</summary>
    static Marcheur Visitor(GameObject prefab)
    {
        // relouness is set on the prefab itself, before InstantiateMarcheur uses it.
        prefab.GetComponent<Marcheur>().relouness = 1;
        int before = FileDattente.TheOne.dudes.Count;
        CreateurDePersonnage.TheOne.InstantiateMarcheur(prefab);
        // Polls in half second steps, at most 120 times (60 s), and stops as soon as the queue
        // count changes; the new walker is read at the old count's index.
        for (int i = 0; i < 120 && FileDattente.TheOne.dudes.Count == before; i++) Room.Run("wait 0.5");
        return FileDattente.TheOne.dudes[before];
    }

    [Fact]
    public void TheHandleOpensAndClosesTheDoor()
    {
        AtTheDoor();
        Room.Run("point Poignee", "click left");
        // One click opens: ouvarte and the animator bool "ouverte" are true and DoorOpen plays; a
        // second click closes.
        Assert.True(Door.ouvarte);
        Assert.True(Door.GetComponent<Animator>().GetBool("ouverte"));
        Assert.Equal("DoorOpen", Door.GetComponent<AudioSource>().clip.name);
        Assert.True(Door.GetComponent<AudioSource>().isPlaying);
        Room.Run("click left");
        Assert.False(Door.ouvarte);
        Assert.False(Door.GetComponent<Animator>().GetBool("ouverte"));
    }

    [Fact]
    public void AVisitorTalksWhenTheDoorOpensThenLeavesAndTheNextStepsUp()
    {
        AtTheDoor();
        var first = Visitor(CreateurDePersonnage.TheOne.prefab[0]);
        var second = Visitor(CreateurDePersonnage.TheOne.prefab[1]);
        // Both walkers are queued after 3 s, the second one standing within .2 of (10, 0, 0).
        Room.Run("wait 3");
        Assert.Equal(2, FileDattente.TheOne.dudes.Count);
        Assert.True(Vector3.Distance(second.transform.position, new Vector3(10, 0, 0)) < .2f);
        // Opening the door starts the talk with a dialogue of iD 1 or 2, and 1.1 s later both
        // answer bubbles are active with different texts.
        Room.Run("point Poignee", "click left");
        var talk = Object.FindObjectOfType<TalkingDoorScript>();
        Assert.True(talk.talking);
        Assert.InRange(talk.currentDialogue.iD, 1, 2);
        Room.Run("wait 1.1");
        var yes = Room.Get<BulleWrapper>("BullePorteOui");
        var no = Room.Get<BulleWrapper>("BullePorteNon");
        Assert.True(yes.anim.GetBool("active") && no.anim.GetBool("active"));
        Assert.NotEqual(yes.text, no.text);
        // The chosen answer becomes the current dialogue text.
        Room.Run("point BullePorteOui", "click left", "wait 0.6");
        Assert.Equal(yes.text, talk.currentDialogue.text);
        Room.Run("wait 4");
        // Unity's overloaded == makes a destroyed object compare equal to null, which is why the
        // first walker's removal is checked with == rather than Assert.Null.
        Assert.True(first == null);
        // The second walker moves to index 0 and steps up to within .2 of (8, 0, 0), and the talk
        // goes on with it.
        Assert.Same(second, FileDattente.TheOne.dudes[0]);
        Assert.True(Vector3.Distance(second.transform.position, new Vector3(8, 0, 0)) < .2f);
        Assert.True(talk.talking);
    }

    [Fact]
    public void AStoredNumberRingsThenTheCallChainsAndEnds()
    {
        AtTheDoor();
        // Lifting Combine gives the Intro status and clip.
        Room.Run("point Combine", "click left");
        Assert.Equal(LineStatus.Intro, Phone.status);
        Assert.Equal("Intro", Phone.GetComponent<AudioSource>().clip.name);
        // Pressing a key without releasing it already plays its tone.
        Room.Run("point Touche4", "press left");
        Assert.Equal("Tone4", Phone.GetComponent<AudioSource>().clip.name);
        Room.Run("release left");
        // After the last digit of this number the line is Talking and Ring plays.
        Dial("501459870");
        Assert.Equal(LineStatus.Talking, Phone.status);
        Assert.Equal("Ring", Phone.GetComponent<AudioSource>().clip.name);
        Room.Run("wait 5.1");
        // Each failure message prints the whole log, so a missing line can be seen next to the
        // ones that did arrive.
        Assert.True(Room.Logged("Psst..."), string.Join("\n", Room.Log));
        Room.Run("wait 1.1");
        Assert.True(Room.Logged("You want a gun?"), string.Join("\n", Room.Log));
        Assert.Equal("Something else.", Room.Get<BulleWrapper>("BullePhoneNon").text);
        // Non leads to the Vodka offer, Oui confirms it, and 3.2 s is allowed for each reply.
        Room.Run("point BullePhoneNon", "click left", "wait 3.2");
        Assert.True(Room.Logged("Vodka, then?"));
        Room.Run("point BullePhoneOui", "click left", "wait 3.2");
        Assert.True(Room.Logged("Vodka coming."));
        Room.Run("wait 0.1");
        // One frame after the last line the status is RaccrocheAuNezBatard; 1.6 s later it is Busy
        // with the Busy clip.
        Assert.Equal(LineStatus.RaccrocheAuNezBatard, Phone.status);
        Room.Run("wait 1.6");
        Assert.Equal(LineStatus.Busy, Phone.status);
        Assert.Equal("Busy", Phone.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void AWrongOrSlowNumberGivesBusyAndHangingUpCloses()
    {
        AtTheDoor();
        // Waiting 7.1 s without dialing gives Busy; clicking Combine again hangs up to Closed, and
        // HangUp plays 0.6 s later.
        Room.Run("point Combine", "click left", "wait 7.1");
        Assert.Equal(LineStatus.Busy, Phone.status);
        Room.Run("point Combine", "click left");
        Assert.Equal(LineStatus.Closed, Phone.status);
        Room.Run("wait 0.6");
        Assert.Equal("HangUp", Phone.GetComponent<AudioSource>().clip.name);
        Room.Run("point Combine", "click left");
        // Ten digits give Dialing, then Busy 3.1 s later.
        Dial("5142421668");
        Assert.Equal(LineStatus.Dialing, Phone.status);
        Room.Run("wait 3.1");
        Assert.Equal(LineStatus.Busy, Phone.status);
        Dial("9");
        // Skip(10) being empty means a digit after the tenth is not kept.
        Assert.Empty(Phone.currentNumberCombination.Skip(10));
        Room.Run("point Combine", "click left", "point Combine", "click left");
        // Hanging up straight after dialing gives Closed and clears the combination.
        Dial("5142421669");
        Room.Run("point Combine", "click left");
        Assert.Equal(LineStatus.Closed, Phone.status);
        Assert.Empty(Phone.currentNumberCombination);
        Room.Run("point Combine", "click left");
        Dial("4389697454");
        // Hanging up 0.3 s after dialing keeps the line Closed, and "Game shop" is never logged
        // even after 8 s; lifting again restarts at Intro.
        Room.Run("wait 0.3", "point Combine", "click left", "wait 8");
        Assert.Equal(LineStatus.Closed, Phone.status);
        Assert.False(Room.Logged("Game shop"));
        Room.Run("point Combine", "click left");
        Assert.Equal(LineStatus.Intro, Phone.status);
    }

    [Fact]
    public void AnOrderBringsTheDeliveryBoyAndTheGiftGoesToItsWall()
    {
        AtTheDoor();
        Room.Run("point Combine", "click left");
        Dial("5142421669");
        // The 5.1 s and 2.2 s waits let the call reach the offer before Oui is chosen; 3.2 s then
        // lets the reply arrive.
        Room.Run("wait 5.1", "wait 2.2", "point BullePhoneOui", "click left", "wait 3.2");
        Assert.True(Room.Logged("One fish, on its way."));
        // The order queues exactly one Fish delivery, and the Livreur clone carries "Fish".
        Assert.Equal(new[] { DeliveryType.Fish }, Object.FindObjectOfType<DeliveryManager>().upcomingDeliveries);
        var boy = Room.Find("Livreur(Clone)").GetComponent<Marcheur>();
        Assert.Equal("Fish", boy.delivery);
        // Clicking Cadeau before the delivery is at the door changes nothing: four fish remain.
        Room.Run("point Cadeau", "click left");
        Assert.Equal(4, Room.Find("Poissons").transform.childCount);
        for (int i = 0; i < 120 && FileDattente.TheOne.dudes.Count == 0; i++) Room.Run("wait 0.5");
        Assert.Same(boy, FileDattente.TheOne.dudes[0]);
        // Opening the door plays GiftAppear; taking the gift plays GiftTaken, adds a fifth fish
        // and clears canTake.
        Room.Run("point Poignee", "click left");
        Assert.Equal("GiftAppear", Room.Get<Animator>("Livraison").state);
        Room.Run("point Cadeau", "click left");
        Assert.Equal("GiftTaken", Room.Get<Animator>("Livraison").state);
        Assert.Equal(5, Room.Find("Poissons").transform.childCount);
        Assert.False(Object.FindObjectOfType<DeliveryManager>().canTake);
    }

    [Fact]
    public void EachDeliveredItemReachesItsWall()
    {
        Room.Load();
        var deliveries = Object.FindObjectOfType<DeliveryManager>();
        foreach (var name in new[] { "Gun", "Food", "Game", "Vodka", "Cigar" })
        {
            // Each name is set as the current delivery and then taken: Gun raises gunLevel to 1,
            // Game brings the two starting games to 3, and no name may log ERROR.
            deliveries.currentDelivery = name;
            deliveries.Taken();
        }
        Assert.Equal(1, ScriptPourTirerLesDudes.TheOne.gunLevel);
        Assert.Equal(3, HVLibrary.TheOneAndOnly.ownedGames.Count);
        Assert.False(Room.Logged("ERROR"));
    }
}
