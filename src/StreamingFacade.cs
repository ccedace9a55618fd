/*
 * Simulates a stream audience reacting to actions and sending donations. Receive(Action) runs
 * ExecuteAction for each viewer in each container. Every tag of the action shifts the viewer's
 * interest and liking, and a strongly felt tag may trigger at most one donation per action. A
 * donation gets a message from the positive or negative generator, goes on DonCanvas and is added
 * to Money; Receive(Transaction) subtracts a transaction's value.
 */
using UnityEngine;

public class StreamingFacade : StreamingSetup {
    public float ChanceDonBase = .1f;

    public int Money = 10;
    public override int Value { get { return this.Money; } }
    /// <summary>
    /// Summed over all containers on every read.
    /// </summary>
    public int Viewers
    {
        get
        {
            int result = 0;
            foreach (var set in OnlineViewers) result += set.Count;
            return result;
        }
    }

    public ViewersContainer[] OnlineViewers;
    public DonCanvasUpdater DonCanvas;

    public DonMessageGenerator MessageGeneratorPositif;
    public DonMessageGenerator MessageGeneratorNegatif;

    public override void Receive(Action element)
    {
        foreach (ViewersContainer container in OnlineViewers)
        {
            foreach (var viewer in container)
            {
                ExecuteAction(element, viewer);
            }
        }
    }

    void ExecuteAction(Action action, Viewer viewer)
    {
        bool hasDon = false;
        foreach (string tag in action.tags)
        {
            float interest = viewer.GetActivityInterest(tag);
            float interestModification;
            // Interest 0.5 adds 5 to Interest and 1.5 to StreamLike, while interest -0.5 subtracts
            // 2, so liked tags weigh more than disliked ones.
            if (interest > 0)
            {
                interestModification = 10f * interest;
                viewer.StreamLike += interest * 3;
            }
            else {
                interestModification = 4f * interest;
            }
            viewer.Interest += interestModification;
            // Once a donation succeeds, later tags still move interest but cannot donate again for
            // this action.
            if (!hasDon) {
                if (interest >= .7f)
                {
                    hasDon = TrySendPositiveMoney(tag, viewer);
                }
                else if(interest <= -.7f)
                {
                    hasDon = TrySendNegativeMoney(tag, viewer);
                }
            }
        }
    }

    bool TrySendNegativeMoney(string tag, Viewer viewer) {
        if (viewer.Money == 0) return false;

        // Donation chance is ChanceDonBase plus ln(country money)/100 plus ln(StreamLike)/100;
        // country money 1000 and StreamLike 20 give about 0.1 + 0.069 + 0.030, roughly 0.2, and a
        // StreamLike of 0 gives negative infinity, so no donation.
        float richessePoints = Mathf.Log(viewer.Nationality.Money) / 100;
        float streamPoints = Mathf.Log(viewer.StreamLike) / 100;

        if (Random.value > (ChanceDonBase + richessePoints + streamPoints)) return false;

        viewer.Don++;

        // A negative donation is always worth 1.
        int money = 1;
        FaireUnDon(MessageGeneratorNegatif, tag, viewer, money);
        return true;
    }

    bool TrySendPositiveMoney(string tag, Viewer viewer) {
        if (viewer.Money == 0) return false;

        float richessePoints = Mathf.Log(viewer.Nationality.Money)/100;
        float streamPoints = Mathf.Log(viewer.StreamLike) / 100;

        if (Random.value > (ChanceDonBase + richessePoints + streamPoints)) return false;

        viewer.Don++;

        // With viewer Money 200 and Don 4 after the increment, sqrt(4) * 0.01 * 200 = 4; the
        // result is capped at the viewer's Money.
        int rawMoney = Mathf.CeilToInt(Mathf.Sqrt(viewer.Don) * .01f * viewer.Money);
        int money = Mathf.Min(rawMoney, viewer.Money);
        FaireUnDon(MessageGeneratorPositif, tag, viewer, money);
        return true;
    }

    void FaireUnDon(DonMessageGenerator generator, string tag, Viewer viewer, int money) { 
        // Format placeholders receive the tag as {0}, the country name as {1} and the amount as
        // {2}.
        string message = string.Format(generator.GetFormatForTag(tag), tag, viewer.Nationality.Name, money);
        // Canvas text reads as the viewer's name and the amount with a dollar sign, then the
        // message on the next line.
        string canvasText = string.Format("{0} {1}$\n{2}", viewer.name, money, message);
        DonCanvas.AddAction(canvasText);
        Debug.Log(canvasText);
        Money += money;
    }

    public override void Receive(Transaction element)
    {
        Money -= element.Valeur;
    }
}
