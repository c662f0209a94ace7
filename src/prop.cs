/*
 * A collision handler whose effect depends on this object's name. snacks and snacks_1 open
 * Hudscript's QuantaoPanel with opposite sets of entries, and IsSnacks switches the camera target
 * for two seconds. Any prop touched by a JQNPC-tagged object is destroyed. proins keeps the first
 * instance whose Start runs.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.CrossPlatformInput;

public class prop : MonoBehaviour
{
    public bool SnacksisOpen;
    private string Snacks = "snacks";

    private string IsSnacks = "IsSnacks";
    public static prop proins = null;
    // Start is called before the first frame update
    void Start()
    {
        if (proins == null)
        {
            proins = this;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter(Collision other)
    {
        // Each branch tests both the name and the tag, so a non-player hitting snacks falls
        // through to the JQNPC check.
        if (gameObject.name == Snacks && other.gameObject.tag == "Player")
        {
            Hudscript.inst.QuantaoPanel.SetActive(true);
            foreach (Transform photo in Hudscript.inst.QuantaoPanelContent.transform)
            {
                // Shows every child of QuantaoPanelContent except the one named 9; the snacks_1
                // branch below does the reverse.
                if (photo.gameObject.name == "9")
                {
                    photo.gameObject.SetActive(false);
                }
                else
                {
                    photo.gameObject.SetActive(true);
                }

            }
            Hudscript.quantaoID = 0;


            // SelectImage must hold at least nine entries; indexes 0 to 8 are hidden along with
            // the quantaoID reset.
            for (int i = 0; i < 9; i++)
            {
                Hudscript.inst.SelectImage[i].SetActive(false);
            }
        }
        else if (gameObject.name == "snacks_1" && other.gameObject.tag == "Player")
        {
            Hudscript.inst.QuantaoPanel.SetActive(true);
            foreach (Transform photo in Hudscript.inst.QuantaoPanelContent.transform)
            {
                if (photo.gameObject.name != "9")
                {
                    photo.gameObject.SetActive(false);
                }
                else
                {
                    photo.gameObject.SetActive(true);
                }

            }
            Hudscript.quantaoID = 0;

            for (int i = 0; i < 9; i++)
            {
                Hudscript.inst.SelectImage[i].SetActive(false);
            }
        }
        else if (gameObject.name == IsSnacks && other.gameObject.tag == "Player")
        {
            AbstractTargetFollower.inis.FindAndTargetPlayer(3);
            // Two seconds later, SwitchCamera targets 1 again.
            Invoke("SwitchCamera", 2);
        }
        else if (other.gameObject.tag == "JQNPC")
        {
            Destroy(gameObject);
        }

    }

    void SwitchCamera()
    {
        AbstractTargetFollower.inis.FindAndTargetPlayer(1);
    }
}
