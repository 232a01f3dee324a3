using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dents the child meshes on hard hits. Each vertex stays within maximumDamage of its position
/// cached at Start.
/// </summary>
public class Mesh_Damage_RCC : MonoBehaviour {

	RCC_Settings RCCSettingsInstance;
	RCC_Settings RCCSettings{
		get{
			// Looked up once, on first access; later reads reuse the cached instance.
			if(RCCSettingsInstance == null)
				RCCSettingsInstance = RCC_Settings.Instance;
			return RCCSettingsInstance;
		}
	}

	public float randomizeVertices = 1f;
	public float damageRadius = .5f;
	float minimumVertDistanceForDamagedMesh = .002f;
	[HideInInspector]
	public bool repaired = true;
	/// <summary>
	/// Zero or below turns the cap off. A positive value caps each vertex's total offset from its
	/// original position, in mesh local units.
	/// </summary>
	public float maximumDamage = .5f;
	/// <summary>
	/// This is compared with relative velocity, so it is a speed. It is checked once on the raw
	/// speed and again after the angle reductions.
	/// </summary>
	float minimumCollisionForce = 5f;
	public float damageMultiplier = 1f;

	/// <summary>
	/// Entries line up by index with deformableMeshFilters. The cap relies on each cached array
	/// matching its mesh vertex for vertex.
	/// </summary>
	originalMeshVerts[] originalMeshData;
	struct originalMeshVerts{
		public Vector3[] meshVerts;
	}

	public MeshFilter[] deformableMeshFilters;

    // Reference to wheel models as an empty GameObject so that they can be easily ignored.
    public Transform wheelModelsObj;

	Quaternion rot = Quaternion.identity;
	Vector3 localVector;

	void Start () {

		DamageInit();

	}

	// Initializing mesh datas and positions.
	void DamageInit() {

		// Meshes are collected only when the inspector array is empty. An assigned array is used
		// as it is, wheel meshes included.
		if(deformableMeshFilters.Length == 0){

			MeshFilter[] allMeshes = GetComponentsInChildren <MeshFilter>();
            List<MeshFilter> validMeshes = new List<MeshFilter>();
            foreach (var mesh in allMeshes)
            {
                // Don't select wheel model meshes for deformation.
                if (mesh.transform.IsChildOf(wheelModelsObj))
                    continue;

                validMeshes.Add(mesh);
            }
			deformableMeshFilters = validMeshes.ToArray();

        }

		// This must run after deformableMeshFilters is final, so the cached indices match the
		// filters.
		LoadOriginalMeshData();
	}

	// Caching original mesh data.
	void LoadOriginalMeshData() {
		
		originalMeshData = new originalMeshVerts[deformableMeshFilters.Length];

		for (int i = 0; i < deformableMeshFilters.Length; i++) 
			originalMeshData[i].meshVerts = deformableMeshFilters [i].mesh.vertices;

	}

	void DeformMesh (Mesh mesh, Vector3[] originalMesh, Collision collision, float cos, Transform meshTransform, Quaternion rot) {

		Vector3[] vertices = mesh.vertices;

		// Iterating for each contact points.
		foreach (ContactPoint contact in collision.contacts) {
			
			// Convert point to vertex local position.
			Vector3 point = meshTransform.InverseTransformPoint(contact.point);

			// For each vertex..
			for (int i = 0; i < vertices.Length; i++) {
				
				// Both points are in mesh local space, so damageRadius scales with the mesh's
				// transform.
				Vector3 dist = point - vertices [i];

				// And if distance is smaller than damage radius.
				if (dist.magnitude < damageRadius) {

                    // Calculating current mesh position to apply damage.
                    vertices[i] += rot * ((localVector * (damageRadius - dist.magnitude) / damageRadius * cos) + ((new Vector3(Mathf.Sin(vertices[i].y * 1000f), Mathf.Sin(vertices[i].z * 1000f), Mathf.Sin(vertices[i].x * 100f)) * (randomizeVertices / 500f))));

					// If limiting damage enabled..
					if (maximumDamage > 0f) {

						// The offset is measured from the original, not the last position, so
						// repeated hits add up but never pass the cap. With a cap of 0.5, an
						// offset of 0.8 is pulled back to 0.5 along the same direction.
						Vector3 dist2 = vertices [i] - originalMesh [i];

						// And damaged point is higher than maximum allowed damage, limit it.
						if (dist2.magnitude > maximumDamage)
							vertices [i] = originalMesh [i] + (vertices [i] - originalMesh [i]).normalized * maximumDamage;

					}

				}

			}

		}

		// The array is a copy, so it must be assigned back. Normals and bounds are rebuilt so
		// lighting and culling follow the dent.
		mesh.vertices = vertices;
		mesh.RecalculateNormals();
        mesh.RecalculateBounds();

    }

	void OnCollisionEnter (Collision collision) {

		// If no contact, return.
		if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < minimumCollisionForce) {
			return;
		}

		// Get World collision direction.
		Vector3 collisionSpeed = collision.relativeVelocity;

		// Convert it to Local.
		collisionSpeed *= (1 - Mathf.Abs(Vector3.Dot (transform.up, collision.contacts [0].normal)));

		// Get force of World/Local collision direction.
		float cos = Mathf.Abs (Vector3.Dot (collision.contacts [0].normal, collisionSpeed.normalized));

		// Magnitude of collision speed.
		float magnitude = collisionSpeed.magnitude * cos;

		// If magnitude higher than this, apply the damage.
		if (magnitude >= minimumCollisionForce) {

			// Reset repair flag.
			repaired = false;

			// Local vector.
			localVector = transform.InverseTransformDirection(collisionSpeed) * (damageMultiplier / 50f);

			// If mesh datas are not cached, cache it again.
			if (originalMeshData == null)
				LoadOriginalMeshData ();

			// Deforming for each deformable mesh.
			for (int i = 0; i < deformableMeshFilters.Length; i++) 
				DeformMesh (deformableMeshFilters[i].mesh, originalMeshData[i].meshVerts, collision, cos, deformableMeshFilters[i].transform, rot);

		}

	}

}
