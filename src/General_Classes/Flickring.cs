/*
 * Makes an Image or SpriteRenderer flicker: every 3 to 7 seconds it switches three times to
 * FlickeringColor and back, each step lasting 0.05–0.2 s, and ends on RealColor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Flickring : MonoBehaviour
{
    public bool IsImage=true; // else spriterender

    public Color RealColor;
    public Color FlickeringColor;
    /// <summary>
    /// Only the component matching IsImage is fetched; the other stays null, and ChangeColor uses
    /// only the matching one.
    /// </summary>
    Image thisimage;
    SpriteRenderer thisspriterenderer;
    void Awake()
    {
        
        if( IsImage)
        {
            thisimage = GetComponent<Image>();
        }else
        {
            thisspriterenderer = GetComponent<SpriteRenderer>();
        }

        StartCoroutine("FlickerCo");
        
    }

    IEnumerator FlickerCo()
    {
        while(true)
        {
            // Realtime waits keep the flicker going while Time.timeScale is 0 or 0.5;
            // Random.Range(3, 8) on integers gives 3 to 7 seconds.
            yield return new WaitForSecondsRealtime(Random.Range(3,8));
            ChangeColor( FlickeringColor);
            yield return new WaitForSecondsRealtime(Random.Range(0.05f,0.2f));
            ChangeColor( RealColor);
            yield return new WaitForSecondsRealtime(Random.Range(0.05f,0.2f));
            ChangeColor( FlickeringColor);
            yield return new WaitForSecondsRealtime(Random.Range(0.05f,0.2f));
            ChangeColor( RealColor);
            yield return new WaitForSecondsRealtime(Random.Range(0.05f,0.2f));
            ChangeColor( FlickeringColor);
            yield return new WaitForSecondsRealtime(Random.Range(0.05f,0.2f));
            ChangeColor( RealColor);
            
        }
    }

    void ChangeColor(Color color)
    {
        if( IsImage)
        {
           thisimage.color = color;
        }else
        {
            thisspriterenderer.color = color;
        }
    }
}
