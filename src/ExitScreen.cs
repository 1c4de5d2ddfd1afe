/*
 * Runs a promotional exit screen. At start it downloads an XML list of games, fills four parallel
 * arrays from each games/game node, and picks one entry whose image is downloaded and shown on the
 * icon sprite. While the screen is shown and the image is ready, a touch released over the
 * collider tagged promoLink opens that entry's store link. Each Hide after loading stops running
 * coroutines, then picks and loads a new entry, so the next Show can offer a different game.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.Collections.Generic;

public class ExitScreen : MonoBehaviour
{
    public bool xmlLoaded;
    WWW www;
    public GameObject icon;
    WWW imageWWW;
    string[] marketIDs;
    string[] priorities;//0,1,2,3,4
    string[] imageLinks;
    string[] marketLinks;
    int currentPromo;
    int totalGamesToPromo;
    bool hasPriority;
    bool iconLoaded;
    bool iconHit;
    public GameObject container;
    public Sprite defaulSprite;

    string xmlLink = "http://www.elleto.example/houseAds/kidsGames.xml";
    string imageLink = string.Empty;
    string marketLink = string.Empty;

    public string gameMarketID = "com.elleto.frozenprincessmakeup";
    public bool screenShown = true;
    public string defaulMarketLink = "market://details?id=com.elleto.secretpassionfordressup";

    void Awake()
    {
        // xmlLoaded is still false here, so hiding picks no item yet.
        Hide();
    }

    void Start()
    {
        StartCoroutine(LoadXML());
    }

    public void Show()
    {
        screenShown = true;
        transform.position = new Vector3(0, 0, 0);
        container.SetActive(true);
    }

    public void Hide()
    {
        screenShown = false;
        container.SetActive(false);
        if (xmlLoaded)
        { 
            StopAllCoroutines();
            GetNewItem();
        }
    }

    IEnumerator LoadXML()
    {
        www = new WWW(xmlLink);
        yield return www;
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, parsing does not fetch external resources named in the XML.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(www.text);
        // All four arrays share this count and index. A node lacking any of the four child
        // elements makes SelectSingleNode return null, and the load stops there with xmlLoaded
        // still false.
        totalGamesToPromo = xmlDoc.SelectNodes("games/game").Count;
        marketIDs = new string[totalGamesToPromo];
        priorities = new string[totalGamesToPromo];
        imageLinks = new string[totalGamesToPromo];
        marketLinks = new string[totalGamesToPromo];
        int count = 0;
        foreach (XmlNode node in xmlDoc.SelectNodes("games/game"))
        {
            marketIDs[count] = node.SelectSingleNode("marketID").InnerText;
            priorities[count] = node.SelectSingleNode("priority").InnerText;
            imageLinks[count] = node.SelectSingleNode("image").InnerText;
            marketLinks[count] = node.SelectSingleNode("storeLink").InnerText;
            count++;
        }
        xmlLoaded = true;
        GetNewItem();
    }

    void GetNewItem()
    {
        Debug.Log("getNewItem");
        int rand = 0;
        List<int> availableIndex = new List<int>();
        hasPriority = false;
        int priority = 0;
        for (int i = 0; i < priorities.Length; i++)
        {
            // An entry with priority "0" is always chosen, and if several have it the last one
            // wins. Entries matching gameMarketID are left out only of the random pool.
            if (priorities [i] == "0")
            {        
                hasPriority = true;
                priority = i;
            }
            else if (marketIDs [i] != gameMarketID)
            {
                availableIndex.Add(i);
            }
            else
            {
                Debug.Log("foundSameID");
            }
        }
        if (!hasPriority)
        {
            // With an empty pool, Range(0, 0) returns 0, so entry 0 is used. With three available
            // entries, rand is 0, 1 or 2 and maps to that entry's array index.
            rand = UnityEngine.Random.Range(0, availableIndex.Count);
            currentPromo = availableIndex.Count > 0 ? availableIndex[rand] : rand;
        }
        else
        {
            currentPromo = priority;
        }
        imageLink = imageLinks[currentPromo];
        marketLink = marketLinks[currentPromo];
        iconLoaded = false;
        // The default sprite shows until the new image arrives, and iconLoaded being false also
        // turns off touch input.
        icon.GetComponent<SpriteRenderer>().sprite = defaulSprite;
        StartCoroutine(LoadIcon());
    }

    IEnumerator LoadIcon()
    {
        imageWWW = new WWW(imageLink);
        yield return imageWWW;
        Debug.Log("gotNewIcon");
        // This always cuts a 512 by 512 rectangle from the downloaded texture, at 100 pixels per
        // unit.
        Sprite spr = Sprite.Create(imageWWW.texture, new Rect(0, 0, 512, 512), new Vector2(0.512f, 0.512f), 100f);
        icon.GetComponent<SpriteRenderer>().sprite = spr;
        iconLoaded = true;
    }
	
    // Update is called once per frame
    void Update()
    {
        if (screenShown && iconLoaded)
        {
            CheckInput();
        }
    }

    void CheckInput()
    {
        // iconHit is recomputed every frame from the first touch, so the link opens only if the
        // touch ends while still over the promo icon.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (hit.transform.tag == "promoLink")
                {   
                    iconHit = true;
                }
                else
                {
                    iconHit = false;
                }
            }
            else
            {
                iconHit = false;
            }
            if (iconHit && touch.phase == TouchPhase.Ended)
            {
                DoPromoLink();
            } 
        }
        else
        {
            iconHit = false;
        }
    }

    void DoPromoLink()
    {
        if (xmlLoaded && iconLoaded)
        {
            Application.OpenURL(marketLinks[currentPromo]);
        }
        else
        {
            Application.OpenURL(defaulMarketLink);
        }
    }
}
