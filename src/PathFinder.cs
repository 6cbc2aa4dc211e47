using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PathNode {
	public Vector3 position;
	public PathNode lastPathNode;
	
	public int cost;
	public int currentCost;
	public int distance;

	public bool isStart;
	public bool isEnd;

	/// <summary>
	/// Here cost is the price of stepping onto this node, and distance is the estimate to the goal.
	/// </summary>
	public PathNode(Vector3 position, int cost, int distance){
		this.position = position;
		this.cost = cost;
		this.distance = distance;
	}

	public PathNode(){

	}

	/// <summary>
	/// The setter does nothing; the value is always computed from distance and cost.
	/// </summary>
	public int fValue{
		get {return distance + cost;}
		set {}
	}
}

public class PathFinder : MonoBehaviour {

	public GameObject pathNodeFab;

	/// <summary>
	/// After this many node expansions the search yields a frame, so long searches are spread over
	/// several frames.
	/// </summary>
	public int operationBuffer = 100;

	public bool pathReady;

	public List<PathNode> allNodes = new List<PathNode>();
	public List<PathNode> openList = new List<PathNode>();
	public List<PathNode> closedList = new List<PathNode>();

	public static PathFinder pathFinder;

	private Vector3 currentEndPos;

	private PathNode currentNode;
	private PathNode startNode;
	private PathNode endNode;
	private bool all;

	// Use this for initialization
	void Start () {
		pathFinder = this;
	}

	public IEnumerator FindPath (Vector3 startPos, Vector3 endPos){

		//snap points to block positions
		startPos = World.GetBlockPos(startPos);
		endPos = World.GetBlockPos(endPos);

		//clear all old points

		allNodes = new List<PathNode>();
		openList = new List<PathNode>();
		closedList = new List<PathNode>();
		pathReady = false;

		currentEndPos = endPos;
		currentNode = null;

		PathNode start = World.GetSimplePathNode(startPos, endPos, 0);
		PathNode end = World.GetSimplePathNode(endPos, endPos, 0);

		//if start or end are null, no path to find
		if (start == null || end == null){
			print("No Start or End point!");
			yield break;
		}

		//add the start node to the list	
		AddPathNode(start);

		int currentBuffer = 0;

		//while openlist != null, check stuff
		while (GetBestOpenNode() != null){

			// The search stops as soon as the end position becomes the best open node, and that
			// node is used as the path's end.
			if (GetBestOpenNode().position == end.position){
				break;
			}

			PathNode n = GetBestOpenNode();
			currentNode = n;

			FinalizeNode(n);

			currentBuffer++;
			if (currentBuffer > operationBuffer){
				yield return null;
				currentBuffer = 0;
			}
		}

		//if there was no valid path
		if (GetBestOpenNode() == null){
			startNode = null;
			endNode = null;
			pathReady = true;
			print("No path found!");
		}

		// When no path exists, both nodes are still set at this point, and endNode ends up null.
		startNode = start;
		endNode = GetBestOpenNode();

		pathReady = true;
	}

	void Update(){

	}

	//the path node given should always be the next best step
	private void AddPathNode(PathNode node){

		//only continue if there is a node
		if (node == null){
			return;
		}

		//if node is already in the list, skip it
		foreach (PathNode i in allNodes){
			if (i.position == node.position){
				return;
			}
		}

		//if this point isn't the starting point, link it to the current node and carry over the cost
		if (currentNode != null){
			node.lastPathNode = currentNode;
			// A node's total cost is its parent's total plus the parent's step cost. The start
			// node's own step cost is counted this way too.
			node.currentCost = currentNode.currentCost + currentNode.cost;
		}

		//add it to the list of known points so we don't do double work when scanning for points later
		allNodes.Add(node);

		//add this node to the open list, potential next best
		AddOpenList(node);
	}

	//given this node, add it to the open list for further parsing IF it hasn't been added already
	private void AddOpenList (PathNode node){
		if (node == null || openList.Contains(node)){
			return;
		}
		openList.Add(node);
	}

	//given this node, add it to the closed list for safety IF it hasn't been added already, or removed
	private void AddClosedList (PathNode node){
		if (node == null || closedList.Contains(node)){
			return;
		}
		closedList.Add(node);

		//remove it from the open list
		if (openList.Contains(node)){
			openList.Remove(node);
		}
	}

	private void FinalizeNode (PathNode node){
		Vector3 np = node.position;

		//do this node normally
		AddPathNode(World.GetPathNode(np + Vector3.forward, currentEndPos));
		AddPathNode(World.GetPathNode(np - Vector3.forward, currentEndPos));
		AddPathNode(World.GetPathNode(np + Vector3.right, currentEndPos));
		AddPathNode(World.GetPathNode(np - Vector3.right, currentEndPos));

		AddClosedList(node);
	}

	private PathNode GetBestOpenNode(){

		//if no nodes, get out
		if (openList.Count == 0){
			return null;
		}

		//otherwise find the lowest f node and return it
		int t = 0;
		for (int i = 0; i < openList.Count; i++){
			// The node ranked lowest is distance + cost + currentCost; on a tie, the earliest node
			// in the list wins.
			if (openList[i].fValue + openList[i].currentCost < openList[t].fValue + openList[t].currentCost){
				t = i;
			}
		}
		return openList[t];
	}


	//returns the closest node if there's no best node (no possible path)
	private PathNode GetClosestNode(){
		
		//if no nodes, get out
		if (allNodes.Count == 0){
			return null;
		}


		//otherwise find the lowest distance node and return it
		int t = 0;
		for (int i = 0; i < allNodes.Count; i++){
			if (allNodes[i] == endNode){
				continue;
			}
			if (allNodes[i].distance < allNodes[t].distance && closedList.Contains(allNodes[i])){
				t = i;
			}
		}
		return allNodes[t];
	}

	private void DisplayPath(PathNode startNode, PathNode end){
		for (PathNode i = end; i.position != startNode.position; i = i.lastPathNode){
			GameObject.Find(i.position.ToString()).transform.GetChild(0).GetComponent<Renderer>().material.color = Color.yellow;
		}
		GameObject.Find(startNode.position.ToString()).transform.GetChild(0).GetComponent<Renderer>().material.color = new Color(1, .5f, 0f);
	}

	//given the past path finding, spit out the path or return a null list if there's no possible path
	public List<Vector3> GetPath(){

		//if the path isn't ready
		if (pathReady == false){
			return null;
		}

		//if there is no available path
		if (startNode == null || endNode == null){
			return null;
		}

		List<Vector3> path = new List<Vector3>();

		// The walk follows parent links from the end back to the start, then the list is reversed
		// so the path runs start to end.
		for (PathNode i = endNode; i.position != startNode.position; i = i.lastPathNode){
			path.Add(i.position);
		}
		path.Add(startNode.position);
		path.Reverse();

		return path;
	}
}
