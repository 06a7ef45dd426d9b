/*
 * Each frame, places this UI element at the screen point projected from the mouse's world
 * position.
 */
using UnityEngine;
using UnityEngine.UI; 

public class FollowMouse: DALLETROBase { 
    private RectTransform rect;

    void Start() {
        // Cached once so Update skips a component lookup every frame.
        rect = GetComponent<RectTransform>();
    }

    void Update() { 

      Vector3 pos = mouse.position.WorldPixel; 
      this.rect.position = Camera.main.WorldToScreenPoint(pos); 
    } 

}
