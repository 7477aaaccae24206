using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The weapon page view: scrolls to the page of the selected weapon.
/// </summary>
public class SelectedWeapon : MonoBehaviour
{
    public ScrollRect scrollRect;

    public void SetPageIndex(float value)
    {
        scrollRect.horizontalNormalizedPosition = value;
    }
}
