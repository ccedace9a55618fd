/*
 * Copies the stream's viewer total and money into two UI texts every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StreamingCanvasUpdater : MonoBehaviour {
    public Text ViewerCount;
    public Text MoneyCount;

    public StreamingFacade streaming;

    void Update () {
        ViewerCount.text = streaming.Viewers.ToString();
        MoneyCount.text = streaming.Money.ToString();
    }
}
