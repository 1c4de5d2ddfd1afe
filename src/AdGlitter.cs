/*
 * Scatters copies of the Glitter prefab around this object each time DoEffect is called:
 * glitterCount of them, each offset by up to spread on x and y and placed one unit lower on z.
 */
using UnityEngine;

public class AdGlitter : MonoBehaviour
{
    public int glitterCount = 3;
    public float spread = 0.5f;

    public void DoEffect()
    {
        // Each glitter twinkles once and removes itself (canDestroy).
        for (int i = 0; i < glitterCount; i++)
        {
            GameObject glitter = Instantiate(Resources.Load("Glitter")) as GameObject;
            glitter.transform.position = transform.position + new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), -1);
            glitter.GetComponent<Glitter>().canDestroy = true;
        }
    }
}
