/*
 * A pickup: when the player collides with it, it sets the player's ThirdPersonCharacter jump power
 * to 30, stores 30 under the JumpH PlayerPrefs key and destroys itself.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class Propwad : MonoBehaviour
    {
        private ThirdPersonCharacter m_Character;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }


        void OnCollisionEnter(Collision other)
        {
            if (other.gameObject.tag == "Player")
            {
                m_Character = other.gameObject.GetComponent<ThirdPersonCharacter>();
                m_Character.m_JumpPower = 30f;
                PlayerPrefs.SetFloat("JumpH", 30);
                Destroy(gameObject);
            }
        }
    }
}
