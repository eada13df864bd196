/*
 * Slider callback that sets the view's y to three times the slider value and keeps its x; for
 * example, a value of 10 gives y 30.
 */
using UnityEngine;

public class Scroll : MonoBehaviour
{
    [SerializeField] 
    private RectTransform view;
    
    [SerializeField]
    private UnityEngine.UI.Slider scroll;
    public void OnChanged()
    {
        view.anchoredPosition = new Vector3(view.anchoredPosition.x, scroll.value * 3);
    }
}
