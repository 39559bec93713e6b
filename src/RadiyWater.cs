/*
 * Jitters the vertices of the MeshFilter's shared mesh every frame while iswork is false, and
 * restores the positions saved at Start while it is true. The offsets build up across frames
 * instead of resetting, and every object that uses the same shared mesh changes with it.
 */
using UnityEngine;

public class RadiyWater : MonoBehaviour
{
    Mesh mesh;
    Vector3[] vert;
    public float min;
    public float max;
    public bool iswork;
    bool can;
    // Start is called before the first frame update
    void Start()
    {
        mesh = GetComponent<MeshFilter>().sharedMesh;
        vert=mesh.vertices;
    }

    // Update is called once per frame
    void Update()
    {
        if(!iswork)
        {
         var vertices = mesh.vertices;
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            // Each axis gets a random value between min and max, scaled by frame time. With bounds
            // of -1 and 1 at 60 fps, a vertex moves at most about 0.017 per axis per frame.
            vertices[i] += new Vector3(UnityEngine.Random.Range(max, min) * Time.deltaTime, UnityEngine.Random.Range(max, min) * Time.deltaTime, UnityEngine.Random.Range(max, min) * Time.deltaTime);
        }
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();   
        }
        else
        {
         var vertices = mesh.vertices;
        for (int i = 0; i < mesh.vertexCount; i++)
        {
        vertices[i] = vert[i];    
        }
        
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();   
            
        }
    }
}
