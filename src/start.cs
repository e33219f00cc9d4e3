/*
 * Runs a Unity title and menu screen from a state number kept in PlayerPrefs under "starting": 0
 * opening, 1 menu, 2 credits, 3 settings, 4 ranking open. Update and OnGUI move between the first
 * four by playing the "Start" clip forward or backward and watching its time. FixedUpdate feeds
 * mouse or touch drags into a ranking camera's viewport y, then lets ModoRanking ease that value
 * to rest. The BotaoSeletor on painelBotoes is turned off while credits, settings or a ranking
 * drag take input, and back on when the menu returns. Other methods keep per-level lock strings
 * "M{x}L{y}" in PlayerPrefs and pick the first scene to load.
 */
using UnityEngine;

[System.Serializable]
public class start : MonoBehaviour
{
    /// <summary>
    /// Set once Fire1 has started the opening clip in state 0, so later presses do not restart it.
    /// </summary>
    private bool startou;
    public GameObject painelBotoes;
    public Texture2D creditos;
    public GameObject painelVersoIlus;
    public GameObject painelVerso;
    public GameObject painelConfig;
    public GameObject ilustraAbertura;
    /// <summary>
    /// While true, OnGUI hides the info and settings buttons; ModoCredito and ModoConfig set it,
    /// and each return to state 1 clears it.
    /// </summary>
    public bool modoCredito;
    public GUISkin exit;
    public GUISkin fechou;
    public Texture2D botaoInfo;
    public Texture2D botaoConfig;
    public Texture2D botaoRank;
    public Texture2D botaoVolta;
    /// <summary>
    /// True while the ranking view is open or being pulled open; ModoRanking slides the camera down
    /// toward 0.25 while it is set and back up to 1 while it is clear.
    /// </summary>
    private bool modoRanking = false;
    private bool ligaJanela = false;
    public Texture2D quadrado;
    public GameObject trilha;
    public GameObject botaoLock;
    public SonsTrilha scriptTrilha;
    public GameObject cameraRank;
    /// <summary>
    /// True until the first slide of the ranking camera from 1.25 down to 1 has finished.
    /// </summary>
    public bool comecando = true;
    /// <summary>
    /// Time.fixedTime when the current press began; on release, swipe speed is the pixel distance
    /// divided by the time since then.
    /// </summary>
    public float comecoToque;
    /// <summary>
    /// Press start in screen pixels with the origin at bottom left, the reference for every drag
    /// offset below.
    /// </summary>
    public Vector2 firstPressPos;
    public Vector2 secondPressPos;
    public Vector2 currentSwipe;
    /// <summary>
    /// True between a press and its release in state 4, so the drag only moves the camera after a
    /// press made in that state.
    /// </summary>
    public bool mouseAction;
    public bool touchAction;

