/*
 * At start, enables the parent button and removes this lock object when PlayerPrefs holds 1 for
 * the parent's name; otherwise disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
public class LockSkin : MonoBehaviour {
    public bool skin;
    public bool hat;
    float timer;

    public void Start()
    {

        if (skin)
        {

            // The key is Skin or Hat plus the parent object's name, so each button's name must
            // match its saved flag.
            if (PlayerPrefs.GetInt("Skin" + transform.parent.name) == 1)
            {
                transform.parent.GetComponent<Button>().enabled = true;
                Destroy(gameObject);
            }
            else
            {
                transform.parent.GetComponent<Button>().enabled = false;
            }
			
        }

        if (hat)
        {

            if (PlayerPrefs.GetInt("Hat" + transform.parent.name) == 1)
            {
                transform.parent.GetComponent<Button>().enabled = true;
                Destroy(gameObject);
            }
            else
            {
                transform.parent.GetComponent<Button>().enabled = false;
            }
        }
    }
	
}
