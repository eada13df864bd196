/*
 * Plays the credits as a fixed 9.8 s timeline on start. It reveals with open while hiding Cover,
 * closes, swaps text1 for text2, opens again and closes. It then loads the scene named "Title
 * screen".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{
    [SerializeField] 
    private GameObject open;
    
    [SerializeField] 
    private GameObject Cover;
    
    [SerializeField] 
    private GameObject close;
    
    [SerializeField] 
    private GameObject text1;
    
    [SerializeField] 
    private GameObject text2;
    void Start()
    {
        StartCoroutine(credits());
    }

    void Update()
    {
        
    }

    private IEnumerator credits()
    {
        yield return new WaitForSeconds(1);
        open.SetActive(true);
        Cover.SetActive(false);
        yield return new WaitForSeconds(3);
        close.SetActive(true);
        yield return new WaitForSeconds(1);
        // The text swap happens while close is active, one second after it was shown.
        text1.SetActive(false);
        text2.SetActive(true);
        yield return new WaitForSeconds(1);
        open.SetActive(true);
        close.SetActive(false);
        yield return new WaitForSeconds(3);
        close.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadScene("Title screen");
    }
}
