using UnityEngine;

public class ModelRenderer : MonoBehaviour {

	public string modelName;
	ModelChunk c;
	public bool collision;

	// Use this for initialization
	void Start () {
		Init(modelName, collision);
	}

	/// <summary>
	/// The ModelChunk must be on the same GameObject; its block sizes are taken from the loaded
	/// file.
	/// </summary>
	public void Init(string modelName, bool collision){
		this.modelName = modelName;
		this.collision = collision;
		c = gameObject.GetComponent<ModelChunk>();
		c = ModelSerializer.LoadModelInRenderer(c, modelName, collision);
	}
}
