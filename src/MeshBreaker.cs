/*
 * Shatters this object's mesh into separate triangle objects that fly apart under a random
 * explosion force and are destroyed after 5 to 10 seconds. The original renderer is hidden, and
 * after one second the object is optionally destroyed. It is a coroutine, so callers must start it
 * with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class MeshBreaker : MonoBehaviour {

	public IEnumerator SplitMesh (bool destroy) {

	    // Objects with neither mesh source are left untouched.
	    if(GetComponent<MeshFilter>() == null && GetComponent<SkinnedMeshRenderer>()==null)
            yield break;


		// Disabling the collider keeps it from colliding with the new fragments.
		if (GetComponent<Collider> ())
			GetComponent<Collider> ().enabled = false;

		Mesh M = new Mesh ();

		if (GetComponent<MeshFilter>())
			M = GetComponent<MeshFilter>().mesh;
		else if (GetComponent<SkinnedMeshRenderer>())
			M = GetComponent<SkinnedMeshRenderer>().sharedMesh;

	    Material[] materials = new Material[0];
        if (GetComponent<MeshRenderer>())
            materials = GetComponent<MeshRenderer>().materials;
        else if (GetComponent<SkinnedMeshRenderer>())
            materials = GetComponent<SkinnedMeshRenderer>().materials;

        
		Vector3[] verts = M.vertices;
		Vector3[] normals = M.normals;
		Vector2[] uvs = M.uv;
	    // Each submesh uses the material at the same index, so the materials array must have at
	    // least as many entries as there are submeshes.
	    for (int submesh = 0; submesh < M.subMeshCount; submesh++) {
			
	        int[] indices = M.GetTriangles(submesh);
            
			for (int i = 0; i < indices.Length; i+=3) {
				Vector3[] newVerts = new Vector3[3];
				Vector3[] newNormals = new Vector3[3];
				Vector2[] newUvs = new Vector2[3];
				for (int n = 0; n < 3; n++) {
					int index = indices[i + n];
					newVerts[n] = verts[index];
					newUvs[n] = uvs[index];
					newNormals[n] = normals[index];
				}

				Mesh mesh = new Mesh();
				mesh.vertices = newVerts;
				mesh.normals = newNormals;
				mesh.uv = newUvs;

				// Listing the triangle in both windings makes each fragment visible from either
				// side.
				mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };

				GameObject GO = new GameObject("Triangle " + (i/3));
				GO.layer = LayerMask.NameToLayer("Particles");
				GO.transform.position = transform.position;
				GO.transform.rotation = transform.rotation;
                GO.AddComponent<MeshRenderer>().material = materials[submesh];
				GO.AddComponent<MeshFilter>().mesh = mesh;
				GO.AddComponent<BoxCollider>();

				                 
                 // The blast point is offset randomly by up to half a unit, never below the
                 // object, so fragments tend to fly up and outward.
                 Vector3 explosionPosition = new Vector3(transform.position.x + Random.Range(-0.5f,0.5f),
                                            transform.position.y + Random.Range(0.0f,0.5f),
                                            transform.position.z + Random.Range(-0.5f, 0.5f));
				GO.AddComponent<Rigidbody> ().AddExplosionForce (Random.Range(300,500), explosionPosition, 5);
				Destroy (GO, 5.0f + Random.Range(0.0f,5.0f));
			}
		}
		GetComponent<Renderer> ().enabled = false;
		yield return new WaitForSeconds (1);
		if(destroy)
			Destroy (this.gameObject);


	}
	
}
