using UnityEngine;
using UnityEngine.UI;

public class SpecialAttackLoading : MonoBehaviour
{
    public Image loadingCover;
    Hudscript hud;
    // Start is called before the first frame update
    void Start()
    {
        hud = FindObjectOfType<Hudscript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (loadingCover.fillAmount > 0 && !hud.specialAttackPressed)
        {
            // The cover drains by 0.001 per frame, so a full drain depends on frame rate and takes
            // about 17 seconds at 60 fps.
            loadingCover.fillAmount -= 0.001f;
        }
        else {
            loadingCover.gameObject.SetActive(false);
            loadingCover.fillAmount = 1;
        }

        // On a press the else branch has just reset the fill to 1, so the cover reappears full.
        // Clearing the flag lets it drain next frame.
        if (hud.specialAttackPressed)
        {
            loadingCover.gameObject.SetActive(true);
            hud.specialAttackPressed = false;
        }
    }
}
