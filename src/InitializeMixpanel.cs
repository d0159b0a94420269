/*
 * One persistent object reports app usage to Mixpanel. Awake sets the token and super properties,
 * Start raises a launch count kept in PlayerPrefs and sends an open event plus a people update,
 * and pause callbacks report how long the app stayed in the foreground.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitializeMixpanel : MonoBehaviour {
    private const string token = "YOUR_MIXPANEL_TOKEN";
    public static InitializeMixpanel instance;

    private System.DateTime timeStartApp;
    private System.TimeSpan appTime;

    private bool doOnApplicationPause;

    private int timesPlayed;

    private void Awake() {
        // A later copy destroys itself, so the setup here and the pause reporting below run for
        // the first instance only.
        if (instance)
            Destroy(gameObject);
        else {
            instance = this;
            DontDestroyOnLoad(gameObject);
            /* SET MIXPANEL TOKEN HERE */
            Mixpanel.Token = token;
            //Sets Default Super Properties
            Mixpanel.SuperProperties.Add("platform", Application.platform.ToString());
            Mixpanel.SuperProperties.Add("resolution", Screen.width + "x" + Screen.height);
        }
    }

    private void Start() {
        // Example: a stored count of 4 becomes 5 and is written back; with no key the count starts
        // at 1.
        if (PlayerPrefs.HasKey("timesPlayed")) {
            timesPlayed = PlayerPrefs.GetInt("timesPlayed");
            timesPlayed++;
            PlayerPrefs.SetInt("timesPlayed", timesPlayed);
        } else {
            PlayerPrefs.SetInt("timesPlayed", 1);
            timesPlayed = 1;
        }

        string eventName = "gameOpened";

        Dictionary<string, object> properties = new Dictionary<string, object>
        {
            {
                "timesPlayed", timesPlayed
            },
        };
        Mixpanel.SendEvent(eventName, properties);

        properties = new Dictionary<string, object>
        {
            {
                "distinctID", Mixpanel.DistinctID
            },
            {
                "lastPlaySession", System.DateTime.UtcNow.ToString()
            }
        };

        Mixpanel.SendPeople(properties, "set");

        // The timer and flag are set only here, so a pause before Start sends nothing.
        timeStartApp = System.DateTime.Now;
        doOnApplicationPause = true;
    }

    // Update is called once per frame
    private void Update() {

    }

    private void OnApplicationPause(bool paused) {
        if (instance == this && doOnApplicationPause) {
            if (paused) {
                // The span runs from Start or the last resume, so each closed event covers one
                // foreground stretch.
                appTime = System.DateTime.Now - timeStartApp;
                string eventName = "appClosed";

                Dictionary<string, object> properties = new Dictionary<string, object>
                {
                    {
                      "playTime", appTime.ToString()
                    },
                };

                Mixpanel.SendEvent(eventName, properties);
            } else {
                timeStartApp = System.DateTime.Now;
            }
        }     
    }
}
