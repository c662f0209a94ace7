/*
 * Character picker. The two button handlers keep characterNo between 1 and 3. Each frame, Update
 * shows only the matching entry of Characters, hides the arrow that cannot move further and
 * publishes the choice as Constants.selectedCharacter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerSelection : MonoBehaviour
{

    public GameObject[] Characters;
    int characterNo = 1;
    public GameObject leftBtn;
    public GameObject rightBtn;

    // Start is called before the first frame update
    void Start()
    {
        // Characters needs at least three entries, because indexes 0 to 2 are used.
        characterNo = 1;
        Characters[0].SetActive(true);
        Characters[1].SetActive(false);
        Characters[2].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Converted to 0-based, so the first character gives 0 and the third gives 2.
        Constants.selectedCharacter = characterNo - 1;
        if (characterNo == 1)
        {
            // The right arrow is not touched here; it keeps whatever the characterNo 2 case last
            // set, or its scene state if the choice never left 1.
            leftBtn.SetActive(false);
            Characters[0].SetActive(true);
            Characters[1].SetActive(false);
            Characters[2].SetActive(false);
        }
        if (characterNo == 2)
        {
            leftBtn.SetActive(true);
            rightBtn.SetActive(true);
            Characters[0].SetActive(false);
            Characters[1].SetActive(true);
            Characters[2].SetActive(false);
        }

        if (characterNo == 3)
        {
            rightBtn.SetActive(false);
            Characters[0].SetActive(false);
            Characters[1].SetActive(false);
            Characters[2].SetActive(true);
        }
    }

    public void leftBtnPressed()
    {
        if (characterNo > 1)
        {
            characterNo--;
        }
    }

    public void rightBtnPressed()
    {
        if (characterNo < 3)
        {
            characterNo++;
        }
    }


}
