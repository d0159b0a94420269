/*
 * Draws the splash menu with the immediate-mode GUI: an oversized background, the logo, and one
 * start button that plays a click and loads StartScreen. Start caches the sound manager, button
 * geometry and background offsets from the current screen size, and loads saved data. Update keeps
 * the menu music playing and marks every level unlocked when U is released. If the loading-screen
 * flag is raised, OnGUI covers the screen once and lowers the flag.
 */
using UnityEngine;

public class SplashScreenScript : MonoBehaviour
{
    public GUISkin menuSkin;
    public Texture2D backgroundTexture;
    public Texture2D logoTexture;
    public Texture2D betaStampTexture;
    public Texture2D loadingScreenTexture;

    //Sound
    private SoundManager soundGuy;

    //scaling
    private GUIStyle myStyle;

    //Backgroud aspects
    private int aspectRatioCompX;
    private int aspectRatioCompY;

    //button drawing
    private Vector2 buttonPos;
    private Vector2 buttonWH;

	private GameObject soomlaParent;
    private static bool loadingIsHappening;

    // Use this for initialization
    void Start()
    {
        soundGuy = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();

        // Integer maths on screen sizes; x at 2/5 of the width with a width of 1/5 centres the
        // button.
        buttonPos.x = (2 * Screen.width) / 5;
        buttonPos.y = (Screen.height) / 15;

        buttonWH.x = (Screen.width) / 5;
        buttonWH.y = (Screen.height) / 6;

        // Integer maths: a 2048-wide texture on a 1920 screen gives (1024 - 960) / 2 = 32. The
        // background is then drawn from -32 and 64 pixels wider than the screen.
        aspectRatioCompX = Mathf.Abs((((backgroundTexture.width / 2) - (Screen.width / 2)) / 2));
        aspectRatioCompY = Mathf.Abs((((backgroundTexture.height / 2) - (Screen.height / 2)) / 2));
        StaticVariables.LoadData();
    }

    // Update is called once per frame. Don't change this method. Contains information about the state of the game.
    void Update()
    {
        // Restarts when the music has stopped or another clip is loaded.
        if (!soundGuy.BGMAudioSource.isPlaying || soundGuy.BGMAudioSource.clip != soundGuy.menuBGM)
        {
            soundGuy.PlayMenuBGM();
        }

        if (Input.GetKeyUp(KeyCode.U))
        {
            for (int i = 0; i < StaticVariables.levelsUnlocked.Length; i++)
            {
                StaticVariables.levelsUnlocked[i] = true;
            }
        }
    }

    // Don't change this method. Draws graphical user interface on the screen.
    void OnGUI()
    {
        GUI.skin = menuSkin;
        GUI.DrawTexture(new Rect(0 - aspectRatioCompX, 0 - aspectRatioCompY, Screen.width + 2 * aspectRatioCompX, Screen.height + 2 * aspectRatioCompY), backgroundTexture);
        GUI.DrawTexture(new Rect(Screen.width / 9, 0, Screen.width / 1.25f, 4 * Screen.height / 8), logoTexture);

        myStyle = GUI.skin.GetStyle("startButton");

        // Drawn at 9/15 of the screen height.
        if (GUI.Button(new Rect(buttonPos.x, 9 * buttonPos.y, buttonWH.x, buttonWH.y), " ", myStyle))
        {
            soundGuy.PlayButtonClickFX();
            Application.LoadLevel("StartScreen");
        }
        
        ShowSocialSharingButtonsGUI();
        if(StaticVariables.loadingScreenUp){            
            GUI.DrawTexture(new Rect(0 - aspectRatioCompX, 0 - aspectRatioCompY, Screen.width + 2 * aspectRatioCompX, Screen.height + 2 * aspectRatioCompY), loadingScreenTexture);
            // Lowered right after drawing, so the cover shows only for this call.
            StaticVariables.loadingScreenUp = false;
        }
    }

    //Social sharing button layout
    void ShowSocialSharingButtonsGUI()
    {
        //**Social Stuff**//
        float buttonX = Screen.width / 20;
        float buttonW = Screen.width / 15;
        float buttonH = Screen.width / 15;
        float topY = 8 * Screen.height / 10;
        float horiBuff = Screen.width * 0.03f;

        Rect firstShareRect = new Rect(buttonX, topY, buttonW, buttonH);
        Rect secondShareRect = new Rect(buttonX + buttonW + horiBuff, topY, buttonW, buttonH);
    }
}
