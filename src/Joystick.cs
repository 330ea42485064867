using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. While touched, InputVector is the touch's offset from the stick's centre over
/// half the stick's size, screen x to x and screen y to z, no longer than 1; zero once let go.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

    public Vector3 InputVector;

    public void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        RectTransform stick = (RectTransform)transform;
        Vector2 offset = eventData.position - (Vector2)stick.position;
        InputVector = new Vector3(offset.x / (stick.sizeDelta.x / 2), 0, offset.y / (stick.sizeDelta.y / 2));

        if (InputVector.magnitude > 1)
        {
            InputVector = InputVector.normalized;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        InputVector = Vector3.zero;
    }
}
