/*
 * Runs the object that NPC spawns. Start picks one of three ObjPos route prefabs by ID,
 * instantiates it and copies the prefab's points into Runpos. While alive and within 30 units of
 * the player, Update walks toward the current route point and steps to the next point every 6
 * seconds. Once a trigger named MissilePos sets Isrun, it turns in place and spawns Enemy/daoadn
 * objects under daodaoPos until yanchi clears the flag. HealthDeduct drains power; at zero it
 * plays the death animation, spawns and registers an AttackElves object, records that in
 * PlayerPrefs and removes itself after 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class NpcDeformed : MonoBehaviour
{

    /// <summary>
    /// Must be 1, 2 or 3 before Start runs; any other value leaves levelDef unassigned.
    /// </summary>
    public int ID = 0;

    public GameObject daodaoPos;
    private GameObject Player;
    private float distance;
    private float time;
    private GameObject daodan;
    public GameObject healthBar;
    //血量
    private float power = 1000;
    private float total_power;
    public GameObject Shou;
    public int TypeNpc = 1;

    private Animator anim;

    /// <summary>
    /// Once true, Update does nothing, so the object stops moving and firing while the death
    /// animation plays.
    /// </summary>
    private bool IsDeath = false;

    public GameObject[] Runpos;

    // Start is called before the first frame update
    ObjPos levelDef;
    GameObject levelDefObj;
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        total_power = power;
        Debug.Log(ID);
        if (ID == 1)
        {
            levelDef = Resources.Load<GameObject>("Enemy/objPos").GetComponent<ObjPos>();
        }
        else if (ID == 2)
        {
            levelDef = Resources.Load<GameObject>("Enemy/objPos_1").GetComponent<ObjPos>();
        }
        else if (ID == 3)
        {
            levelDef = Resources.Load<GameObject>("Enemy/objPos_2").GetComponent<ObjPos>();
        }

        // Runpos is filled below from levelDef, the loaded prefab, not from this instantiated
        // copy.
        levelDefObj = Instantiate(levelDef.gameObject);

        // Runpos must be at least as long as ObjPospos, and Update reads indexes 0 to 4, so it
        // needs at least five entries.
        for (int i = 0; i < levelDef.ObjPospos.Length; i++)
        {
            Runpos[i] = levelDef.ObjPospos[i];
        }
    }

    // Update is called once per frame
    float TimePos = 0;
    float step;
    bool Isrun;
    /// <summary>
    /// Starts at 5, which Update first turns into 4; the route then runs 4, 3, 2, 1, 0 and wraps
    /// from 0 back to 4.
    /// </summary>
    int index = 5;
    int index_1 = 0;
    void Update()
    {
        if (TypeNpc == 1)
        {
            if (!IsDeath)
            {
                distance = Vector3.Distance(Player.transform.position, transform.position);
                if (distance < 30)
                {
                    // time grows on every frame the player is near, and grows again below while
                    // Isrun is set, so in that state it gains two frame times per frame.
                    time += Time.deltaTime;
                    TimePos += Time.deltaTime;

                    // Example: after 6 seconds near the player, index 4 becomes 3, the timer
                    // resets, and yanchi clears Isrun one second later.
                    if (TimePos >= 6)
                    {
                        if (index == 0)
                        {
                            index = 5;
                        }
                        if (index > 0)
                        {
                            index = index - 1;
                        }
                        TimePos = 0;
                        Invoke("yanchi", 1);
                    }
                    else
                    {
                        if (!Isrun)
                        {
                            // Moves 3 units per second straight along the facing that LookAt sets.
                            step = 3 * Time.deltaTime;
                            if (index == 5)
                            {
                                index = 4;
                            }
                            gameObject.transform.LookAt(Runpos[index].transform.position);
                            gameObject.transform.position += transform.forward * step;
                            anim.SetBool("Run", true);
                        }
                    }

                    if (Isrun)
                    {
                        RotateFollow(Player);
                        anim.SetBool("Run", false);
                        time += Time.deltaTime;
                        // Because time rises twice per frame here, a shot comes about every 2
                        // seconds of Isrun, or sooner if time had already built up while walking.
                        if (time >= 4)
                        {
                            daodan = Instantiate(Resources.Load<GameObject>("Enemy/daoadn"));
                            daodan.transform.parent = daodaoPos.transform;
                            // Parented and zeroed so the spawned object starts exactly at
                            // daodaoPos.
                            daodan.transform.localPosition = new Vector3(0, 0, 0);
                            time = 0;
                        }
                    }
                }
            }
        }
    }

    public void HealthDeduct(float damage, string r = "")
    {
        // Blocks hits after death, so the death branch below runs only once.
        if (power <= 0)
        {
            return;
        }
        power -= damage;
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
            IsDeath = true;
            anim.SetBool("Death", true);
            Hudscript.quantaoID = 999;
            GameObject obj = Instantiate(Resources.Load<GameObject>("Elves/AttackElves"));
            obj.transform.position = this.gameObject.transform.position;
            // The spawned object joins Hudscript's ElvesList, and the AttackElves key is set to 1
            // in PlayerPrefs, which keeps it across sessions.
            Hudscript.inst.ElvesList.Add(obj);
            PlayerPrefs.SetInt("AttackElves", 1);
            // The 3-second delay keeps the object in the scene while the Death animation runs.
            Destroy(gameObject, 3);
        }
        else
        {
            Instantiate(Shou, transform.position, Quaternion.identity);
        }
    }
    void RotateFollow(GameObject Player)
    {
        // Direction from the player to this object with the height removed, so the turn stays
        // horizontal; each call covers 30% of the remaining rotation.
        Vector3 moveDir = this.transform.position - Player.transform.position;
        moveDir.y = 0;
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(moveDir), 0.3f);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "MissilePos")
        {
            // Isrun stays set until the next 6-second step calls yanchi one second later.
            Isrun = true;
        }
    }
    void yanchi()
    {
        Isrun = false;
    }
}
