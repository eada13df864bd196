/*
 * When the player enters this trigger, shifts the player by move along x. It then shows or hides
 * each of two box groups independently with even odds, and activates back if one is assigned.
 */
using UnityEngine;

public class Hallwaymove : MonoBehaviour
{

    [SerializeField] Transform Player;
    [SerializeField] GameObject boxes1;
    [SerializeField] GameObject boxes;
    [SerializeField] float move;
    [SerializeField] GameObject back;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
        {
            return;
        }
        // Also sets z to 0.
        Player.position = new Vector3(Player.position.x + move, Player.position.y,0);
        float prob1 = Random.Range(0f, 1f);
        float prob2 = Random.Range(0f, 1f);
        // For example, prob1 0.73 shows boxes and 0.2 hides it; each group shows when its roll is
        // at least .5.
        boxes.SetActive(prob1 >= .5f);
        boxes1.SetActive(prob2 >= .5f);
        if(back != null)
        {
            back.SetActive(true);
        }
    }
}
