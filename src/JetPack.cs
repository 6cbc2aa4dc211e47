/*
 * Lifts the FPTouchPlayer by 5 units per second each frame while flying, starting on a pointer
 * press over this UI element. The press sets the Jump component's gravity and vertical speed to
 * zero so its controller move does not pull against the lift. Releasing the mouse button or touch
 * ends the flight and sets gravity back to 5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class JetPack : MonoBehaviour, IPointerDownHandler{


  public void OnPointerDown(PointerEventData eventData)
  {
    flying = true;
    jump.gravity = 0;
    jump.moveDirection.y = 0;
  }

  private Vector3 moveDirection = Vector3.zero;

  bool flying;
  Jump jump;
  GameObject player;


  void Start () {

    jump = GameObject.Find("FPTouchPlayer").GetComponent<Jump>();
    player = GameObject.Find("FPTouchPlayer");
  }


  void Update() {




if(flying){

  Vector3 pos = player.transform.position;
  pos.y = pos.y + (5* Time.deltaTime);
  player.transform.position = pos;

  if (Input.GetMouseButtonUp(0))
  {
    flying = false;
    jump.gravity = 5;
  }
}
}
}
