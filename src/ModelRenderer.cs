/*
 * Loads a named saved voxel model into this object's chunk component at start, and builds its mesh
 * with or without collision.
 */
using UnityEngine;

public class ModelRenderer : MonoBehaviour {

	public string modelName;
	ModelChunk chunk;
	public bool collision;

	// Use this for initialization
	void Start () {
		Init(modelName, collision);
	}

	public void Init(string modelName, bool collision){
		this.modelName = modelName;
		this.collision = collision;
		chunk = gameObject.GetComponent<ModelChunk>();
		chunk = ModelSerializer.LoadModelInRenderer(chunk, modelName, collision);
	}
}
