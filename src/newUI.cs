using UnityEngine;

public class newUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Show and hide simply switch this object's whole game object on or off.
    /// </summary>
    public void showUi()
    {
        gameObject.SetActive(true);
    }

    public void hideUi()
    {
        gameObject.SetActive(false);
    }
}
