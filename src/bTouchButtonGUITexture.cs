/*
 * Turns a GUITexture into a button that reports its Key to the static bTouch class. Each frame it
 * can ease the texture colour toward a pressed or default colour, can treat the left mouse button
 * as a touch, and then scans the real touches. A press that starts inside the texture claims the
 * pointer in ID. While that pointer is held, SetTouch is sent every frame, and SetTouchState is
 * added while the pointer stays inside. On release SetTouchUp is sent, with SetTouchUpState(Key,
 * true) added only if the pointer never left the texture.
 */
using UnityEngine;

[AddComponentMenu("bTouch Manager/GUITexture Button")]
public class bTouchButtonGUITexture : MonoBehaviour {
   public string Key;
   public bool SimulateTouch = false;
   public bool ButtonColor = false;
   public bool PressedColorOnlyInState = true;
   public Color PressedColor = new Color(0.5f,0.5f,0.5f,0.25f);
   public float DurationColor= 0.2f;

   private Color DefaultColor;
   private GUITexture guitexture;
   /// <summary>
   /// Holds the fingerId that owns the current press, or -1 when none; the mouse path uses the
   /// fixed id 1.
   /// </summary>
   private int ID= -1;
   /// <summary>
   /// Stays true only while the owning pointer has not left the texture since the press; once
   /// cleared it stays false until the next press.
   /// </summary>
   private bool isPressState = false;
   private bool PressingColor = false;

   void Start () {
      guitexture = gameObject.GetComponent<GUITexture>();
      if (ButtonColor)
          DefaultColor = guitexture.color;
   }
   
   void Update () {
      if (ButtonColor) 
         AnimationColor();
      
      if (SimulateTouch)
         InputMouse();
      InputTouch();
   }
   
   void AnimationColor() {
      if (PressingColor)
         guitexture.color = Color.Lerp(guitexture.color, PressedColor, Time.deltaTime*100f * DurationColor);
      else 
         if (guitexture.color != DefaultColor)
            guitexture.color = Color.Lerp(guitexture.color, DefaultColor, Time.deltaTime*100f * DurationColor);
   }
   
   void InputMouse() { 
      if (Input.GetMouseButtonDown(0) && guitexture.HitTest(Input.mousePosition)) {

         ID = 1;
         PressingColor = true;
         isPressState = true;
      }
      
      if (Input.GetMouseButtonUp(0)) {
         if (ID == 1) {
            if (guitexture.HitTest(Input.mousePosition)) {
               if (isPressState)
                  bTouch.SetTouchUpState(Key, true);
               bTouch.SetTouchUp(Key);
            } else {
               bTouch.SetTouchUp(Key);
            }
               
         }
            
         // These resets run on any mouse-up, even when this button did not own the press.
         PressingColor = false;       
         isPressState = false;
         ID = -1;
      }
      
      if (Input.GetMouseButton(0)) {
         if (ID == 1) {
            if (guitexture.HitTest(Input.mousePosition)) {
               if (isPressState)
                  bTouch.SetTouchState(Key);         
               bTouch.SetTouch(Key);
            } else {
               bTouch.SetTouch(Key);
               // Sliding off still reports the key as held but passes false to SetTouchUpState and
               // clears isPressState, so the later release sends only SetTouchUp.
               bTouch.SetTouchUpState(Key, false);
               
               isPressState = false; 
               if (PressedColorOnlyInState) PressingColor = false;
            }
         }
      }

   }

   void InputTouch() {

      int Touchcount = Input.touchCount;   

      // A touch in its Began phase matches neither phase check below, so held reporting starts on
      // the next frame.
      for (int i = 0; i < Touchcount; i++) {
         Touch touch = Input.GetTouch(i);
         
         if (touch.phase == TouchPhase.Began) {
            if (guitexture.HitTest(touch.position)) {
               ID = touch.fingerId;
               PressingColor = true;
               isPressState = true;
            }
         }
                  
         if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary ) {
            if (touch.fingerId == ID) {
               if (guitexture.HitTest(touch.position)) {
                  if (isPressState)
                     bTouch.SetTouchState(Key);         
                  bTouch.SetTouch(Key);
               } else {
                  bTouch.SetTouch(Key);
                  bTouch.SetTouchUpState(Key, false);
                  isPressState = false; 
                  if (PressedColorOnlyInState) PressingColor = false;
               }
            }
         } 
         
         if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {
            if (touch.fingerId == ID) {
               if (guitexture.HitTest(touch.position)) {
                  if (isPressState)
                     bTouch.SetTouchUpState(Key, true);
                  bTouch.SetTouchUp(Key);
               } else {
                  bTouch.SetTouchUp(Key);
               }
                  
               PressingColor = false;       
               isPressState = false;
               // Unlike the mouse path, state is reset only when the owning finger ends, so other
               // fingers lifting leave this button pressed.
               ID = -1;
            }
         }
      } // Touch for

   }
}
