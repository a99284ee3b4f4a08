/*
 * Keeps one global sound setting, stored as the PlayerPrefs key "Sound", in step with a Toggle on
 * the same GameObject, a main AudioSource and up to fifteen optional AudioListeners. Start caches
 * the components, then CheckCurAudioControl applies the stored value and sets the toggle to match
 * before marking the switch ready. After that, each AudioControl call flips the stored value,
 * starts or pauses the main audio, and enables or disables every listener that was found.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSwitchManager : MonoBehaviour
{
    //Mute control over Static Audio
    bool ToggleSwitchReady;
    /// <summary>
    /// Must be a Toggle on this same GameObject; Start reads it with no null check.
    /// </summary>
    Toggle ToggleSwitch;
    /// <summary>
    /// Taken from gMainAudio with no null check, so gMainAudio must be assigned and must carry an
    /// AudioSource.
    /// </summary>
    AudioSource MainAudio;

    //Mute control over each audio in each scene
    public GameObject gMainAudio, gSound1, gSound2, gSound3, gSound4, gSound5, gSound6, gSound7, gSound8, gSound9, gSound10, gSound11, gSound12, gSound13, gSound14, gSound15;
    /// <summary>
    /// Each stays null when its matching gSound object is unassigned or has no AudioListener, and
    /// every later block skips nulls.
    /// </summary>
    AudioListener aSond1, aSond2, aSond3, aSond4, aSond5, aSond6, aSond7, aSond8, aSond9, aSond10, aSond11, aSond12, aSond13, aSond14, aSond15;
    
    /// <summary>
    /// Only a cache of the last PlayerPrefs read; each method reads the key again rather than
    /// relying on it.
    /// </summary>
    int nSoundOnFlag;

    void Start()
    {
        //Sound Toggle Initilization
        ToggleSwitch = this.GetComponent<Toggle>();
        MainAudio = gMainAudio.GetComponent<AudioSource>();
        if (gSound1 != null) { aSond1 = gSound1.GetComponent<AudioListener>(); }
        if (gSound2 != null) { aSond2 = gSound2.GetComponent<AudioListener>(); }
        if (gSound3 != null) { aSond3 = gSound3.GetComponent<AudioListener>(); }
        if (gSound4 != null) { aSond4 = gSound4.GetComponent<AudioListener>(); }
        if (gSound5 != null) { aSond5 = gSound5.GetComponent<AudioListener>(); }
        if (gSound6 != null) { aSond6 = gSound6.GetComponent<AudioListener>(); }
        if (gSound7 != null) { aSond7 = gSound7.GetComponent<AudioListener>(); }
        if (gSound8 != null) { aSond8 = gSound8.GetComponent<AudioListener>(); }
        if (gSound9 != null) { aSond9 = gSound9.GetComponent<AudioListener>(); }
        if (gSound10 != null) { aSond10 = gSound10.GetComponent<AudioListener>(); }
        if (gSound11 != null) { aSond11 = gSound11.GetComponent<AudioListener>(); }
        if (gSound12 != null) { aSond12 = gSound12.GetComponent<AudioListener>(); }
        if (gSound13 != null) { aSond13 = gSound13.GetComponent<AudioListener>(); }
        if (gSound14 != null) { aSond14 = gSound14.GetComponent<AudioListener>(); }
        if (gSound15 != null) { aSond15 = gSound15.GetComponent<AudioListener>(); }
        // Cleared before CheckCurAudioControl sets isOn, which raises the toggle's change event;
        // while this is false, AudioControl ignores calls, so setup cannot flip the stored
        // setting.
        ToggleSwitchReady = false;

        CheckCurAudioControl();
    }

    public void AudioControl()
    {
        // Decides from the stored value, not from the toggle's isOn, so the two can drift apart if
        // the key is changed elsewhere.
        nSoundOnFlag = PlayerPrefs.GetInt("Sound");
        if (ToggleSwitchReady == true)
        {
            // Only 0 counts as off here, while CheckCurAudioControl counts only 1 as on: a stored
            // 2 starts muted, and the next call still writes 0 and mutes.
            if(nSoundOnFlag == 0)
            {      
                PlayerPrefs.SetInt("Sound", 1);
                MainAudio.Play();
                if (aSond1 != null) { aSond1.enabled = true; }
                if (aSond2 != null) { aSond2.enabled = true; }
                if (aSond3 != null) { aSond3.enabled = true; }
                if (aSond4 != null) { aSond4.enabled = true; }
                if (aSond5 != null) { aSond5.enabled = true; }
                if (aSond6 != null) { aSond6.enabled = true; }
                if (aSond7 != null) { aSond7.enabled = true; }
                if (aSond8 != null) { aSond8.enabled = true; }
                if (aSond9 != null) { aSond9.enabled = true; }
                if (aSond10 != null) { aSond10.enabled = true; }
                if (aSond11 != null) { aSond11.enabled = true; }
                if (aSond12 != null) { aSond12.enabled = true; }
                if (aSond13 != null) { aSond13.enabled = true; }
                if (aSond14 != null) { aSond14.enabled = true; }
                if (aSond15 != null) { aSond15.enabled = true; }
                Debug.Log("AudioSwitchManager::AudioControl Sound DBbbbbbbbbbbb Set 1");
            }
            else
            {
                PlayerPrefs.SetInt("Sound", 0);
                MainAudio.Pause();
                if (aSond1 != null) { aSond1.enabled = false; }
                if (aSond2 != null) { aSond2.enabled = false; }
                if (aSond3 != null) { aSond3.enabled = false; }
                if (aSond4 != null) { aSond4.enabled = false; }
                if (aSond5 != null) { aSond5.enabled = false; }
                if (aSond6 != null) { aSond6.enabled = false; }
                if (aSond7 != null) { aSond7.enabled = false; }
                if (aSond8 != null) { aSond8.enabled = false; }
                if (aSond9 != null) { aSond9.enabled = false; }
                if (aSond10 != null) { aSond10.enabled = false; }
                if (aSond11 != null) { aSond11.enabled = false; }
                if (aSond12 != null) { aSond12.enabled = false; }
                if (aSond13 != null) { aSond13.enabled = false; }
                if (aSond14 != null) { aSond14.enabled = false; }
                if (aSond15 != null) { aSond15.enabled = false; }
                Debug.Log("AudioSwitchManager::AudioControl Sound DBbbbbbbbbbbb Set 0");
            }
        }
    }

    /// <summary>
    /// Applies the stored setting at startup; a missing key reads as 0 through GetInt, so a first
    /// run starts muted with the toggle off, and the first AudioControl call then writes 1 and
    /// plays.
    /// </summary>
    void CheckCurAudioControl()
    {
        nSoundOnFlag = PlayerPrefs.GetInt("Sound");
        if (nSoundOnFlag == 1)
        {            
            // isOn is set while ToggleSwitchReady is still false, so an AudioControl handler on
            // the toggle returns without acting.
            ToggleSwitch.isOn = true;
            MainAudio.Play();
            if (aSond1 != null) { aSond1.enabled = true; }
            if (aSond2 != null) { aSond2.enabled = true; }
            if (aSond3 != null) { aSond3.enabled = true; }
            if (aSond4 != null) { aSond4.enabled = true; }
            if (aSond5 != null) { aSond5.enabled = true; }
            if (aSond6 != null) { aSond6.enabled = true; }
            if (aSond7 != null) { aSond7.enabled = true; }
            if (aSond8 != null) { aSond8.enabled = true; }
            if (aSond9 != null) { aSond9.enabled = true; }
            if (aSond10 != null) { aSond10.enabled = true; }
            if (aSond11 != null) { aSond11.enabled = true; }
            if (aSond12 != null) { aSond12.enabled = true; }
            if (aSond13 != null) { aSond13.enabled = true; }
            if (aSond14 != null) { aSond14.enabled = true; }
            if (aSond15 != null) { aSond15.enabled = true; }
            Debug.Log("AudioSwitchManager Sound DBbbbbbbbbbbb Set 1");
        }
        else
        {
            MainAudio.Pause();
            if (aSond1 != null) { aSond1.enabled = false; }
            if (aSond2 != null) { aSond2.enabled = false; }
            if (aSond3 != null) { aSond3.enabled = false; }
            if (aSond4 != null) { aSond4.enabled = false; }
            if (aSond5 != null) { aSond5.enabled = false; }
            if (aSond6 != null) { aSond6.enabled = false; }
            if (aSond7 != null) { aSond7.enabled = false; }
            if (aSond8 != null) { aSond8.enabled = false; }
            if (aSond9 != null) { aSond9.enabled = false; }
            if (aSond10 != null) { aSond10.enabled = false; }
            if (aSond11 != null) { aSond11.enabled = false; }
            if (aSond12 != null) { aSond12.enabled = false; }
            if (aSond13 != null) { aSond13.enabled = false; }
            if (aSond14 != null) { aSond14.enabled = false; }
            if (aSond15 != null) { aSond15.enabled = false; }
            // Set after the listeners are disabled, unlike the on branch; either order works
            // because AudioControl is still gated.
            ToggleSwitch.isOn = false;
            Debug.Log("AudioSwitchManager Sound DBbbbbbbbbbbb Set 0");
        }

        // From here on AudioControl acts; this must stay last so the isOn changes above do not
        // reach it.
        ToggleSwitchReady = true;
    }
}
