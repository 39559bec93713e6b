using UnityEngine;

public class Smyatie : MonoBehaviour
{
    Mesh mesh;
    public float minVelocity = 5f;
    // Visible dent on object (Increment this value to deepen the object when hit)
    public float radiusDeformate = 0.5f;
    // Value to adjust the depth of mesh deformation
    public float multiply = 0.05f;
    // Start is called before the first frame update
    void Start()
    {
        // MeshFilter.mesh gives this object its own copy, so dents stay here and the asset is
        // untouched.
        mesh = GetComponent<MeshFilter>().mesh;
    }

    // Check the relative momentum values of the object at the time of impact
    void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude > minVelocity)
        {
            bool deformed = false;
            Vector3[] vertices = mesh.vertices;

            for (int i = 0; i < mesh.vertexCount; i++)
            {
                // Since there may be multiple contacts at the time of impact, we take them all into account at once by iterating through all contact.
                for (int j = 0; j < collision.contacts.Length; j++)
                {
                    // Converting the contact point to local coordinates
                    Vector3 pointLocal = transform.InverseTransformPoint(collision.contacts[j].point);

                    // Convert momentum to local coordinates
                    Vector3 relativeVelocityLocal = transform.InverseTransformVector(collision.relativeVelocity);

                    // A vertex in range of several contacts is moved once per contact, and the
                    // offsets add up.
                    var distance = Vector3.Distance(pointLocal, vertices[i]);
                    // The deformation is determined by the impact of the object that applied the impact
                    // The larger the impact, the deeper the dent.
                    // Greater distance from impact, less dent
                    // Vertex deformation range
                    if (distance < radiusDeformate)
                    {
                        // Speed 10, radius 0.5, distance 0.3 and multiply 0.05 give 10 × 0.2 ×
                        // 0.05 = 0.1 units along the relative velocity.
                        Vector3 deformation = relativeVelocityLocal * (radiusDeformate - distance) * multiply;
                        // Changing the position of each point
                        vertices[i] += deformation;
                        deformed = true;
                    }
                }
            }

            // The mesh upload and collider rebuild are skipped when no vertex was in range.
            if (deformed)
            {
                mesh.vertices = vertices;
                // For the new mesh to be applied to the collider, the collider must be reconfigured.
                mesh.RecalculateNormals();
                mesh.RecalculateBounds();
                // Needs a MeshCollider on this object. Assigning the mesh again makes the collider
                // rebuild.
                GetComponent<MeshCollider>().sharedMesh = mesh;
            }
        }
    }
}
