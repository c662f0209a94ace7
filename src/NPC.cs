/*
 * Drives a scene character whose behavior depends on NpcType and IsSelling. Type 1 opens NPCPanel
 * when the player bumps into it. Type 2 replaces itself with a spawned NpcDeformed object whose ID
 * comes from this object's name, and type 3 raises the static IsIronManNpc flag. OnText and
 * Onfangqi are the panel's two answers: OnText spawns three copies of the Xiangzi/baoxiang prefab
 * and removes this object. HealthDeduct drains power, mirrors it on healthBar and, when power
 * reaches zero or below, sets the static flags before destroying the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPC : MonoBehaviour
{
    public GameObject NPCPanel;
    private GameObject xiangzi;

    /// <summary>
    /// Set by the first NPC whose Start runs; later instances leave it pointing at that first one.
    /// </summary>
    public static NPC Instance = null;
    private GameObject Player;

    public int NpcType;

    public bool IsSelling;

    public GameObject healthBar;
    //血量
    private float power = 1000;
    public GameObject Shou;
    private float total_power;

    public static bool IsIronManNpc = false;
    public static bool IsIronManNpcDeath = false;
    private GameObject DeformedObj;

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        Player = GameObject.FindGameObjectWithTag("Player");

        // The name overrides the Inspector value, so an object named NPC_Selling4 always behaves
        // as type 3.
        if (gameObject.name == "NPC_Selling4")
        {
            NpcType = 3;
        }

        // Kept as the full value so that HealthDeduct can show power as a 0–1 fraction.
        total_power = power;
    }

    void Update()
    {
        if (IsSelling)
        {
            if (NpcType == 2)
            {
                // Spawned at this object's position. Its NpcDeformed.ID must be set here, before
                // that component's Start runs, because Start chooses its route prefab from ID; any
                // name other than the three below leaves ID at 0.
                DeformedObj = Instantiate(Resources.Load<GameObject>("Enemy/Missile"));
                DeformedObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                DeformedObj.name = "NpcDeformed";

                if (gameObject.name == "NPC_Selling1")
                {
                    DeformedObj.GetComponent<NpcDeformed>().ID = 1;
                }
                else if (gameObject.name == "NPC_Selling2")
                {
                    DeformedObj.GetComponent<NpcDeformed>().ID = 2;
                }
                else if (gameObject.name == "NPC_Selling3")
                {
                    DeformedObj.GetComponent<NpcDeformed>().ID = 3;
                }

                // Destroy is deferred to the end of the frame, so this Update finishes but never
                // runs again, giving one spawn per object.
                Destroy(gameObject);

            }
            else if (NpcType == 3)
            {
                // Set every frame while selling; HealthDeduct clears it when power runs out.
                IsIronManNpc = true;
            }
        }


    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (NpcType == 1)
            {
                // Only type 1 reacts to touch; other types ignore the player here.
                NPCPanel.SetActive(true);
            }

        }

    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (NpcType == 1)
            {

            }
        }
    }
    /// <summary>
    /// 参与活动
    /// </summary>
    public void OnText()
    {
        NPCPanel.SetActive(false);
        // Each pass loads and spawns the prefab, then places it at the fixed point chosen by i.
        for (int i = 0; i < 3; i++)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("Xiangzi/baoxiang"));
            if (i == 0)
            {
                obj.transform.position = new Vector3(147.9f, 11, -285.35f);
            }
            else if (i == 1)
            {
                obj.transform.position = new Vector3(183.2f, 11, -179.6f);
            }
            else if (i == 2)
            {
                obj.transform.position = new Vector3(58.7f, 11, -259.6f);
            }
        }
        // The minimap call below still reaches its component, because Destroy only takes effect at
        // the end of the frame.
        Destroy(gameObject);
        GetComponent<bl_MiniMapItem>().DestroyItem(true);
    }

    public void Onfangqi()
    {
        NPCPanel.SetActive(false);
    }
    public void HealthDeduct(float damage, string r = "")
    {
        // Example: with total_power 1000, a hit of 250 leaves 750 and a fill of 0.75; a hit of
        // 1200 leaves -200, which the power <= 0 branch then handles.
        if (power == 0)
        {
            return;
        }
        power -= damage;
        // An Image bar shows the fraction as fillAmount; any other bar is scaled along x instead.
        if (healthBar.GetComponent<Image>() != null)
        {
            healthBar.GetComponent<Image>().fillAmount = power / total_power;
        }
        else
        {
            healthBar.transform.localScale = new Vector3(power / total_power, 1.0098f, 1.0098f);
        }

        if (power <= 0)
        {
            IsIronManNpcDeath = true;
            IsIronManNpc = false;
            Destroy(this.gameObject);
        }
        else
        {
            // Shou is spawned only for hits that leave power above 0.
            Instantiate(Shou, transform.position, Quaternion.identity);
        }
    }
}
