/*
 * Controls the player character in a numbered level scene: it turns the character and the world's
 * gravity in 90-degree steps, moves it along whichever surface gravity points to, and runs the
 * end-of-level, failure and ad flow. Public methods such as RotateLeft, RotateRight, Jump and the
 * Walk handlers mostly set flags. Update animates a turn and then snaps the rotation to match
 * m_GravityDirection, while FixedUpdate applies gravity and walking from those flags.
 * HidePersonEndOfLevel and LevelFailed set LevelEnd or LevelFail: LevelEnd stops movement and
 * input, LevelFail blocks turning and jumping. Failures are counted in PlayerPrefs "FailCount",
 * and from three on, restarting waits on a countdown unless a rewarded video is ready.
 */
using System.Collections.Generic;
using admob;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Rotate : MonoBehaviour
{
    /// <summary>
    /// Ad identifiers: initAdmob hands the app, banner and interstitial ids to the SDK, and
    /// StartAdmob passes videoID to loadRewardedVideo.
    /// </summary>
    string appID = "YOUR_ADMOB_APP_ID";
    string bannerID = "YOUR_ADMOB_BANNER_ID";
    string interstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
    string videoID = "YOUR_ADMOB_REWARDED_VIDEO_ID";
    string nativeBannerID = "";
    /// <summary>
    /// Static so that removebanner can reach it without an instance; initAdmob sets it from
    /// Admob.Instance() on every Start.
    /// </summary>
    public static Admob ad;

    private int adbannercnt = 0;
    private int adInterstitialcnt = 0;
    /// <summary>
    /// Set once the first interstitial or rewarded video is shown, so UpdateAdmob shows at most one
    /// ad per instance of this component.
    /// </summary>
    bool isShowadInterstitial = false;
    GameObject goChronometer;
    Text txtChronometer;

    /// <summary>
    /// The order Down, Left, Up, Right is the sequence a left turn steps through; a right turn
    /// walks it backwards.
    /// </summary>
    public enum GravityDirection
    {
        Down,
        Left,
        Up,
        Right,
    }

    public GravityDirection m_GravityDirection = GravityDirection.Down;
    Rigidbody2D rb;
    public bool walk2left = false;

    public bool walk2right = false;

    public bool isjumping = false;

    /// <summary>
    /// Progress of the current turn in degrees: it falls by 5 per frame in a left turn and rises by
    /// 5 in a right turn, and is reset to 0 when the turn completes.
    /// </summary>
    float angle;

    public bool isRotatingLeft = false;

    public bool isRotatingRight = false;

    /// <summary>
    /// The sign of x sets which way the sprite faces: 0.14 while walking left and -0.14 while
    /// walking right.
    /// </summary>
    Vector3 myLocalScale;
    Animator anim;

    public bool LevelEnd = false;
    public bool LevelFail = false;

    GameObject goPerson;
    /// <summary>
    /// Copy of the person's sprite color taken in Start; after the level ends, Update lowers its
    /// alpha and writes it back.
    /// </summary>
    Color clr;
    GameObject goDialog;
    Camera m_MainCamera;

    /// <summary>
    /// Clock for failure timing: FixedUpdate adds elapsed milliseconds while the level is not
    /// ended, and Update also adds Time.deltaTime each frame. failtime keeps its value from the
    /// moment of failure.
    /// </summary>
    float time;
    float failtime;
    float walkspeed = 1f;
    /// <summary>
    /// Camera position captured in Start before ShowFullScene moves the camera; ZoomOnPerson
    /// returns the camera here, and z keeps the camera depth in every ShowFullScene case.
    /// </summary>
    float x = 0;
    float y = 0;
    float z = 0f;

    /// <summary>
    /// Start takes these by index: 0 background, 1 steps, 2 jump, 3 acid pool. The object needs at
    /// least four AudioSource components, or indexing throws.
    /// </summary>
    AudioSource[] audiosources;
    AudioSource audioBackground;
    AudioSource audioStep;
    AudioSource audioJump;
    AudioSource audioAcidPoolJump;
    public ParticleSystem part;
    public List<ParticleCollisionEvent> collisionEvents;

    GameObject goNext;
    GameObject goReplay;
    GameObject goVolume;
    GameObject goFailCountDown;
    void OnEnable()
    {
        part = GetComponent<ParticleSystem>();
        collisionEvents = new List<ParticleCollisionEvent>();
    }

    /// <summary>
    /// Scene objects are looked up by name, and GameObject.Find returns null for missing or
    /// inactive ones, so each named object must exist and be active here. The scene name must parse
    /// as an integer level number, or int.Parse throws.
    /// </summary>
    void Start()
    {
        goFailCountDown = GameObject.Find("TextCountDown");
        goNext = GameObject.Find("btnNextLevel");
        goReplay = GameObject.Find("btnReplay");
        goVolume = GameObject.Find("btnVolume");
        collisionEvents = new List<ParticleCollisionEvent>();
        LevelEnd = false;
        LevelFail = false;
        goPerson = GameObject.Find("person");
        clr = goPerson.GetComponent<SpriteRenderer>().color;
        rb = goPerson.GetComponent<Rigidbody2D>();
        m_GravityDirection = GravityDirection.Down;
        myLocalScale = transform.localScale;
        // Level 9 keeps the scale set in the scene; every other level starts with the same facing
        // that walking right gives.
        if (int.Parse(SceneManager.GetActiveScene().name) == 9)
        {
        }
        else
        {
            myLocalScale.x = -0.14f;
        }
        transform.localScale = myLocalScale;
        anim = gameObject.GetComponent<Animator>();
        // The dialog is found while it is still active and only then hidden, because
        // GameObject.Find no longer locates it after SetActive(false). The kept reference is what
        // LevelSuccessful and LevelFailed reopen.
        goDialog = GameObject.Find("dialog");
        goDialog.SetActive(false);
        m_MainCamera = Camera.main;

        x = m_MainCamera.transform.position.x;
        y = m_MainCamera.transform.position.y;
        z = m_MainCamera.transform.position.z;
        time = 0f;
        // Must run after m_MainCamera and x, y and z are set, so that ZoomOnPerson can later
        // return to the pre-framing position.
        ShowFullScene();
        audiosources = GetComponents<AudioSource>();
        audioBackground = audiosources[0];
        audioStep = audiosources[1];
        audioJump = audiosources[2];
        audioAcidPoolJump = audiosources[3];
        // SetVolumeImage needs goVolume from above. StartAdmob subscribes the ad handlers that
        // OnDestroy removes again.
        SetVolumeImage();
        StartAdmob();
    }
    void initAdmob()
    {
        appID = "YOUR_ADMOB_APP_ID";
        bannerID = "YOUR_ADMOB_BANNER_ID";
        interstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
        videoID = "YOUR_ADMOB_REWARDED_VIDEO_ID";

        ad = Admob.Instance();
        ad.bannerEventHandler += onBannerEvent;
        ad.interstitialEventHandler += onInterstitialEvent;
        ad.rewardedVideoEventHandler += onRewardedVideoEvent;
        ad.nativeBannerEventHandler += onNativeBannerEvent;

        ad.initSDK(appID);
        ad.initAdmob(bannerID, interstitialID);
        Debug.Log("admob inited -------------" + appID);
    }

    /// <summary>
    /// The ad singleton outlives the scene, so the handlers added in initAdmob are taken off again.
    /// </summary>
    void OnDestroy()
    {
        ad.bannerEventHandler -= onBannerEvent;
        ad.interstitialEventHandler -= onInterstitialEvent;
        ad.rewardedVideoEventHandler -= onRewardedVideoEvent;
        ad.nativeBannerEventHandler -= onNativeBannerEvent;
    }

    void onInterstitialEvent(string eventName, string msg)
    {
        if (eventName == AdmobEvent.onAdLoaded)
        {
           
        }
        
    }
    void onBannerEvent(string eventName, string msg)
    {

    }
    void onRewardedVideoEvent(string eventName, string msg)
    {
    }
    void onNativeBannerEvent(string eventName, string msg)
    {

    }
    // Update is called once per frame
    void Update()
    {

        // After three or more failures, this shows the time left until restarting is allowed, with
        // remaining = 300000 − (time − failtime). For an elapsed 75000, remaining is 225000:
        // 225000 / 60000 floors to 3 and (225000 % 60000) / 1000 gives 45, so the label reads
        // "03:45".
        if (PlayerPrefs.GetInt("FailCount", 0) > 2 && LevelFail)
        {
            if (300000f > (time - failtime))
                goFailCountDown.GetComponent<Text>().text = string.Format("{0}:{1:00}",
                    Mathf.Floor((300000f - (time - failtime)) / 60000f).ToString("00"), Mathf.Floor(((300000f - (time - failtime)) % 60000f) / 1000f).ToString("00"));
            else
            {
                // When the wait runs out, the count resets, which also lets RestartLevel pass its
                // FailCount < 3 test.
                goFailCountDown.GetComponent<Text>().text = string.Empty;
                PlayerPrefs.SetInt("FailCount", 0);
            }
        }
        else
        {
            goFailCountDown.GetComponent<Text>().text = string.Empty;
        }

        time += Time.deltaTime;
        if (isRotatingLeft)
        {
            Debug.Log("Angle");
            // At 5 degrees a frame, 18 frames rotate the body to -90. The 19th frame pushes angle
            // to -95, which ends the turn.
            angle -= 5;
            if (angle < -90)
            {
                angle = -90;
                if (m_GravityDirection == GravityDirection.Down)
                {
                    m_GravityDirection = GravityDirection.Left;

                }
                else if (m_GravityDirection == GravityDirection.Left)
                {
                    m_GravityDirection = GravityDirection.Up;
                }
                else if (m_GravityDirection == GravityDirection.Up)
                {
                    m_GravityDirection = GravityDirection.Right;
                }
                else if (m_GravityDirection == GravityDirection.Right)
                {
                    m_GravityDirection = GravityDirection.Down;
                }
               
                // This last extra 5 degrees is overwritten by the snap further down in the same
                // Update, because isRotatingLeft is already false by then.
                transform.Rotate(Vector3.forward * -5);
                Debug.Log(angle);
                angle = 0;
                // Physics resumes only here; RotateLeft made the body kinematic so it cannot fall
                // mid-turn. A failure mid-turn has destroyed the body.
                if (rb) rb.isKinematic = false;
                isRotatingLeft = false;
            }
            else
            {
                transform.Rotate(Vector3.forward * -5);
                Debug.Log(angle);
            }
        }
        if (isRotatingRight)
        {
            Debug.Log("Angle");
            angle += 5;
            if (angle > 90)
            {
                angle = 90;
                if (m_GravityDirection == GravityDirection.Down)
                {
                    m_GravityDirection = GravityDirection.Right;

                }
                else if (m_GravityDirection == GravityDirection.Right)
                {
                    m_GravityDirection = GravityDirection.Up;
                }
                else if (m_GravityDirection == GravityDirection.Up)
                {
                    m_GravityDirection = GravityDirection.Left;
                }
                else if (m_GravityDirection == GravityDirection.Left)
                {
                    m_GravityDirection = GravityDirection.Down;
                }
                transform.Rotate(Vector3.forward * 5);
                Debug.Log(angle);
                angle = 0;
                if (rb) rb.isKinematic = false;
                isRotatingRight = false;
            }
            else
            {
                transform.Rotate(Vector3.forward * 5);
                Debug.Log(angle);
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ReturnMainMenu();
        }

        // Fades the person out over about one second from full alpha, since alpha drops by the
        // elapsed seconds each frame. Music and steps are paused on every frame until alpha
        // reaches 0.
        if (LevelEnd && clr.a > 0f)
        {
            audioBackground.Pause();
            audioStep.Pause();

            clr.a = clr.a - Time.deltaTime;
            goPerson.GetComponent<SpriteRenderer>().color = clr;
        }

        // Outside a turn, the rotation is forced to the angle tied to gravity (Down 0°, Left 270°,
        // Up 180°, Right 90°), so transform.up points against gravity and Jump pushes away from
        // the floor. During a turn, the gradual rotation above is left alone.
        if (m_GravityDirection == GravityDirection.Down && !isRotatingLeft && !isRotatingRight)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (m_GravityDirection == GravityDirection.Left && !isRotatingLeft && !isRotatingRight)
        {
            transform.rotation = Quaternion.Euler(0, 0, 270);
        }
        else if (m_GravityDirection == GravityDirection.Up && !isRotatingLeft && !isRotatingRight)
        {
            transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else if (m_GravityDirection == GravityDirection.Right && !isRotatingLeft && !isRotatingRight)
        {
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }

        // Runs every frame so that an ad is shown as soon as the SDK reports one ready.
        UpdateAdmob();
    }

    public void RotateLeft()
    {
        // Refused while airborne (the "Jump" animator flag, set on leaving ground contact), while
        // the other turn runs, or after the level ends or fails (failing destroys the body).
        // Going kinematic keeps gravity and forces off the body during the turn.
        if (!LevelEnd && !LevelFail && !isjumping && !anim.GetBool("Jump") && !isRotatingRight)
        {
            rb.isKinematic = true;
            isRotatingLeft = true;



        }
    }
    public void RotateRight()
    {
        if (!LevelEnd && !LevelFail && !isjumping && !anim.GetBool("Jump") && !isRotatingLeft)
        {

            rb.isKinematic = true;
            isRotatingRight = true;

        }

    }

    /// <summary>
    /// Once LevelEnd is set, nothing here runs: this method stops advancing the clock, gravity
    /// keeps its last value and walking stops.
    /// </summary>
    void FixedUpdate()
    {
        if (!LevelEnd)
            time += Time.deltaTime * 1000f;
        if (!LevelEnd)
        {
            // Physics2D.gravity is global, so this sets a pull of 9.8 toward m_GravityDirection
            // for every 2D body in the scene.
            switch (m_GravityDirection)
            {
                case GravityDirection.Down:
                    Physics2D.gravity = new Vector2(0, -9.8f);
                    break;
                case GravityDirection.Left:
                    Physics2D.gravity = new Vector2(-9.8f, 0);
                    break;
                case GravityDirection.Up:
                    Physics2D.gravity = new Vector2(0, 9.8f);
                    break;
                case GravityDirection.Right:
                    Physics2D.gravity = new Vector2(9.8f, 0);
                    break;
            }

            // Walking follows the current floor, not world x: "left" is the person's own left (the
            // transform's -right), so with gravity Left it moves +y. The transform is moved
            // directly at walkspeed, 1 unit per second, rather than through the Rigidbody2D. If
            // both flags are set, the two moves cancel and the right-facing scale, set last, wins.
            if (walk2left)
            {
                myLocalScale.x = 0.14f;
                transform.localScale = myLocalScale;

                switch (m_GravityDirection)
                {
                    case GravityDirection.Down:
                        transform.position -= new Vector3(walkspeed * Time.deltaTime, 0, 0);
                        break;
                    case GravityDirection.Left:
                        transform.position += new Vector3(0, walkspeed * Time.deltaTime, 0);
                        break;
                    case GravityDirection.Up:
                        transform.position += new Vector3(walkspeed * Time.deltaTime, 0, 0);
                        break;
                    case GravityDirection.Right:
                        transform.position -= new Vector3(0, walkspeed * Time.deltaTime, 0);
                        break;
                }
            }

            if (walk2right)
            {
                myLocalScale.x = -0.14f;
                transform.localScale = myLocalScale;
                switch (m_GravityDirection)
                {
                    case GravityDirection.Down:
                        transform.position += new Vector3(walkspeed * Time.deltaTime, 0, 0);
                        break;
                    case GravityDirection.Left:
                        transform.localScale = myLocalScale;
                        transform.position -= new Vector3(0, walkspeed * Time.deltaTime, 0);
                        break;
                    case GravityDirection.Up:
                        transform.position -= new Vector3(walkspeed * Time.deltaTime, 0, 0);
                        break;
                    case GravityDirection.Right:
                        transform.localScale = myLocalScale;
                        transform.position += new Vector3(0, walkspeed * Time.deltaTime, 0);
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Jumps only when the animator's Jump flag is clear, meaning the person is touching a trigger
    /// per OnTriggerStay2D. Setting the flag blocks another jump until landing. The force of 200
    /// along transform.up points away from the current floor. isjumping always ends false, so the
    /// turns rely on the animator flag for airborne state.
    /// </summary>
    public void Jump()
    {
        if (!LevelEnd && !LevelFail)
        {
            isjumping = anim.GetBool("Jump");
            if (!isjumping)
            {
                isjumping = true;
                anim.SetBool("Jump", true);
                rb.AddForce(transform.up * 200);
            }
            isjumping = false;
        }
    }
    /// <summary>
    /// The walk handlers set and clear the flags FixedUpdate reads, along with the Walk animation
    /// and the step sound. Each is ignored once LevelEnd is set.
    /// </summary>
    public void Walk2LeftDown()
    {
        if (!LevelEnd)
        {
            anim.SetBool("Walk", true);
            walk2left = true;
            audioStep.Play();
        }
    }

    public void Walk2LeftUp()
    {
        if (!LevelEnd)
        {
            anim.SetBool("Walk", false);
            walk2left = false;
            audioStep.Pause();
        }
    }
    public void Walk2RightDown()
    {
        if (!LevelEnd)
        {
            anim.SetBool("Walk", true);
            walk2right = true;
            audioStep.Play();
        }
    }
    public void Walk2RightUp()
    {
        if (!LevelEnd)
        {
            anim.SetBool("Walk", false);
            walk2right = false;
            audioStep.Pause();
        }
    }
    void WalkToLeft()
    {

        if ((!LevelEnd) && (walk2left))
        {
            transform.position -= new Vector3(walkspeed * Time.deltaTime, 0, 0);
        }

    }
    void WalkToRight()
    {

        if ((!LevelEnd) && (walk2right))
        {
            transform.position += new Vector3(walkspeed * Time.deltaTime, 0, 0);
        }

    }


    /// <summary>
    /// Any trigger contact counts as ground: staying inside one clears the Jump flag, and audioJump
    /// plays on the first contact frame after being airborne.
    /// </summary>
    private void OnTriggerStay2D(Collider2D trig)
    {
        if (!LevelEnd)
        {
            if (anim.GetBool("Jump")) audioJump.Play();
            anim.SetBool("Jump", false);

        }

    }
    /// <summary>
    /// Leaving a trigger marks the person as airborne, which blocks Jump and both turns until the
    /// next OnTriggerStay2D.
    /// </summary>
    private void OnTriggerExit2D(Collider2D trig)
    {
        if (!LevelEnd)
        {
            anim.SetBool("Jump", true);

        }
        Debug.Log(trig.name);
    }

    private void OnTriggerEnter2D(Collider2D trig)
    {
        Debug.Log(trig.name);
    }

    void OnParticleCollision(GameObject other)
    {
    }



    /// <summary>
    /// Sets LevelEnd at most once. That starts the fade in Update and freezes FixedUpdate and the
    /// walk handlers; Trigger calls this before LevelSuccessful.
    /// </summary>
    public void HidePersonEndOfLevel()
    {
        if (!LevelEnd)
        {
            anim.SetBool("Walk", false);
            anim.SetBool("Jump", false);
            LevelEnd = true;
        }


    }

    /// <summary>
    /// Opens the result dialog. On level 15 the Next button is hidden, so NextLevel cannot be
    /// reached from there.
    /// </summary>
    public void LevelSuccessful()
    {
        if (goNext != null)
        {
            if (int.Parse(SceneManager.GetActiveScene().name) == 15)
            {
                goNext.SetActive(false);
            }
        }
        goDialog.SetActive(true);

        audioBackground.Pause();
        audioStep.Pause();
    }
    /// <summary>
    /// ispool selects the acid-pool sound, and SteamTrigger passes false. Audio is paused on every
    /// call, but everything else runs only on the first call per level, so repeated hits count as
    /// one failure.
    /// </summary>
    public void LevelFailed(bool ispool = true)
    {
        audioBackground.Pause();
        audioStep.Pause();
        if (ispool) audioAcidPoolJump.Play();
        if (!LevelFail)
        {
            LevelFail = true;
            goDialog.SetActive(true);
            GameObject goImage = GameObject.Find("imgStar");
            if (goNext != null)
            {
                goNext.SetActive(false);
            }
            GameObject goTextResult = GameObject.Find("LevelResult");
            goTextResult.GetComponent<Text>().text = "Level Failed !";
            goImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/if_Warning_31226");
            // Removing the body stops physics on the person; the turn code checks rb before
            // touching it, and the LevelFail guards keep Jump and the turns from using it.
            Destroy(gameObject.GetComponent<Rigidbody2D>());

            // FailCount survives scene reloads in PlayerPrefs; Update, RestartLevel and
            // UpdateAdmob all compare it against 3.
            int failcount = PlayerPrefs.GetInt("FailCount", 0);
            Debug.Log(string.Format("x ({0})",failcount));
            PlayerPrefs.SetInt("FailCount",failcount+1);

            Debug.Log(string.Format("Fail Count ({0})", PlayerPrefs.GetInt("FailCount", 0)));
            failtime = time;

        }


    }
    public void ReturnMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// Reloads when fewer than three failures are stored or a rewarded video is ready; after that
    /// reload, UpdateAdmob shows the video and resets the count. Otherwise it reloads only once
    /// 300000 has passed on the clock since failure, matching the countdown in Update. In the
    /// remaining case the press does nothing.
    /// </summary>
    public void RestartLevel()
    {
        if ((PlayerPrefs.GetInt("FailCount", 0) < 3) || ad.isRewardedVideoReady())
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        else if (300000f < (time - failtime))
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    /// <summary>
    /// Loads by build index, so the scene for level n+1 must sit at build index n+1.
    /// </summary>
    public void NextLevel()
    {
        SceneManager.LoadScene(int.Parse(SceneManager.GetActiveScene().name) + 1);
    }

    /// <summary>
    /// Frames the whole level for each level number, keeping depth z from Start; levels outside
    /// 1–15 leave the camera where it is.
    /// </summary>
    public void ShowFullScene()
    {
        switch (int.Parse(SceneManager.GetActiveScene().name))
        {
            case 1:
                m_MainCamera.transform.position = new Vector3(0.1f, -4.9f, z);
                m_MainCamera.orthographicSize = 3.2f;
                break;
            case 2:
                Camera.main.orthographicSize = 4;
                m_MainCamera.transform.position = new Vector3(0.3f, -4.9f, z);
                break;
            case 3:
                Camera.main.orthographicSize = 3.8f;
                m_MainCamera.transform.position = new Vector3(0.4f, -4.9f, z);
                break;
            case 4:
                Camera.main.orthographicSize = 4f;
                m_MainCamera.transform.position = new Vector3(0.1f, -4.85f, z);
                break;
            case 5:
                Camera.main.orthographicSize = 3.3f;
                m_MainCamera.transform.position = new Vector3(0.4f, -5.6f, z);
                break;
            case 6:
                Camera.main.orthographicSize = 4.5f;
                m_MainCamera.transform.position = new Vector3(0.4f, -4.9f, z);
                break;
            case 7:
                Camera.main.orthographicSize = 4.6f;
                m_MainCamera.transform.position = new Vector3(-43.5f, -11.4f, z);
                break;
            case 8:
                Camera.main.orthographicSize = 4.7f;
                m_MainCamera.transform.position = new Vector3(0.4f, -5.2f, z);
                break;
            case 9:
                Camera.main.orthographicSize = 4.9f;
                m_MainCamera.transform.position = new Vector3(0.4f, -6f, z);
                break;
            case 10:
                Camera.main.orthographicSize = 4.9f;
                m_MainCamera.transform.position = new Vector3(0.4f, -6f, z);
                break;
            case 11:
                Camera.main.orthographicSize = 4.9f;
                m_MainCamera.transform.position = new Vector3(0.4f, -6f, z);
                break;
            case 12:
                Camera.main.orthographicSize = 4.9f;
                m_MainCamera.transform.position = new Vector3(0.4f, -6f, z);
                break;
            case 13:
                Camera.main.orthographicSize = 5.8f;
                m_MainCamera.transform.position = new Vector3(0.7f, -6f, z);
                break;
            case 14:
                Camera.main.orthographicSize = 5.8f;
                m_MainCamera.transform.position = new Vector3(0.7f, -6f, z);
                break;
            case 15:
                Camera.main.orthographicSize = 5.8f;
                m_MainCamera.transform.position = new Vector3(0.7f, -6f, z);
                break;


        }
    }
    /// <summary>
    /// Traced from size 4.9: the size drops to 4.8, which is still not 2, so the camera jumps to
    /// the saved x, y, z at size 2 in the same call. From a size below 2, the size is set to 2 and
    /// the position stays. Background music starts unless Mute is 1.
    /// </summary>
    public void ZoomOnPerson()
    {
        GameObject go = GameObject.Find("btnStartGame");
        Destroy(go);
        if (m_MainCamera.orthographicSize != 2f)
        {
            if (m_MainCamera.orthographicSize > 2f)
                m_MainCamera.orthographicSize -= 0.1f;
            else
            {
                m_MainCamera.orthographicSize = 2f;
            }
            if (m_MainCamera.orthographicSize != 2f)
            {
                m_MainCamera.transform.position = new Vector3(x, y, z);
                m_MainCamera.orthographicSize = 2f;
            }
            if (PlayerPrefs.GetInt("Mute", 0) == 0)
                audioBackground.Play();
        }
    }
    /// <summary>
    /// Toggles the persisted Mute flag (0 means sound on, 1 muted) and brings the background music
    /// and the button icon in line with it.
    /// </summary>
    public void SetVolumeStatus()
    {
        int mute = PlayerPrefs.GetInt("Mute", 0);

        if (mute == 0)
        {
            PlayerPrefs.SetInt("Mute", 1);
            audioBackground.Pause();
        }
        else
        {
            PlayerPrefs.SetInt("Mute", 0);
            audioBackground.Play();
        }
        SetVolumeImage();
    }
    void SetVolumeImage()
    {
        if (PlayerPrefs.GetInt("Mute", 0) == 0)
            goVolume.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/volume-up-4-128");
        else
            goVolume.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/mute-2-128");
    }

    /// <summary>
    /// Interstitial and rewarded video are preloaded only outside MainMenu, where UpdateAdmob shows
    /// them. txtChronometer must exist, since UpdateAdmob writes to it every frame.
    /// </summary>
    void StartAdmob()
    {
        initAdmob();
        if (SceneManager.GetActiveScene().name != "MainMenu")
        {
            ad.loadInterstitial();
            ad.loadRewardedVideo(videoID);
        }

        adbannercnt = 0;
        goChronometer = GameObject.Find("txtChronometer");
        txtChronometer = goChronometer.GetComponent<Text>();
    }
    void UpdateAdmob()
    {
        // Polls until one ad is shown. With FailCount ≥ 3 it waits for a rewarded video and resets
        // the count once the video is shown; otherwise it shows an interstitial as soon as one is
        // ready. The label records which branch is waiting and the current count.
        if (SceneManager.GetActiveScene().name != "MainMenu")
        {
            if (!isShowadInterstitial)
            {
                if (PlayerPrefs.GetInt("FailCount", 0) >= 3)
                {
                    txtChronometer.text = string.Format("RFC{0}", PlayerPrefs.GetInt("FailCount", 0));
                    if (ad.isRewardedVideoReady())
                    {
                        adInterstitialcnt++;
                        ad.showRewardedVideo();
                        Debug.Log("RewardedVideo");
                        isShowadInterstitial = true;
                        PlayerPrefs.SetInt("FailCount", 0);
                    }
                }
                else
                {
                    txtChronometer.text = string.Format("IFC{0}", PlayerPrefs.GetInt("FailCount", 0));
                    if (ad.isInterstitialReady())
                    {
                        adInterstitialcnt++;
                        ad.showInterstitial();
                        Debug.Log("Interstitial");
                        isShowadInterstitial = true;
                    }

                }

            }

        }
        else if (adbannercnt < 1)
        {
            adbannercnt++;
        }

    }

    /// <summary>
    /// Needs ad to be set by a prior Start, since ad is static and only initAdmob assigns it.
    /// </summary>
    public static void removebanner()
    {
        ad.removeBanner("defaultBanner");
    }


}
