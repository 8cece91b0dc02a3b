/*
 * Shows the player's remaining life as a picture. Each frame it reads contadorvidas.toques and
 * puts the matching numbered texture on this object's GUITexture. There is no text rendering, so
 * every count from 0 to 20 needs its own image set in the inspector. A ration in menu refills
 * toques to exactly 20, the top image.
 */
using UnityEngine;

/// <summary>
/// This needs a GUITexture component on the same object, because Update writes guiTexture.texture
/// directly.
/// </summary>
public class vidaspantalla : MonoBehaviour
{
    /// <summary>
    /// numeroN is the image for toques == N. A slot left unassigned puts a null texture on screen
    /// when that count is reached.
    /// </summary>
    public Texture2D numero0;
    public Texture2D numero1;
    public Texture2D numero2;
    public Texture2D numero3;
    public Texture2D numero4;
    public Texture2D numero5;
    public Texture2D numero6;
    public Texture2D numero7;
    public Texture2D numero8;
    public Texture2D numero9;
    public Texture2D numero10;
    public Texture2D numero11;
    public Texture2D numero12;
    public Texture2D numero13;
    public Texture2D numero14;
    public Texture2D numero15;
    public Texture2D numero16;
    public Texture2D numero17;
    public Texture2D numero18;
    public Texture2D numero19;
    /// <summary>
    /// This is the full-life image, matching the value menu.Update restores when a ration is used.
    /// </summary>
    public Texture2D numero20;
    // Update is called once per frame
        
    public void Update()
    {
        // The count is read once into a local, so every comparison below tests the same value
        // within this frame.
        int toques = contadorvidas.toques;
        // The chain tests from 20 downward with one equality per level. The first match sets the
        // texture and skips the rest, so toques 17 fails at 20, 19 and 18, then picks numero17. A
        // count above 20 or below 0 matches nothing, so the previous frame's texture stays on
        // screen. Raising the life maximum above 20 would need another image field and another
        // branch here.
        if (toques == 20)
            guiTexture.texture = numero20;
        else
            if (toques == 19)
                guiTexture.texture = numero19;
            else
                if (toques == 18)
                    guiTexture.texture = numero18;
                else
                    if (toques == 17)
                        guiTexture.texture = numero17;
                    else
                        if (toques == 16)
                            guiTexture.texture = numero16;
                        else
                            if (toques == 15)
                                guiTexture.texture = numero15;
                            else
                                if (toques == 14)
                                    guiTexture.texture = numero14;
                                else
                                    if (toques == 13)
                                        guiTexture.texture = numero13;
                                    else
                                        if (toques == 12)
                                            guiTexture.texture = numero12;
                                        else
                                            if (toques == 11)
                                                guiTexture.texture = numero11;
                                            else
                                                if (toques == 10)
                                                    guiTexture.texture = numero10;
                                                else
                                                    if (toques == 9)
                                                        guiTexture.texture = numero9;
                                                    else
                                                        if (toques == 8)
                                                            guiTexture.texture = numero8;
                                                        else
                                                            if (toques == 7)
                                                                guiTexture.texture = numero7;
                                                            else
                                                                if (toques == 6)
                                                                    guiTexture.texture = numero6;
                                                                else
                                                                    if (toques == 5)
                                                                        guiTexture.texture = numero5;
                                                                    else
                                                                        if (toques == 4)
                                                                            guiTexture.texture = numero4;
                                                                        else
                                                                            if (toques == 3)
                                                                                guiTexture.texture = numero3;
                                                                            else
                                                                                if (toques == 2)
                                                                                    guiTexture.texture = numero2;
                                                                                else
                                                                                    if (toques == 1)
                                                                                        guiTexture.texture = numero1;
                                                                                    else
                                                                                        if (toques == 0)
                                                                                            guiTexture.texture = numero0;
    }
}
