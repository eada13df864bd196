using System.Collections;
using TMPro;
using UnityEngine;

public class Sectornumber : MonoBehaviour
{
    private TMP_Text Ttext;

    [SerializeField]
    private float delay;
    // Called on every enable, so the clock runs again after a disable
    void OnEnable()
    {
        Ttext = GetComponent<TMP_Text>();
        StartCoroutine(clock());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows a random range "low-high" every delay seconds; the smaller number always comes first.
    /// </summary>
    private IEnumerator clock()
    {

        // Checking enabled stops the loop once the component is disabled.
        while (enabled)
        {
            yield return new WaitForSeconds(delay);

            var random1 = Random.Range(0, 256);
            var random2 = Random.Range(0, 256);
            if (random1 > random2)
            {
                Ttext.text = random2 + "-" +random1;
            }
            else
            {
                Ttext.text = random1 + "-" +random2;
            }
        }
    }
}
