using UnityEngine;

public class ExitIcons : MonoBehaviour
{
    public Sprite[] iconSprites;
    public string[] links;
    int currentRand;
    // Use this for initialization
    void Start()
    {

    }
	
    // Update is called once per frame
    void Update()
    {
		
    }
    /// <summary>
    /// Returns the link of the last picked sprite. The links array is indexed in step with
    /// iconSprites, so it must be at least as long.
    /// </summary>
    public string GetLinkString()
    {
        return links[currentRand];
    }
	
    public void GenNewSprite()
    {
        // Integer Range excludes the upper bound, so the index stays inside iconSprites.
        currentRand = Random.Range(0, iconSprites.Length);
        GetComponent<SpriteRenderer>().sprite = iconSprites[currentRand];
    }
}
