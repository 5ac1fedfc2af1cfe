/*
 * Switches a UI hierarchy between Chinese and English on Awake. It stores Common's language answer
 * in a static flag, then collects every descendant, inactive ones included, tagged "Chinese" or
 * "English". One set is activated and the other deactivated. It also swaps the sprites on a scene
 * object named "Logo" and a descendant named "NewBG", using index 0 for Chinese and 1 for English.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Static, so other scripts can read the language chosen by the most recent Awake.
    /// </summary>
    public static bool isChineseLanguage;
    public List<Transform> listOfText_Ch;
    public List<Transform> listOfText_En;
    GameObject logo;
    GameObject newBG;
    public Sprite[] LogoSprites;
    public Sprite[] bgSprites;
    public Font[] levelFonts;
    public Transform[] _child;
    void Awake ()
    {
        if(Common.instance.isChineseLanguge() == 1)
        {
            isChineseLanguage = true;
        }
        else
        {
        	isChineseLanguage = false;
        }
        logo = GameObject.Find("Logo");
         // Passing true includes inactive children, and the result also contains this object's own
         // transform.
         _child = this.GetComponentsInChildren<Transform>(true);
        foreach(Transform _c in _child)
        {
           if(_c.tag == "Chinese")
            {
                // The lists are appended to, not cleared, so entries assigned in the Inspector
                // stay and may appear twice.
                listOfText_Ch.Add(_c);
            }
           if(_c.tag == "English")
            {
                listOfText_En.Add(_c);
            }
           if(_c.gameObject.name == "NewBG")
            {
                // If several descendants share this name, the last one found wins.
                newBG = _c.transform.gameObject;
            }
        }

        if(isChineseLanguage)
        {
            for(int i=0;i<listOfText_Ch.Count;i++)
            {
                listOfText_Ch[i].transform.gameObject.SetActive(true);
            }
            for(int j=0;j<listOfText_En.Count;j++)
            {
                listOfText_En[j].transform.gameObject.SetActive(false);
            }
           
            // "Logo" is found scene-wide by name and may be outside this hierarchy. LogoSprites
            // and bgSprites each need at least two entries.
            if(logo != null) logo.transform.GetComponent<Image>().sprite = LogoSprites[0];
            if (newBG != null) newBG.transform.GetComponent<Image>().sprite = bgSprites[0];
           
        }
        else if(!isChineseLanguage)
        {
            for (int i = 0; i < listOfText_Ch.Count; i++)
            {
                listOfText_Ch[i].transform.gameObject.SetActive(false);
            }
            for (int j = 0; j < listOfText_En.Count; j++)
            {
                listOfText_En[j].transform.gameObject.SetActive(true);
            }
            if (logo != null) logo.transform.GetComponent<Image>().sprite = LogoSprites[1];
                if(newBG != null) newBG.transform.GetComponent<Image>().sprite = bgSprites[1];
        }
        
    }


}
