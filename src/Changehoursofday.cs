/*
 * Runs a day-night cycle by advancing a normalized time of day each frame, swapping six-face
 * texture sets and a blend value on one skybox material per two-hour band, and rotating the sun
 * light and the moon. Start can restore the time from one of two PlayerPrefs slots and raise a
 * one-frame flag so that the first Update reapplies the band settings even when the stored blend
 * already matches. Update then derives the hour from the time, advances the time and checks the
 * bands in order. It also wraps the time, turns the light and moon, and writes the current time to
 * a slot when a save button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class Changehoursofday : MonoBehaviour
{
    /// <summary>
    /// Material that becomes RenderSettings.skybox; it holds two six-face sets (plain names and
    /// names ending in 2), mixed by its "_Blend" float.
    /// </summary>
    public Material mat;
    public Transform directionalLight;
    /// <summary>
    /// Read in groups of six faces (0-5, 6-11, 12-17, 18-23), so at least 24 entries are needed.
    /// </summary>
    public Texture2D[] skyboxes;
    public Transform moon;
    /// <summary>
    /// When true, every band check is skipped, while time still advances, the light and moon still
    /// turn and saves still work.
    /// </summary>
    public bool moj;
    [Range(0,1)]
    public float currentTime = 0;
    [Range(0, 1)]
    public float currentmat = 0;
    /// <summary>
    /// Real seconds per full cycle; at 2880, one in-game hour lasts 2880 / 24 = 120 seconds.
    /// </summary>
    public float fullDay = 2880f;
    /// <summary>
    /// Recomputed from currentTime at the top of every Update, so values loaded into h and m in
    /// Start are replaced on the first frame.
    /// </summary>
    public float h;
    public float m;

    /// <summary>
    /// True only from a restore in Start until the end of the next Update; it forces each matching
    /// band to reapply even if currentmat already holds its target.
    /// </summary>
    bool first;
    void Start()
    {
        // Both slots are checked in turn, so when both flags equal 1 the second slot's values win.
        if (PlayerPrefs.GetInt("Najato:") == 1)
        {
            h = PlayerPrefs.GetFloat("Hour:");
            m = PlayerPrefs.GetFloat("Minute:");
            currentTime = PlayerPrefs.GetFloat("Currenttime:");
            
            first = true;
        }
        if (PlayerPrefs.GetInt("Najato1:") == 1)
        {
            h = PlayerPrefs.GetFloat("Hour1:");
            m = PlayerPrefs.GetFloat("Minute1:");
            currentTime = PlayerPrefs.GetFloat("Currenttime1:");
            
            first = true;
        }
        // With no saved slot, the noon sets (0-5 and 18-23) are loaded with the field's blend,
        // matching what the 12-14 band writes.
        if (PlayerPrefs.GetInt("Najato:") == 0 && PlayerPrefs.GetInt("Najato1:") == 0)
        {
            directionalLight.gameObject.GetComponent<Light>().intensity = 1;
            mat.SetTexture("_FrontTex", skyboxes[0]);
            mat.SetTexture("_BackTex", skyboxes[1]);
            mat.SetTexture("_LeftTex", skyboxes[2]);
            mat.SetTexture("_RightTex", skyboxes[3]);
            mat.SetTexture("_UpTex", skyboxes[4]);
            mat.SetTexture("_DownTex", skyboxes[5]);
            mat.SetTexture("_FrontTex2", skyboxes[18]);
            mat.SetTexture("_BackTex2", skyboxes[19]);
            mat.SetTexture("_LeftTex2", skyboxes[20]);
            mat.SetTexture("_RightTex2", skyboxes[21]);
            mat.SetTexture("_UpTex2", skyboxes[22]);
            mat.SetTexture("_DownTex2", skyboxes[23]);
            mat.SetFloat("_Blend", currentmat);
            RenderSettings.skybox = mat;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Worked example: currentTime 0.3 gives h = 7.2 and m = 12. Both are taken before the
        // increment below, so they trail currentTime by one frame.
        h = 24 * currentTime ;
        m = 60 * (h-Mathf.Floor(h));
        currentTime += Time.deltaTime / fullDay;

        if (!moj)
        {
            //godina 0-2

            if (h >= 0 && h <= 2)
            {
                // The equality test works because currentmat is only ever assigned the same float
                // literals the bands compare against.
                if (currentmat != 0.8f || first)
                {

                    mat.SetTexture("_FrontTex", skyboxes[12]);
                    mat.SetTexture("_BackTex", skyboxes[13]);
                    mat.SetTexture("_LeftTex", skyboxes[14]);
                    mat.SetTexture("_RightTex", skyboxes[15]);
                    mat.SetTexture("_UpTex", skyboxes[16]);
                    mat.SetTexture("_DownTex", skyboxes[17]);
                    mat.SetTexture("_FrontTex2", skyboxes[6]);
                    mat.SetTexture("_BackTex2", skyboxes[7]);
                    mat.SetTexture("_LeftTex2", skyboxes[8]);
                    mat.SetTexture("_RightTex2", skyboxes[9]);
                    mat.SetTexture("_UpTex2", skyboxes[10]);
                    mat.SetTexture("_DownTex2", skyboxes[11]);
                    currentmat = 0.8f;
                    directionalLight.gameObject.GetComponent<Light>().intensity = 0;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

            //godina u 2-4
            if (h > 2 && h <= 4)
            {

                // In this band the blend is pushed on every frame, but the value chosen for h at 3
                // or later is set after the push, so it reaches the material one frame later.
                if ((h < 3 && currentmat != 0.6f) || (h < 3 && first))
                {
                    currentmat = 0.6f;
                }
                directionalLight.gameObject.GetComponent<Light>().intensity = 0;
                mat.SetFloat("_Blend", currentmat);
                RenderSettings.skybox = mat;
                if ((h >= 3 && h < 3.5f && currentmat != 0.4f) || (h >= 3 && h < 3.5f && first))
                {
                    currentmat = 0.4f;

                }
                else if ((h >= 3.5f && h < 4 && currentmat != 0.2f) || (h >= 3.5f && h < 4 && first))
                {
                    currentmat = 0.2f;
                }

            }

            //godina 4-6
            if (h > 4 && h <= 6)
            {
                if ((h < 5 && currentmat != 0.5f) || (h < 5 && first))
                {

                    currentmat = 0.5f;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
                // After the swap _DownTex2 is skyboxes[17], so this block runs once on entering
                // the band; coming from 0-2 it holds skyboxes[11] and triggers.
                if (mat.GetTexture("_DownTex2") != skyboxes[17] || first)
                {
                    mat.SetTexture("_FrontTex", skyboxes[0]);
                    mat.SetTexture("_BackTex", skyboxes[1]);
                    mat.SetTexture("_LeftTex", skyboxes[2]);
                    mat.SetTexture("_RightTex", skyboxes[3]);
                    mat.SetTexture("_UpTex", skyboxes[4]);
                    mat.SetTexture("_DownTex", skyboxes[5]);
                    mat.SetTexture("_FrontTex2", skyboxes[12]);
                    mat.SetTexture("_BackTex2", skyboxes[13]);
                    mat.SetTexture("_LeftTex2", skyboxes[14]);
                    mat.SetTexture("_RightTex2", skyboxes[15]);
                    mat.SetTexture("_UpTex2", skyboxes[16]);
                    mat.SetTexture("_DownTex2", skyboxes[17]);
                    // The light is only switched on together with the texture swap, not on later
                    // frames of this band.
                    directionalLight.gameObject.GetComponent<Light>().intensity = 1;
                }
                // At h = 5.4 the h < 5 branch is skipped and this one sets 0.6, after the textures
                // above are in place.
                if ((h >= 5 && currentmat != 0.6f) || (h >= 5 && first))
                {
                    currentmat = 0.6f;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

            //godina 6-8
            if (h > 6 && h <= 8)
            {
                // Bands from 6 to 18 only change the blend and light; textures stay as the 4-6 or
                // 12-14 swap left them.
                if ((currentmat != 0.55f) || (first))
                {
                    currentmat = 0.55f;
                    directionalLight.gameObject.GetComponent<Light>().intensity = 1;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

            //godina 8-10
            if (h > 8 && h <= 10)
            {
                if ((currentmat != 0.4f) || (first))
                {
                    currentmat = 0.4f;
                    directionalLight.gameObject.GetComponent<Light>().intensity = 1;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

            //godina 10-12
            if (h > 10 && h <= 12)
            {
                if ((currentmat != 0.25f) || (first))
                {
                    currentmat = 0.25f;
                    directionalLight.gameObject.GetComponent<Light>().intensity = 1;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

            //godina 12-14
            if (h > 12 && h <= 14)
            {
                if ((currentmat != 0f) || (first))
                {
                    // Noon restores the first set 0-5 and second set 18-23, with the blend at 0.
                    currentmat = 0f;
                    directionalLight.gameObject.GetComponent<Light>().intensity = 1;
                    mat.SetTexture("_FrontTex", skyboxes[0]);
                    mat.SetTexture("_BackTex", skyboxes[1]);
                    mat.SetTexture("_LeftTex", skyboxes[2]);
                    mat.SetTexture("_RightTex", skyboxes[3]);
                    mat.SetTexture("_UpTex", skyboxes[4]);
                    mat.SetTexture("_DownTex", skyboxes[5]);
                    mat.SetTexture("_FrontTex2", skyboxes[18]);
                    mat.SetTexture("_BackTex2", skyboxes[19]);
                    mat.SetTexture("_LeftTex2", skyboxes[20]);
                    mat.SetTexture("_RightTex2", skyboxes[21]);
                    mat.SetTexture("_UpTex2", skyboxes[22]);
                    mat.SetTexture("_DownTex2", skyboxes[23]);
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

            //godina 14-16
            if (h > 14 && h <= 16)
            {
                if ((currentmat != 0.15f) || (first))
                {
                    currentmat = 0.15f;
                    directionalLight.gameObject.GetComponent<Light>().intensity = 1;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

            //godina 16-18
            if (h > 16 && h <= 18)
            {
                if ((currentmat != 0.3f) || (first))
                {
                    currentmat = 0.3f;
                    directionalLight.gameObject.GetComponent<Light>().intensity = 1;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

            //godina 18-20
            if (h > 18 && h <= 20)
            {
                // Same pattern as 2-4: the blend is pushed on every frame, and a change made at h
                // of 19 or later is applied on the next frame.
                if ((h < 19 && currentmat != 0.5f) || (first && h < 19))
                {
                    currentmat = 0.5f;
                }
                directionalLight.gameObject.GetComponent<Light>().intensity = 1;
                mat.SetFloat("_Blend", currentmat);
                RenderSettings.skybox = mat;
                if ((h >= 19 && h < 19.5f && currentmat != 0.6f) || (h >= 19 && h < 19.5f && first))
                {
                    currentmat = 0.6f;
                }
            }

            //godina 20-22
            if (h > 20 && h <= 22)
            {
                if ((h < 21 && currentmat != 0.2f) || (first && h < 21))
                {
                    currentmat = 0.2f;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
                // Night texture set is swapped in once per entry into this band, detected by the
                // first set's last face (from 0-2 on, the second set already holds the night).
                if (mat.GetTexture("_DownTex") != skyboxes[23] || first)
                {
                    mat.SetTexture("_FrontTex", skyboxes[18]);
                    mat.SetTexture("_BackTex", skyboxes[19]);
                    mat.SetTexture("_LeftTex", skyboxes[20]);
                    mat.SetTexture("_RightTex", skyboxes[21]);
                    mat.SetTexture("_UpTex", skyboxes[22]);
                    mat.SetTexture("_DownTex", skyboxes[23]);
                    mat.SetTexture("_FrontTex2", skyboxes[6]);
                    mat.SetTexture("_BackTex2", skyboxes[7]);
                    mat.SetTexture("_LeftTex2", skyboxes[8]);
                    mat.SetTexture("_RightTex2", skyboxes[9]);
                    mat.SetTexture("_UpTex2", skyboxes[10]);
                    mat.SetTexture("_DownTex2", skyboxes[11]);
                    directionalLight.gameObject.GetComponent<Light>().intensity = 0;
                }
                if ((h >= 21 && currentmat != 0.5f) || (h >= 21 && first))
                {
                    currentmat = 0.5f;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

            //godina 22-24
            if (h > 22 && h <= 24)
            {
                // Only && binds tighter than ||, so this reads as (h < 23 and blend differs) or (h
                // < 23 and first).
                if ((h < 23 && currentmat != 0.8f) || h < 23 && first)
                {
                    directionalLight.gameObject.GetComponent<Light>().intensity = 0;
                    currentmat = 0.8f;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
                if ((h >= 23 && currentmat != 1) || (h >= 23 && first))
                {
                    currentmat = 1f;
                    directionalLight.gameObject.GetComponent<Light>().intensity = 0;
                    mat.SetFloat("_Blend", currentmat);
                    RenderSettings.skybox = mat;
                }
            }

        }
        // Reaching 1 snaps back to 0 rather than subtracting 1, so any time carried past 1 is
        // dropped; negative values are clamped to 0.
        if (currentTime >= 1)
        {
            currentTime = 0;
        }
        else if (currentTime < 0)
        {
            currentTime = 0;
        }
        // Pitch is 0 at currentTime 0.25 (h = 6), 90 at 0.5 and 180 at 0.75, so the light sweeps
        // one full turn per day.
        directionalLight.localRotation = Quaternion.Euler((currentTime * 360f) - 90, 170, 0);
        // The moon has no -90 offset and is set in world space, unlike the light's local rotation.
        moon.rotation = Quaternion.Euler((currentTime * 360f) , 180, 0);

        // Writes the first slot's values; Start reads them back only when the matching flag key
        // equals 1.
        if (CnInputManager.GetButtonDown("Saves"))
        {
            PlayerPrefs.SetFloat("Hour:",h);

            PlayerPrefs.SetFloat("Minute:", m);

            PlayerPrefs.SetFloat("Currenttime:", currentTime);

   

            PlayerPrefs.Save();
        }
        // Same as above for the second slot's keys.
        if (CnInputManager.GetButtonDown("Savesd"))
        {
                    PlayerPrefs.SetFloat("Hour1:", h);

                    PlayerPrefs.SetFloat("Minute1:", m);

                    PlayerPrefs.SetFloat("Currenttime1:", currentTime);


                    PlayerPrefs.Save();
            
        }
        // Cleared after all bands have run, so the forced reapply affects exactly one frame.
        if (first)
        {
            first = false;
        }
    }
}
