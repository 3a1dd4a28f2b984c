/*
 * Marks a level exit. When something enters this trigger while gravity points the way the current
 * level requires, the next level is unlocked and the person stops and fades before getting the
 * success dialog. Update copies Physics2D.gravity every frame, so the check sees the value from
 * the last frame.
 */
using System.Collections;
using System.Collections.Generic;
using admob;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Trigger : MonoBehaviour
{
    Vector2 gravity;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        gravity = Physics2D.gravity;
    }

    IEnumerator OnTriggerEnter2D(Collider2D trig)
    {
        var lvl = int.Parse(SceneManager.GetActiveScene().name);
        // Levels 1, 2, 4, 5, 9, 12, 14 and 15 need gravity down; 3, 8 and 10 need it up; 6, 7, 11
        // and 13 need it left. Entering with any other gravity does nothing.
        if ((gravity.y < 0 && (lvl == 1 || lvl == 2 || lvl == 4 || lvl == 5 || lvl == 9 || lvl == 12 || lvl == 14 || lvl == 15)) || (gravity.y > 0 && (lvl == 3 || lvl == 8 || lvl == 10)) || (gravity.x < 0 && (lvl == 6 || lvl == 7 || lvl == 11 || lvl == 13)))
        {
            Debug.Log("trigger girdi");
            Debug.Log(trig.gameObject.tag);
            var currentLvl = PlayerPrefs.GetInt("Level", 1);
            // The stored level only rises: finishing level 2 with 4 stored leaves 4, while
            // finishing level 4 stores 5.
            if (currentLvl < lvl + 1) PlayerPrefs.SetInt("Level", lvl + 1);
            var goPerson = GameObject.Find("person");
            goPerson.GetComponent<Rotate>().walk2left = false;
            goPerson.GetComponent<Rotate>().walk2right = false;
            goPerson.GetComponent<Rotate>().isjumping = false;
            goPerson.GetComponent<Rotate>().HidePersonEndOfLevel();
            // The 1.5-second pause lets the roughly one-second fade started by
            // HidePersonEndOfLevel finish before the dialog opens.
            yield return new WaitForSeconds(1.5f);
            goPerson.GetComponent<Rotate>().LevelSuccessful();

        }
    }
    private void OnTriggerStay2D(Collider2D trig)
    {
        if (gravity.y < 0)
        {
            Debug.Log("trigger içinde");
            Debug.Log(trig.gameObject.tag);
        }

    }
    private void OnTriggerExit2D(Collider2D trig)
    {
        if (gravity.y < 0)
        {
            Debug.Log("trigger çıktı");
            Debug.Log(trig.gameObject.tag);
        }

    }
}
