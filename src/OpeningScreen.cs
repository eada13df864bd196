/*
 * Hides the mouse pointer and plays a fixed opening timeline. It reveals, closes, shows phones,
 * reveals again and closes, then loads the configured Scene after 9.8 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpeningScreen : MonoBehaviour
{
    [SerializeField] 
    private GameObject Cover;
    
    [SerializeField] 
    private GameObject open;
    
    [SerializeField] 
    private GameObject close;
    
    [SerializeField] 
    private GameObject phones;
    

    [SerializeField] 
    private string Scene;
    void Start()
    {
        // This setting persists through later scene loads unless something sets it back.
        Cursor.visible = false;
        StartCoroutine(opening());
    }

    void Update()
    {
        
    }

    private IEnumerator opening()
    {
        yield return new WaitForSeconds(1);
        open.SetActive(true);
        Cover.SetActive(false);
        yield return new WaitForSeconds(3);
        close.SetActive(true);
        yield return new WaitForSeconds(1);
        // Phones is activated in the same step that drops close, so it appears with the second
        // reveal.
        phones.SetActive(true);
        close.SetActive(false);
        open.SetActive(true);
        yield return new WaitForSeconds(3);
        close.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadScene(Scene);
    }
}
