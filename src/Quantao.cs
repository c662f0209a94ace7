/*
 * Sets the Animator playback speed every frame from Constants.selectedCharacter and four
 * PlayerPrefs flags. Character 1 runs at 1.5 in the Grounded state and at 2 elsewhere. Character 2
 * runs at 1.5 when any flag is 1 and at 0.9 otherwise. Any other character changes speed only when
 * a flag is set, using 1 in Grounded and 2 elsewhere.
 */
using UnityEngine;

public class Quantao : MonoBehaviour
{
    public static Quantao Quantaoins = null;
    AnimatorStateInfo animatorInfo;
    private Animator m_Animator;
    // Start is called before the first frame update
    void Start()
    {
        if (Quantaoins == null)
        {
            Quantaoins = this;
        }

        m_Animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Constants.selectedCharacter == 1)
        {
            // Only the current state of layer 0 is checked.
            animatorInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
            if (animatorInfo.IsName("Grounded"))
            {
                m_Animator.speed = 1.5f;
            }
            else
            {
                m_Animator.speed = 2f;
            }

        }
        else if (Constants.selectedCharacter == 2)
        {
            animatorInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
            // GetInt returns 0 for a missing key, so unset flags count as off.
            if (PlayerPrefs.GetInt("QuantaoThunder") == 1 || PlayerPrefs.GetInt("Ultimate") == 1 || PlayerPrefs.GetInt("UltimateIndex") == 1 || PlayerPrefs.GetInt("3Ultimate") == 1)
            {
                m_Animator.speed = 1.5f;
            }
            else
            {
                m_Animator.speed = 0.9f;
            }
        }
        else
        {
            // With no flag set, the speed from the previous frame is left unchanged.
            if (PlayerPrefs.GetInt("QuantaoThunder") == 1 || PlayerPrefs.GetInt("Ultimate") == 1 || PlayerPrefs.GetInt("UltimateIndex") == 1 || PlayerPrefs.GetInt("3Ultimate") == 1)
            {
                animatorInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
                if (animatorInfo.IsName("Grounded"))
                {
                    m_Animator.speed = 1f;
                }
                else
                {
                    m_Animator.speed = 2f;
                }
            }
        }
    }
}
