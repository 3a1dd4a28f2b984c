using UnityEngine;

/// <summary>
/// Fading platform on a repeating cycle; it also writes the elapsed time to the chronometer label.
/// </summary>
public class Step : MonoBehaviour
{

    public int HideSecond;
    public int ShowSecond;
    float timer = 0;
    public int Divider;

    GameObject goChronometer;

    UnityEngine.UI.Text txtChronometer;

    void Start()
    {

        goChronometer = GameObject.Find("txtChronometer");
        txtChronometer = goChronometer.GetComponent<UnityEngine.UI.Text>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        txtChronometer.text = string.Format("{0}:{1}",
            Mathf.Floor(timer / 60).ToString("00"), Mathf.Floor(timer % 60).ToString("00"));
        // With Divider 8, HideSecond 2 and ShowSecond 5, it fades out at cycleSecond 3–4 and back
        // in at 6–8, and holds at 0–2 or 5. At 0.05 per frame a full fade takes 20 frames.
        int cycleSecond = Mathf.RoundToInt(timer % Divider);
        Color clr = GetComponent<SpriteRenderer>().color;


        if ((cycleSecond > HideSecond) && clr.a != 0f && cycleSecond < ShowSecond)
        {
            float alpha = (clr.a - 0.05f);
            if (alpha < 0f)
            {
                alpha = 0f;
            }
            clr.a = alpha;
            // Stops blocking as soon as fading starts, not when fully transparent.
            GetComponent<BoxCollider2D>().isTrigger = true;
            GetComponent<SpriteRenderer>().color = clr;
        }

        if (cycleSecond > ShowSecond && clr.a < 1f)
        {
            float alpha = (clr.a + 0.05f);
            if (alpha > 1f)
            {
                alpha = 1f;
            }
            clr.a = alpha;
            GetComponent<SpriteRenderer>().color = clr;
            // Solid again from the first fade-in frame.
            GetComponent<BoxCollider2D>().isTrigger = false;
        }
    }
}
