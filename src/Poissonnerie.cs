/*
 * Builds the three fish meshes (mouth closed, middle, open) from hard-coded 2D outlines and spawns
 * fish that use them. Start generates the meshes into the public fields before spawning four fish,
 * so each fish has meshes to swap between. Générer(true) instead rebuilds a visible child named
 * Poissonnerie with one MeshFilter per outline. Poissonner instantiates the prefab under entrepôt
 * with jittered position, scale and facing, picks a random material, and links the Poisson
 * component back to this object.
 */
using System;
using UnityEngine;

public class Poissonnerie : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab;
    [SerializeField]
    private GameObject entrepôt;

    [SerializeField]
    private Material[] materiels;

    /// <summary>
    /// These names label the preview children, in the same order as the outline rows in points.
    /// </summary>
    private string[] noms = { "Fermé", "Milieu", "Ouvert" };

    /// <summary>
    /// Three outlines of 11 (x, y) points each. Each point k becomes two vertices: index 2k at z =
    /// -0.5 and index 2k + 1 at z = 0.5, giving indices 0 to 21.
    /// </summary>
    private float[,,] points = {
        { {-2.0f, 0.0f}, {-6.0f, 1.0f}, {-3.0f, 4.0f}, {0.0f, 4.0f}, {3.0f,1.0f}, {6.0f, 2.0f}, {4.0f, -4.0f}, {3.0f, -1.0f}, {0.0f, -3.0f}, {-3.0f, -3.0f}, {-6.0f, -1.0f} },
        { {-2.0f, 0.0f}, {-5.0f, 2.0f}, {-3.0f, 4.0f}, {0.0f, 4.0f}, {3.0f,1.0f}, {5.0f, 3.0f}, {5.0f, -3.0f}, {3.0f, -1.0f}, {0.0f, -3.0f}, {-3.0f, -3.0f}, {-5.0f, -2.0f} },
        { {-2.0f, 0.0f}, {-4.0f, 3.0f}, {-3.0f, 4.0f}, {0.0f, 4.0f}, {3.0f,1.0f}, {4.0f, 4.0f}, {6.0f, -2.0f}, {3.0f, -1.0f}, {0.0f, -3.0f}, {-3.0f, -3.0f}, {-4.0f, -3.0f} }
    };

    /// <summary>
    /// Indexes into the 22 extruded vertices. The first groups pair neighbouring points into side
    /// walls around the outline, ending with 20, 21, 0 to close the loop. Triangles made only of
    /// even indices cover the back face, and those made only of odd indices cover the front face.
    /// </summary>
    private int[] triangles = { 0,1,2, 3,2,1, 2,3,4, 5,4,3, 4,5,6, 7,6,5, 6,7,8, 9,8,7, 8,9,10, 11,10,9, 10,11,12, 13,12,11, 12,13,14, 15,14,13, 14,15,16, 17,16,15, 16,17,18, 19,18,17, 18,19,20, 21,20,19, 20,21,0, 1,0,21, 0,2,4, 0,4,6, 0,6,8, 0,8,14, 0,14,16, 0,16,18, 0,18,20, 8,10,14, 10,12,14, 5,3,1, 7,5,1, 9,7,1, 15,9,1, 17,15,1, 19,17,1, 21,19,1, 15,11,9, 15,13,11 };

    [HideInInspector]
    public Mesh poissonFermé;
    [HideInInspector]
    public Mesh poissonMilieu;
    [HideInInspector]
    public Mesh poissonOuvert;

    void Start()
    {
        // Must run before Poissonner, which assigns poissonFermé to each new fish.
        this.Générer(false);

        this.Poissonner(true, -2.5f, 4.0f, 0.0f);
        this.Poissonner(true, 3.0f, 5.0f, 0.0f);
        this.Poissonner(true, 0.0f, 6.0f, 0.0f);
        this.Poissonner(true, 0.0f, 3.0f, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Générer(bool visible)
    {
        Transform tParent = null;
        MeshFilter mf = null;

        if (visible)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                Transform tr = this.transform.GetChild(i);

                if (tr.name == "Poissonnerie")
                {
                    DestroyImmediate(tr.gameObject);
                }
            }

            GameObject obj = new GameObject();

            tParent = obj.transform;
            tParent.name = "Poissonnerie";
            tParent.SetParent(this.transform, false);
            // The preview container is placed at the world origin.
            tParent.position = Vector3.zero;
        }

        for (int i = 0; i < this.points.GetLength(0); i++)
        {
            if (visible)
            {
                GameObject obj = new GameObject();
                Transform tr = obj.transform;

                tr.name = this.noms[i];
                tr.SetParent(tParent, false);
                tr.position = Vector3.zero;

                mf = obj.AddComponent<MeshFilter>();
            }

            Mesh mesh = new Mesh();

            // Each triangle gets its own three vertices with none shared, so RecalculateNormals
            // produces flat-shaded faces.
            int[] triangles = new int[this.triangles.Length];
            Vector3[] vertices = new Vector3[triangles.Length * 3];

            for (int j = 0; j < this.triangles.Length; j += 3)
            {
                triangles[j] = j;
                triangles[j + 1] = j + 1;
                triangles[j + 2] = j + 2;

                // Source index / 2 selects the outline point, and its parity selects the depth.
                // For example, index 5 in outline 0 gives point 2, (-3, 4), at z = 0.5.
                vertices[j] = new Vector3(this.points[i, this.triangles[j] / 2, 0], this.points[i, this.triangles[j] / 2, 1], this.triangles[j] % 2 != 0 ? 0.5f : -0.5f);
                vertices[j + 1] = new Vector3(this.points[i, this.triangles[j + 1] / 2, 0], this.points[i, this.triangles[j + 1] / 2, 1], this.triangles[j + 1] % 2 != 0 ? 0.5f : -0.5f);
                vertices[j + 2] = new Vector3(this.points[i, this.triangles[j + 2] / 2, 0], this.points[i, this.triangles[j + 2] / 2, 1], this.triangles[j + 2] % 2 != 0 ? 0.5f : -0.5f);
            }

            mesh.vertices = vertices;
            mesh.triangles = triangles;

            // Bounds and normals are recomputed after vertices and triangles are assigned, because
            // both depend on them.
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();

            if (visible)
            {
                mf.sharedMesh = mesh;
            }

            // Only the hidden build stores meshes in the fields; the visible build only feeds the
            // preview.
            if (!visible)
            {
                switch (i)
                {
                    case 0:
                        this.poissonFermé = mesh;
                        break;

                    case 1:
                        this.poissonMilieu = mesh;
                        break;

                    case 2:
                        this.poissonOuvert = mesh;
                        break;
                }
            }
        }
    }

    public void Poissonner(bool local, float x, float y, float z)
    {
        GameObject obj = GameObject.Instantiate(this.prefab, this.entrepôt.transform);
        Transform tr = obj.transform;

        // Jitter is ±0.5 on X and Y and ±0.1 on Z around the requested point.
        Vector3 pos = new Vector3(x + UnityEngine.Random.Range(-0.5f, 0.5f), y + UnityEngine.Random.Range(-0.5f, 0.5f), z + UnityEngine.Random.Range(-0.1f, 0.1f));

        if (local)
        {
            tr.localPosition = pos;
        }
        else
        {
            tr.position = pos;
        }

        // Each axis independently gets a scale from 0.08 to 0.12, so fish vary slightly in
        // proportions.
        Vector3 scale = new Vector3(0.08f + UnityEngine.Random.Range(0.0f, 0.04f), 0.08f + UnityEngine.Random.Range(0.0f, 0.04f), 0.08f + UnityEngine.Random.Range(0.0f, 0.04f));

        tr.localScale = scale;
        tr.localRotation = Quaternion.Euler(0.0f, UnityEngine.Random.Range(0, 2) % 2 == 0 ? 0 : 180, 0.0f);

        obj.GetComponent<MeshFilter>().sharedMesh = this.poissonFermé;
        // materiels must hold at least one material; the integer Range excludes the upper bound,
        // so any result is a valid index.
        obj.GetComponent<MeshRenderer>().sharedMaterial = this.materiels[UnityEngine.Random.Range(0, this.materiels.Length)];

        Poisson p = obj.GetComponent<Poisson>();

        p.poissonnerie = this;
        // The quaternion's y component, not an Euler angle, is 0 for no turn and 1 for a 180° turn
        // about Y. Facing 0 therefore gets direction -1, matching the pairing in Poisson.
        p.direction = tr.localRotation.y == 0.0f ? -1 : 1;
    }
}
