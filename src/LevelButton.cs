using UnityEngine;

public class LevelButton : MonoBehaviour
{
    GameObject stars;
    public GameObject[] star;
    // Use this for initialization
    void Start()
    {
    
    }
    /// <summary>
    /// Turns on every assigned star object; SetStarsInactive hides all of them again.
    /// </summary>
    public void SetStars()
    {
        for (int i=0; i<star.Length; i++)
        {
            star[i].SetActive(true);
        }
    }
    public void SetStarsInactive()
    {
        for (int i=0; i<star.Length; i++)
        {
            star[i].SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
    
    }
}
