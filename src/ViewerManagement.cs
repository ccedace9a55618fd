/*
 * Runs UpdateViewer each frame on every viewer in the ViewersContainer on the same GameObject,
 * which is fetched once and cached.
 */
using UnityEngine;

[RequireComponent(typeof(ViewersContainer))]
public abstract class ViewerManagement: MonoBehaviour
{
    ViewersContainer _container;
    public ViewersContainer container
    {
        get
        {
            if (_container == null)
            {
                _container = GetComponent<ViewersContainer>();
            }

            return _container;
        }
    }

    private void Update()
    {
        // Add and Remove called from UpdateViewer only queue changes, so the list being iterated
        // does not change during this loop.
        foreach (Viewer viewer in container)
        {
            UpdateViewer(viewer);
        }
    }

    protected abstract void UpdateViewer(Viewer viewer);
}
