/*
 * Draws the main menu in OnGUI over the same oversized background as the splash screen. A centred
 * play button leads to level selection, and a row of three buttons leads to the limb journal,
 * settings and credits; each plays a click before loading its scene. Update restarts the menu
 * music when it stops or another clip is loaded.
 */
using UnityEngine;

public class StartScreenScript : MonoBehaviour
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
    // Use this for initialization
    void Start()
    {
        soundGuy = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();

        buttonPos.x = (2 * Screen.width) / 5;
        buttonPos.y = (Screen.height) / 15;

        buttonWH.x = (Screen.width) / 5;
        buttonWH.y = (Screen.height) / 6;

        // Same offsets as the splash screen: each edge overhangs by a quarter of the size
        // difference between texture and screen.
        aspectRatioCompX = Mathf.Abs((((backgroundTexture.width / 2) - (Screen.width / 2)) / 2));
        aspectRatioCompY = Mathf.Abs((((backgroundTexture.height / 2) - (Screen.height / 2)) / 2));
    }

    // Update is called once per frame. Don't change this method. Contains information about the state of the game.
    void Update()
    {
        if (!soundGuy.BGMAudioSource.isPlaying || soundGuy.BGMAudioSource.clip != soundGuy.menuBGM)
        {
            soundGuy.PlayMenuBGM();
        }
    }

    //..........FUNCTIONS FOR DRAWING 2D STUFF..........\\
    // Don't change this method. Draws graphical user interface on the screen.
    void OnGUI()
    {
        GUI.skin = menuSkin;
        GUI.DrawTexture(new Rect(0 - aspectRatioCompX, 0 - aspectRatioCompY, Screen.width + 2 * aspectRatioCompX, Screen.height + 2 * aspectRatioCompY), backgroundTexture);
        GUI.DrawTexture(new Rect(Screen.width / 9, 0, Screen.width / 1.25f, 4 * Screen.height / 8), logoTexture);

        //start menu button
        myStyle = GUI.skin.GetStyle("playButton");
        // x at W/3 with width W/3 centres the button; its height follows the screen width (W/8),
        // not the height.
        if (GUI.Button(new Rect(Screen.width / 3, 7 * Screen.height / 15, Screen.width / 3, Screen.width / 8), " ", myStyle))
        {
            soundGuy.PlayButtonClickFX();
            Application.LoadLevel("LevelSelectionScreen");
        }

        //...sub buttons...\\
        myStyle = GUI.skin.GetStyle("collectionButton");
        // Three buttons W/5 wide at W/10, 4W/10 and 7W/10 leave W/10 gaps, at 12/15 of the height.
        if (GUI.Button(new Rect(1 * Screen.width / 10, 12 * Screen.height / 15, buttonWH.x, buttonWH.y), " ", myStyle))
        {
            // Raised before loading so the cover draws; nothing in this script lowers it, but the
            // splash screen and tutorial part two do.
            StaticVariables.loadingScreenUp = true;
            soundGuy.PlayButtonClickFX();
            Application.LoadLevel("LimbJournalScreen");
            
        }

        myStyle = GUI.skin.GetStyle("settingsButton");
        if (GUI.Button(new Rect(4 * Screen.width / 10, 12 * Screen.height / 15, buttonWH.x, buttonWH.y), " ", myStyle))
        {
            soundGuy.PlayButtonClickFX();
            Application.LoadLevel("SettingsScreen");
        }
        //...sub buttons...\\

        myStyle = GUI.skin.GetStyle("creditsButton");
        if (GUI.Button(new Rect(7 * Screen.width / 10, 12 * Screen.height / 15, buttonWH.x, buttonWH.y), " ", myStyle))
        {
            soundGuy.PlayButtonClickFX();
            Application.LoadLevel("CreditsScreen");
        }

        // Drawn last, over the buttons.
        if (StaticVariables.loadingScreenUp)
        {
            GUI.DrawTexture(new Rect(0 - aspectRatioCompX, 0 - aspectRatioCompY, Screen.width + 2 * aspectRatioCompX, Screen.height + 2 * aspectRatioCompY), loadingScreenTexture);            
        }

    }
}
