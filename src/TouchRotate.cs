using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On the player: dragging on the view turns the player about its vertical axis, scaled by the
/// sensitivity.
/// </summary>
public class TouchRotate : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public static TouchRotate Instance;

    private Vector3 lastPos;
    private bool pressed;

    void Awake()
    {
        Instance = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
        lastPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!pressed)
        {
            return;
        }
        float x = eventData.position.x - lastPos.x;
        transform.Rotate(Vector3.up * x * SetManager.Instance.Sensitivity);
        lastPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
    }

    /// <summary>
    /// Drops the press in progress, so a drag that began before the pause turns nothing.
    /// </summary>
    public void SetF()
    {
        pressed = false;
    }
}
