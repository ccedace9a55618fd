/// <summary>
/// Keeps subscribed viewers in its container; its per-frame update changes nothing.
/// </summary>
public class SubscriberOffline : ViewerManagement
{
    protected override void UpdateViewer(Viewer viewer)
    {
    }
}
