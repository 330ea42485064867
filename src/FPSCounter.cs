/*
 * Shows a smoothed frame time and frame rate in the top-left corner of the screen.
 */
using UnityEngine;
  
 public class FPSCounter : MonoBehaviour
 {
     private float deltaTime = 0.0f;
  
     void Update()
     {
         // Each frame moves the average 10% toward the latest unscaled delta, so pause and
         // slow-motion timeScale don't distort it.
         deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
     }
  
     void OnGUI()
     {
         int w = Screen.width, h = Screen.height;
  
         GUIStyle style = new GUIStyle();
  
         Rect rect = new Rect(0, 0, w, h * 8 / 100);
         style.alignment = TextAnchor.UpperLeft;
         style.fontSize = h * 8 / 100;
         style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
         float msec = deltaTime * 1000.0f;
         float fps = 1.0f / deltaTime;
         string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
         GUI.Label(rect, text, style);
     }
 }