    void Start()
    {
        trilha = GameObject.FindGameObjectWithTag("trilha");
        scriptTrilha = (SonsTrilha)GameObject.FindGameObjectWithTag("trilha").GetComponent(typeof (SonsTrilha));
        SomeLock();
        // Parks the ranking camera above the screen at viewport y 1.25, so ModoRanking's first
        // slide brings it down to 1 once no input is held.
        cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,1.25f,cameraRank.camera.rect.width,cameraRank.camera.rect.height);
        // Entering the scene in state 2 shows the credits at once: the clip is frozen on its first
        // frame, which is the resting point where OnGUI draws the back button.
        if (PlayerPrefs.GetInt("starting") == 2)
        {
            animation.Play("Start");
            animation["Start"].time = 0;
            animation["Start"].speed = 0;
            ModoCredito();
            PlayerPrefs.SetString("jogando", "true");
        }
    }

    /// <summary>
    /// Picks mouse handlers on desktop players and editors and touch handlers elsewhere, then runs
    /// the automatic slide.
    /// </summary>
    void FixedUpdate()
    {
        // In state 4 drags move the ranking from its open position; in any other state a press
        // near the top edge can pull it down from 1.
        if (PlayerPrefs.GetInt("starting") == 4)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
            {
                ToqueMouseLive();
            }
            else
            {
                TouchLive();
            }
        } else
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
            {
                ToqueMouseLiveOff();
            }
            else
            {
                TouchLiveOff();
            }
        }
        // Runs after the input handlers and only acts when no button or touch is held, so it never
        // fights a drag.
        ModoRanking();
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("starting") == 0)
        {
            ilustraAbertura.active = true;
            painelConfig.active = false;
            if (!startou)
            {
                if (Input.GetButton("Fire1"))
                {
                    startou = true;
                    animation.Play("Start");
                }
            }
            else if (animation["Start"].time > animation["Start"].length)
            {
                // Once the forward clip runs past its end, the menu state begins and the clip is
                // frozen there; credits and settings later play it backward from this end.
                PlayerPrefs.SetInt("starting", 1);
                animation["Start"].speed = 0;
            }
        }
        else
            if (PlayerPrefs.GetInt("starting") == 1)
            {
                // Writes 0 straight into the quaternion's y component, leaving x, z and w as they
                // were.
                transform.rotation = new Quaternion(transform.rotation.x,0,transform.rotation.z,transform.rotation.w);
                ((BotaoSeletor)painelBotoes.GetComponent(typeof(BotaoSeletor))).enabled = true;
                ilustraAbertura.SetActive(false);
                painelConfig.SetActive(false);
            }
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    void OnGUI()
    {
        GUI.skin = exit;
        // Converts the ranking viewport's lower edge, a fraction from the bottom, into GUI pixels
        // from the top; y 0.25 on an 800-pixel screen gives 600.
        float topoRank = Screen.height * (1 - cameraRank.camera.rect.y);
        if (PlayerPrefs.GetInt("starting") == 1)
        {
            if (!modoCredito)
            {
                // Both buttons are squares 7.5% of screen width, set 10% of width up from the
                // bottom; info on the right at 85%, settings on the left at 7%.
                if (GUI.Button(new Rect(Screen.width*0.85f,(Screen.height-(Screen.width*0.1f)),Screen.width*0.075f,Screen.width*0.075f),botaoInfo))
                {
                    // Runs the clip backward from its end; the state 2 branch below waits for it
                    // to pass 0.
                    animation["Start"].time = animation["Start"].length;
                    animation["Start"].speed = -1f;
                    animation.Play("Start");
                    PlayerPrefs.SetInt("starting",2);
                    ModoCredito();
                }
                else if (GUI.Button(new Rect(Screen.width * 0.07f, (Screen.height - (Screen.width * 0.1f)), Screen.width * 0.075f, Screen.width * 0.075f), botaoConfig))
                {
                    animation["Start"].time = animation["Start"].length;
                    animation["Start"].speed = -1f;
                    animation.Play("Start");
                    ModoConfig();
                }
            }
        }
        else if (PlayerPrefs.GetInt("starting") == 2)
        {
            // A reversed clip overshoots below 0; clamping to exactly 0 and stopping it is what
            // lets the equality test below match.
            if (animation["Start"].time < 0)
            {
                animation["Start"].time = 0;
                animation["Start"].speed = 0;
            }
            else
                if (animation["Start"].time == 0)
                {
                    if (PlayerPrefs.GetInt("fechou") > 0)
                        TextoFechou(PlayerPrefs.GetInt("fechou"));
                    // Speed 1 plays the clip forward again; once it passes its length the branch
                    // below restores the menu.
                    if (GUI.Button(new Rect(Screen.width * 0.85f, (Screen.height - (Screen.width * 0.1f)), Screen.width * 0.075f, Screen.width * 0.075f), botaoVolta))
                        animation["Start"].speed = 1;
                }
                else if (animation["Start"].time > animation["Start"].length)
                {
                    PlayerPrefs.SetInt("starting", 1);
                    ((BotaoSeletor)painelBotoes.GetComponent(typeof(BotaoSeletor))).enabled = true;
                    modoCredito = false;
                    animation["Start"].speed = 0;
                }
        }
        else if (PlayerPrefs.GetInt("starting") == 3)
        {
            // Same return cycle as state 2, for settings, without the completion text.
            if (animation["Start"].time < 0)
            {
                animation["Start"].time = 0;
                animation["Start"].speed = 0;
            }
            else
                if (animation["Start"].time == 0)
                {
                    if (GUI.Button(new Rect(Screen.width * 0.85f, (Screen.height - (Screen.width * 0.1f)), Screen.width * 0.075f, Screen.width * 0.075f), botaoVolta))
                        animation["Start"].speed = 1;
                }
                else if (animation["Start"].time > animation["Start"].length)
                {
                    PlayerPrefs.SetInt("starting", 1);
                    ((BotaoSeletor)painelBotoes.GetComponent(typeof(BotaoSeletor))).enabled = true;
                    modoCredito = false;
                    animation["Start"].speed = 0;
                }
        } else if (PlayerPrefs.GetInt("starting") == 4)
        {
            if (GUI.Button(new Rect(0,topoRank,Screen.width,(Screen.width/8.43f)),botaoRank))
            {
            }
        }

    }

    /// <summary>
    /// Creates a lock entry for a level that has none. A locked level becomes "incompleto" once the
    /// level before it is "completo": L(y-1) of the same world, or L5 of world M(x-1) for y = 1.
    /// </summary>
    public virtual void SetIncompleto(int x, int y)
    {
        // A missing key is only created as locked here; unlocking needs a later call, so the first
        // ArrayTotal on empty prefs leaves all 25 levels locked.
        if (!PlayerPrefs.HasKey("M" + x + "L" + y))
            Lock("M" + x + "L" + y);
        else
            if (PlayerPrefs.GetString("M" + x + "L" + y) == "lock" && PlayerPrefs.GetString(y > 1 ? "M" + x + "L" + (y - 1) : "M" + (x - 1) + "L5") == "completo")
                UnLock("M" + x + "L" + y);
    }

    /// <summary>
    /// Checks levels 1 to 5 in order; an unlock writes "incompleto", not "completo", so it never
    /// lets the next level unlock in the same pass.
    /// </summary>
    public virtual void ArrayMundo(int mundo)
    {
        SetIncompleto(mundo, 1);
        SetIncompleto(mundo, 2);
        SetIncompleto(mundo, 3);
        SetIncompleto(mundo, 4);
        SetIncompleto(mundo, 5);
    }

    /// <summary>
    /// Covers worlds 1 to 5, 25 keys from "M1L1" to "M5L5".
    /// </summary>
    public virtual void ArrayTotal()
    {
        ArrayMundo(1);
        ArrayMundo(2);
        ArrayMundo(3);
        ArrayMundo(4);
        ArrayMundo(5);
    }

    public virtual void Lock(string level)
    {
        PlayerPrefs.SetString(level, "lock");
    }

    public virtual void UnLock(string level)
    {
        PlayerPrefs.SetString(level, "incompleto");
    }

    /// <summary>
    /// Loads the scene named "M1L1" while that level is still locked, otherwise the scene at build
    /// index 1.
    /// </summary>
    public virtual void LoadLevel()
    {
        if (PlayerPrefs.GetString("M1L1") == "lock")
            Application.LoadLevel("M1L1");
        else
            Application.LoadLevel(1);
    }

    /// <summary>
    /// Changes the label style of the fechou skin itself on each call: size a 24th of screen width
    /// (30 on a 720-wide screen), red, centred. OnGUI calls it only in state 2 while the clip rests
    /// at 0.
    /// </summary>
    public virtual void TextoFechou(int vezes)
    {
        GUI.skin = fechou;
        GUI.skin.label.fontSize = Screen.width / 24;
        GUI.skin.label.normal.textColor = Color.red;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        // Chooses the singular wording for exactly one completion.
        if (vezes == 1)
            GUI.Label(new Rect(Screen.width * 0.1f, 0.8f * Screen.height, Screen.width * 0.8f, Screen.height * 0.1f), "Completed the game one time");
        else
            GUI.Label(new Rect(Screen.width * 0.1f, 0.8f * Screen.height, Screen.width * 0.8f, Screen.height * 0.1f), "Completed the game " + vezes + " times");
    }

    /// <summary>
    /// The lock button shows only until "fechou" records at least one completion.
    /// </summary>
    public virtual void SomeLock()
    {
        if (PlayerPrefs.GetInt("fechou") > 0)
            botaoLock.active = false;
        else
            botaoLock.active = true;
    }

    /// <summary>
    /// State 3 lets OnGUI run the settings return cycle; the selector is disabled so menu buttons
    /// do not react behind the settings panel.
    /// </summary>
    public virtual void ModoConfig()
    {
        PlayerPrefs.SetInt("starting", 3);
        painelVersoIlus.active = false;
        painelConfig.active = true;
        painelVerso.active = false;
        ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = false;
        modoCredito = true;
    }

    /// <summary>
    /// Puts the credits texture on painelVersoIlus; the state is not changed here, so callers have
    /// it at 2 already.
    /// </summary>
    public virtual void ModoCredito()
    {
        painelVersoIlus.active = true;
        painelVerso.active = true;
        painelVersoIlus.renderer.material.mainTexture = creditos;
        ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = false;
        painelConfig.active = false;
        ilustraAbertura.active = false;
        modoCredito = true;
    }

    /// <summary>
    /// Eases the ranking camera's viewport y each fixed step in one of three ways: the first slide
    /// from 1.25 to 1 at 0.3 per second (about 0.83 s), the open slide toward 0.25, and the close
    /// slide up to 1.
    /// </summary>
    public virtual void ModoRanking()
    {
        // Does nothing while a mouse button or any touch is held, or in states 0, 2 and 3.
        if (!Input.GetMouseButton(0) && Input.touches.Length == 0)
            if (PlayerPrefs.GetInt("starting") != 0 && PlayerPrefs.GetInt("starting") != 2 && PlayerPrefs.GetInt("starting") != 3)
            {
                if (comecando)
                {
                    if (cameraRank.camera.rect.y > 1)
                        cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,cameraRank.camera.rect.y - (0.3f * Time.deltaTime),cameraRank.camera.rect.width,cameraRank.camera.rect.height);
                    else
                    {
                        comecando = false;
                        cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,1,cameraRank.camera.rect.width,cameraRank.camera.rect.height);
                    }
                }
                else
                    if (modoRanking)
                    {
                        // The step shrinks with the square of y: with a 0.02 s step it moves 0.04
                        // at y 1 but 0.01 at y 0.5, so the view slows as it opens; reaching 0.25
                        // sets state 4.
                        if (cameraRank.camera.rect.y > (0.25f))
                            cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x, cameraRank.camera.rect.y - ((2*(cameraRank.camera.rect.y*cameraRank.camera.rect.y))*Time.deltaTime), cameraRank.camera.rect.width, cameraRank.camera.rect.height);
                        else
                        {
                            PlayerPrefs.SetInt("starting", 4);
                            cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,0.25f,cameraRank.camera.rect.width,cameraRank.camera.rect.height);
                            ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = true;
                        }
                    }
                    else
                        if (cameraRank.camera.rect.y < 1)
                            cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,cameraRank.camera.rect.y + (2*Time.deltaTime),cameraRank.camera.rect.width,cameraRank.camera.rect.height);
                        else
                        {
                            // Closed position; re-enabling the selector here also restores it
                            // after a touch closed the ranking, since TouchLive leaves it off.
                            cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,1,cameraRank.camera.rect.width,cameraRank.camera.rect.height);
                            ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = true;
                        }
            }
    }


    /// <summary>
    /// In state 4 the camera y follows the drag offset from 0.25, so dragging up 300 px on a 600-px
    /// screen gives 0.75; any value not above 0.249 is ignored, so a drag cannot push it below the
    /// open position.
    /// </summary>
    public virtual void ToqueMouseLive()
    {
        print(mouseAction);
        if (mouseAction)
        {
            if (Input.GetMouseButton(0))
                if ((((Input.mousePosition.y - firstPressPos.y) / Screen.height) + 0.25f) > 0.249f)
                    cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,(((Input.mousePosition.y-firstPressPos.y)/Screen.height)+0.25f),cameraRank.camera.rect.width,cameraRank.camera.rect.height);
        }
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
            comecoToque = Time.fixedTime;
            mouseAction = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            mouseAction = false;
            // Released above 0.7 closes the ranking; ModoRanking then slides it up to 1.
            if (cameraRank.camera.rect.y > (0.7f))
            {
                modoRanking = false;
                PlayerPrefs.SetInt("starting",1);
                ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = true;
            }
            else
            {
                secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x,secondPressPos.y - firstPressPos.y);
                // Otherwise a fast upward flick also closes it: the bar is Screen.height/6 px per
                // second, 100 on a 600-px screen, so 40 px in 0.2 s (200 px/s) closes. A slower
                // release keeps modoRanking set, and ModoRanking eases back to 0.25.
                if ((currentSwipe.y / (Time.fixedTime - comecoToque)) > (Screen.height*0.1f/0.6f))
                {
                    modoRanking = false;
                    PlayerPrefs.SetInt("starting",1);
                    ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Runs in every state but 4. A press in the top 10% of the screen arms the pull, and the drag
    /// is offset from y 1, so pulling down 180 px on a 600-px screen gives 0.7.
    /// </summary>
    public virtual void ToqueMouseLiveOff()
    {
        if (modoRanking)
        {
            if (Input.GetMouseButton(0))
                if ((((Input.mousePosition.y-firstPressPos.y)/Screen.height) + 1) > (0.249f))
                    cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,(((Input.mousePosition.y-firstPressPos.y)/Screen.height) + 1),cameraRank.camera.rect.width,cameraRank.camera.rect.height);
        }
        if (!modoRanking && Input.GetMouseButtonDown(0))
            if (Input.mousePosition.y > (Screen.height*0.9f))
            {
                modoRanking = true;
                firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
                comecoToque = Time.fixedTime;
            }
        if (modoRanking && Input.GetMouseButtonUp(0))
        {
            // Released below 0.7 opens it; ModoRanking finishes the slide and sets state 4 again
            // on arrival.
            if (cameraRank.camera.rect.y < (0.7f))
            {
                PlayerPrefs.SetInt("starting",4);
                ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = false;
            }
            else
            {
                secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x,secondPressPos.y - firstPressPos.y);
                // Above 0.7 only a fast downward flick opens it. The sign is flipped and the bar
                // is Screen.height/3 px per second, 200 on a 600-px screen, twice the closing one.
                // Otherwise the pull is cancelled and the camera slides back to 1.
                if ((currentSwipe.y / (Time.fixedTime - comecoToque) * -1) > (Screen.height*0.2f/0.6f))
                {
                    PlayerPrefs.SetInt("starting",4);
                    ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = false;
                }
                else
                {
                    PlayerPrefs.SetInt("starting",1);
                    ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = true;
                    modoRanking = false;
                }
            }
        }
    }

    /// <summary>
    /// Touch form of ToqueMouseLive, reading only the first touch and ignoring any in the bottom
    /// 20% of the screen.
    /// </summary>
    public virtual void TouchLive()
    {
        if (Input.touches.Length > 0)
        {
            Touch myTouch = Input.GetTouch(0);
            if (myTouch.position.y > (0.2f*Screen.height))
            {
                if (touchAction)
                    if ((((myTouch.position.y-firstPressPos.y)/Screen.height) + 0.25f) > (0.249f))
                        cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,(((myTouch.position.y-firstPressPos.y)/Screen.height)+0.25f),cameraRank.camera.rect.width,cameraRank.camera.rect.height);
                if (myTouch.phase == TouchPhase.Began)
                {
                    ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = false;
                    // The selector stays off from the first touch so the menu ignores the drag.
                    touchAction = true;
                    firstPressPos = new Vector2(myTouch.position.x,myTouch.position.y);
                    comecoToque = Time.fixedTime;
                }
                if (myTouch.phase == TouchPhase.Ended)
                {
                    touchAction = false;
                    // Same close rules as the mouse; the selector is not turned back on here but
                    // by ModoRanking when the camera reaches 1.
                    if (cameraRank.camera.rect.y > (0.7f))
                    {
                        modoRanking = false;
                        Debug.Log("up swipe");
                        PlayerPrefs.SetInt("starting",1);
                    }
                    else
                    {
                        secondPressPos = new Vector2(myTouch.position.x,myTouch.position.y);
                        currentSwipe = new Vector2(secondPressPos.x-firstPressPos.x,secondPressPos.y-firstPressPos.y);
                        if ((currentSwipe.y / (Time.fixedTime - comecoToque)) > (Screen.height*0.1f/0.6f))
                        {
                            modoRanking = false;
                            PlayerPrefs.SetInt("starting",1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Touch form of ToqueMouseLiveOff on the first touch; while modoRanking is set, every step
    /// with a touch moves the camera, whatever its phase.
    /// </summary>
    public virtual void TouchLiveOff()
    {
        if (Input.touches.Length > 0)
        {
            Touch myTouch = Input.GetTouch(0);
            if (modoRanking)
            {
                if ((((myTouch.position.y-firstPressPos.y)/Screen.height) + 1) > (0.249f))
                    cameraRank.camera.rect = new Rect(cameraRank.camera.rect.x,(((myTouch.position.y-firstPressPos.y)/Screen.height) + 1),cameraRank.camera.rect.width,cameraRank.camera.rect.height);
            }
            if (!modoRanking && myTouch.phase == TouchPhase.Began)
                if (myTouch.position.y > (Screen.height*0.9f))
                {
                    modoRanking = true;
                    firstPressPos = new Vector2(myTouch.position.x,myTouch.position.y);
                    comecoToque = Time.fixedTime;
                    ((BotaoSeletor)painelBotoes.GetComponent(typeof (BotaoSeletor))).enabled = false;
                }
            // Opening leaves the selector off from Began; ModoRanking turns it on when the camera
            // reaches 0.25.
            if (modoRanking && myTouch.phase == TouchPhase.Ended)
                if (cameraRank.camera.rect.y < (0.7f))
                    PlayerPrefs.SetInt("starting",4);
                else
                {
                    secondPressPos = new Vector2(myTouch.position.x,myTouch.position.y);
                    currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x,secondPressPos.y - firstPressPos.y);
                    if ((currentSwipe.y / (Time.fixedTime - comecoToque) * -1) > (Screen.height*0.2f/0.6f))
                        PlayerPrefs.SetInt("starting",4);
                    else
                    {
                        PlayerPrefs.SetInt("starting",1);
                        modoRanking = false;
                    }
                }
        }
    }
}
