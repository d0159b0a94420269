/*
 * Persistent object that reports session length to Mixpanel when the app quits or pauses. The
 * length comes from Time.realtimeSinceStartup, so it counts from launch rather than from the last
 * resume, and each pause sends the running total again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mixpanel_OnApplicationQuit : MonoBehaviour {

    //Time Session's length
    float totalSessionLength;

    public static Mixpanel_OnApplicationQuit instance;

    private void Awake() {
        // Later copies destroy themselves, so one object keeps reporting across scene loads.
        if (instance)
            Destroy(gameObject);
        else {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private void OnApplicationQuit() {
        // Example: quitting 90.5 seconds after launch sends 90.5, measured in real time whatever
        // the time scale is.
        totalSessionLength = Time.realtimeSinceStartup;
        string eventName = "Quit Limbs";
        Dictionary<string, object> properties = new Dictionary<string, object>
        {
            {
                "Total session length",
                totalSessionLength
            },
        };

        Mixpanel.SendEvent(eventName, properties);
    }

    /// <summary>
    /// Same payload as on quit, sent under a separate event name when the app pauses, not when it
    /// resumes.
    /// </summary>
    private void OnApplicationPause(bool paused) {
        if (!paused)
            return;
        totalSessionLength = Time.realtimeSinceStartup;
        string eventName = "Paused Limbs";
        Dictionary<string, object> properties = new Dictionary<string, object>
        {
            {
                "Total session length",
                totalSessionLength
            },
        };

        Mixpanel.SendEvent(eventName, properties);
    }
}
