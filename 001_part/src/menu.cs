/*
 * Draws the on-screen weapon and item slots with immediate-mode GUI and lets the player pick from
 * drop-down lists. Selection, ammo, ration and card counts live in static fields, so other scripts
 * can read and write them without a reference. Card pickups set targeta and doors compare against
 * it. Update spends a ration automatically by writing contadorvidas.toques. Nothing is drawn while
 * CODEC.codecbutton is true, though the ration check in Update still runs.
 */
using UnityEngine;

public class menu : MonoBehaviour
{
    /// <summary>
    /// These are list toggles: pause opens the weapon list under the ARMS slot and pauseITEM opens
    /// the item list under the ITEMS slot.
    /// </summary>
    public bool pause = false;
    public bool pauseITEM = false;
    public AudioClip vidasound;
    public AudioClip cosa;
    [System.NonSerialized]
    public static int arma = 1;
    [System.NonSerialized]
    public static int item = 1;
    [System.NonSerialized]
    public static bool box = false;
    [System.NonSerialized]
    public static int balaspistola;
    [System.NonSerialized]
    public static int balasmetralleta;
    [System.NonSerialized]
    public static int ration;
    [System.NonSerialized]
    public static int targeta;

    // Texturas
    public GUIStyle TARGETStyle;
    public GUIStyle MENUStyle;
    public GUIStyle SOCOMStyle;
    public GUIStyle FAMAStyle;
    public GUIStyle BOXStyle;
    public GUIStyle RATIONStyle;

    public void Update()
    {
        // Heals automatically. With rations selected, at least one held and toques at 2 or below,
        // toques jumps back to 20 and one ration is spent. Because toques is then 20, this fires
        // once per drop rather than every frame.
        if (item == 3 && ration >= 1 && contadorvidas.toques <= 2)
        {
            AudioSource.PlayClipAtPoint(vidasound, transform.position);
            contadorvidas.toques = 20;
            ration--;
        }
    }

    public void OnGUI()
    {

        // The whole HUD, both slots and both lists, is hidden while the codec is active.
        if (!CODEC.codecbutton)
        {
            if (arma == 1)
                GUI.Box(new Rect(20, 0, 120, 80), "SOCCOM  :" + balaspistola, SOCOMStyle);
            if (arma == 2)
                GUI.Box(new Rect(20, 0, 120, 80), "FA-MAS :" + balasmetralleta, FAMAStyle);
            if (item == 1)
                GUI.Box(new Rect(150, 0, 120, 80), "Target Lv ;" + targeta, TARGETStyle);
            if (item == 2)
                GUI.Box(new Rect(150, 0, 120, 80), "BOX", BOXStyle);
            if (item == 3)
                GUI.Box(new Rect(150, 0, 120, 80), "RATIONS :" + ration, RATIONStyle);

            // The ITEMS button uses the same rectangle as the item box drawn just above, so that
            // slot works as the toggle for the list below it.
            if (GUI.Button(new Rect(150, 0, 120, 80), "ITEMS", MENUStyle))
            {
                AudioSource.PlayClipAtPoint(cosa, transform.position);
                if (pauseITEM == false)
                    pauseITEM = true;
                else pauseITEM = false;
            }

            // The open list stacks three buttons in 80-pixel rows below the slot. Each one plays
            // the click sound, sets item and closes the list.
            if (pauseITEM == true)
            {
                if (GUI.Button(new Rect(150, 80, 120, 80), "BOX", BOXStyle))
                {
                    AudioSource.PlayClipAtPoint(cosa, transform.position);

                    // Only the BOX choice sets box to true; the other two choices clear it.
                    box = true;
                    item = 2;
                    pauseITEM = false;

                }

                if (GUI.Button(new Rect(150, 160, 120, 80), "RATIONS :" + ration, RATIONStyle))
                {
                    AudioSource.PlayClipAtPoint(cosa, transform.position);

                    box = false;
                    item = 3;
                    pauseITEM = false;

                }

                if (GUI.Button(new Rect(150, 240, 120, 80), "Target Lv ;" + targeta, TARGETStyle))
                {
                    AudioSource.PlayClipAtPoint(cosa, transform.position);

                    box = false;
                    item = 1;
                    pauseITEM = false;

                }
            }

            // This follows the same pattern as ITEMS: the button shares the weapon slot's
            // rectangle and toggles the weapon list.
            if (GUI.Button(new Rect(20, 0, 120, 80), "ARMS", MENUStyle))
            {
                AudioSource.PlayClipAtPoint(cosa, transform.position);
                if (pause == false)
                    pause = true;
                else pause = false;
            }

            if (pause == true)
            {
                if (GUI.Button(new Rect(20, 80, 120, 80), "SOCCOM  :" + balaspistola, SOCOMStyle))
                {
                    AudioSource.PlayClipAtPoint(cosa, transform.position);
                    arma = 1;

                    pause = false;
                }

                if (GUI.Button(new Rect(20, 160, 120, 80), "FA-MAS :" + balasmetralleta, FAMAStyle))
                {
                    AudioSource.PlayClipAtPoint(cosa, transform.position);
                    arma = 2;

                    pause = false;
                }
            }

        }
    }
}
