/*
 * Holds viewers who dropped off: each waits ForgetTime seconds, then gets one roll to return to
 * the Online container or else is removed for good.
 */
using System;
using UnityEngine;

public class OfflineViewer : ViewerManagement
{
   public ViewersContainer Online; 
   public float ForgetTime = 20f;
   public float ReconnectBaseChance = 0.1f;
   

   protected override void UpdateViewer(Viewer viewer)
      {
         viewer.CurrentTime += Time.deltaTime;

         if (viewer.CurrentTime > ForgetTime)
         {
            if (ShouldReconnect(viewer))
            {
               DoReconnect(viewer);
            }
            else
            {
               container.Remove(viewer);
            }
         }
      }

      bool ShouldReconnect(Viewer viewer)
      {
         // With StreamLike 5 and 100 seconds watched, the chance is 0.1 + (5 + 2) / 50 = 0.24. A
         // total watch time of zero makes Log10 negative infinity, so the roll never passes.
         return UnityEngine.Random.value < ReconnectBaseChance + (viewer.StreamLike + Mathf.Log10(viewer.TotalWatchTime))/ 50f;
      }
      
      void DoReconnect(Viewer viewer)
      {
         container.Remove(viewer);
         Online.Add(viewer);
      }
}
