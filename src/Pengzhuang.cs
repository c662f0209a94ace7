/*
 * Removes this object and its minimap marker when the player touches it, but only once the
 * PlayerPrefs string "shijian" equals "1"; isbook is set true just before removal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;

public class Pengzhuang : MonoBehaviour
{
    public bool isbook = false;

    /// <summary>
    /// Holds the first instance whose Start runs.
    /// </summary>
    public static Pengzhuang ins = null;
    // Start is called before the first frame update
    void Start()
    {
        if (ins == null)
        {
            ins = this;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Any other stored value, including a missing key, leaves the object in place.
            if (PlayerPrefs.GetString("shijian") == "1")
            {
                isbook = true;
                GetComponent<bl_MiniMapItem>().DestroyItem(true);
                Destroy(gameObject);
            }
        }
    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {

        }
    }
}
