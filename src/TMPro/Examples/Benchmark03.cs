/*
 * Spawns NumberOfNPC yellow "@" labels at the world origin when the scene starts. It uses TextMesh
 * Pro when SpawnType is 0 and the legacy TextMesh component for any other value.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
        public int NumberOfNPC = 12;
        public Font TheFont;

        private void Awake()
        {
             
        }

        private void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    // TextMesh Pro Spawner
                    GameObject go = new GameObject { transform = { position = new Vector3(0, 0, 0) } };
                    TextMeshPro floatingText = go.AddComponent<TextMeshPro>();
                    // The TextMesh Pro label is centred through its alignment, where the legacy
                    // branch uses anchor MiddleCenter instead.
                    floatingText.alignment = TextAlignmentOptions.Center;
                    floatingText.fontSize = 96;
                    floatingText.text = "@";
                    floatingText.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    // Legacy Text Mesh Spawner
                    GameObject go = new GameObject { transform = { position = new Vector3(0, 0, 0) } };
                    TextMesh floatingText = go.AddComponent<TextMesh>();
                    // The legacy path needs TheFont set in the inspector. Its material goes onto
                    // the renderer that TextMesh draws with, and its font onto the component, both
                    // at size 96.
                    floatingText.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    floatingText.font = TheFont;
                    floatingText.anchor = TextAnchor.MiddleCenter;
                    floatingText.fontSize = 96;
                    floatingText.color = new Color32(255, 255, 0, 255);
                    floatingText.text = "@";
                }
            }
        }
    }
}
