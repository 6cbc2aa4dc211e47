using UnityEngine;

public class PlayerScript : MonoBehaviour
{
	public float buildDistance;
	public Block currentBlock;
	public bool canBuild = true;
	public GameObject chunkFab;

	RaycastHit hit;

	public static PlayerScript player;
	Vector3? corner1;
	Vector3 corner2;

	bool fillMode;

	void Start()
	{
		player = this;
	}

	void Update()
	{
		Screen.lockCursor = canBuild;

		if (Input.GetKeyDown(KeyCode.M))
		{
			fillMode = !fillMode;
		}

		if (Input.GetKeyDown(KeyCode.I))
		{
			if (PlayerGUI.currentGuiState == PlayerGUI.GuiState.Save)
				PlayerGUI.currentGuiState = PlayerGUI.GuiState.None;
			else
				PlayerGUI.currentGuiState = PlayerGUI.GuiState.Save;
		}

		if (Input.GetKeyDown(KeyCode.O))
		{
			if (PlayerGUI.currentGuiState == PlayerGUI.GuiState.Load)
				PlayerGUI.currentGuiState = PlayerGUI.GuiState.None;
			else
				PlayerGUI.currentGuiState = PlayerGUI.GuiState.Load;
		}

		// Each press starts a new box, so a release fills only from a corner that its own press
		// set on a block.
		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
			corner1 = null;

		if (canBuild)
		{
			Ray ray = new Ray(Camera.main.transform.position + Camera.main.transform.forward * 1.5f, Camera.main.transform.forward);

			if (Physics.Raycast(ray, out hit, buildDistance))
			{
				if (Input.GetMouseButtonDown(0))
				{
					if (!fillMode)
					{
						// Half a normal into the surface lands inside the hit block, and half out
						// lands in the empty cell in front of the face. A hit at (5, 3.4, 2.7)
						// with normal (1,0,0) gives cell 4 for removing and cell 5 for placing.
						World.SetBlock(hit.point + hit.normal * -0.5f, Block.air);
					}
					else
					{
						corner1 = hit.point + hit.normal * -0.5f;
					}
				}
				if (Input.GetMouseButtonDown(1))
				{
					if (!fillMode)
					{
						// This runs as a coroutine because the target cell can lie in a chunk that
						// does not exist yet.
						StartCoroutine(World.SetBlockWithNewChunk(hit.point + hit.normal * 0.5f, currentBlock));
					}
					else
					{
						corner1 = hit.point + hit.normal * 0.5f;
					}
				}
				// The release is used only if the ray still hits something, and corner2 comes from
				// whatever is under the crosshair at that moment.
				if (Input.GetMouseButtonUp(1) && fillMode && corner1 != null)
				{
					corner2 = hit.point + hit.normal * 0.5f;
					StartCoroutine(World.Fill(corner1.Value, corner2, currentBlock, this));
				}
				if (Input.GetMouseButtonUp(0) && fillMode && corner1 != null)
				{
					corner2 = hit.point + hit.normal * -0.5f;
					StartCoroutine(World.Fill(corner1.Value, corner2, Block.air, this));
				}
				if (Input.GetMouseButtonDown(2))
				{
					currentBlock = World.GetBlock(hit.point + hit.normal * -0.5f);
				}
			}
		}
	}
}
