/*
 * Flies a helicopter after the player, attacks the objects in Hudscript.inst.ElvesList or the
 * player when none remain, and handles being brought down. Update calls ScopeIsAnimal until the
 * third player collision sets isDestruction, then Destruction until isSuccess. A later hit on
 * layer 8 or 12 sets isSuccess, counts the kill in PlayerPrefs, drops the helicopter under gravity
 * and destroys it 10 seconds later. Damage to list entries goes through ElvesHP and DeductingLife,
 * which drain Hp and bar and trigger fire and explosion effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Helicopter : MonoBehaviour
{
    public GameObject jiedian;
    public ParticleSystem kaihuo;
    private bool isDestruction;
    private bool isSuccess;
    public GameObject texiao;
    public GameObject texiao1;
    public GameObject texiao2;
    public GameObject Player;
    HealthController hud;
    public GameObject Elvesobj;
    Ray ray;
    RaycastHit hit;
    float ctime = 0;
    int index = 0;
    /// <summary>
    /// Static reference to the first Helicopter to wake; later instances leave it unchanged.
    /// </summary>
    public static Helicopter helicopterinis = null;//单例
    //追逐使用变量的后面相反
    public float PositionFolowForce = 20;//跟随力度
    public float RotationFolowForce = 5;
    public float movementSpeed = 4;
    //绘制标记点
    Vector3 position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
    /// <summary>
    /// Range in which the helicopter attacks; ScopeIsAnimal also uses a literal 25 for its approach
    /// test.
    /// </summary>
    private float ScopeDistance = 25;
    private float ScopeJiaodu = 120;//直升机角度
    private void Awake()
    {
        if (helicopterinis == null)
        {
            helicopterinis = this;//单例
        }
    }
    // Use this for initialization/判断敌方体还是还是小兵
    void Start()
    {
        hud = FindObjectOfType<HealthController>();
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()//是否在击毁
    {
        if (!isDestruction)
        {
            ScopeIsAnimal();
        }
        else
        {
            if (!isSuccess)//放置发生机率攻击
            {
                Destruction();
            }
        }
    }
    void ScopeIsAnimal()
    {
        float distance = Vector3.Distance(transform.position, Player.transform.position);
        Vector3 forward = transform.rotation * Vector3.forward * 5;//玩家绘制射线
        Vector3 toPlayer = Player.transform.position - transform.position;//这里必须是敌人的位置减去角色的位置
        Debug.DrawLine(transform.position, forward, Color.red);//绘制射线
        Debug.DrawLine(transform.position, Player.transform.position, Color.green);//绘制射线连接直升机朝向玩家
        float jiaodu = Mathf.Acos(Vector3.Dot(forward.normalized, toPlayer.normalized)) * Mathf.Rad2Deg;
        // Beyond 25 units it flies toward the player's x and z at height 22. Within 25 it heads
        // straight at the player only when more than 10 away with the player at height 11 or
        // above; otherwise it levels out, keeping only its yaw.
        if (distance > 25)
        {
            transform.LookAt(new Vector3(Player.transform.position.x,22,Player.transform.position.z));
            this.transform.position += transform.forward * movementSpeed * Time.deltaTime;
        }
        else
        {
            if (distance > 10 && Player.transform.position.y >= 11)
            {
                transform.LookAt(new Vector3(Player.transform.position.x, Player.transform.position.y, Player.transform.position.z));
                this.transform.position += transform.forward * movementSpeed * Time.deltaTime; 
            }
            else
            {
                transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
            }
        }
        // Falling below height 10 snaps the helicopter back to 20.
        if (transform.position.y < 10)
        {
                transform.position = new Vector3(transform.position.x, 20, transform.position.z);
        }


        if (distance < ScopeDistance)
        {
            // Only the first non-null entry is attacked: ctime accumulates across frames and gives
            // it one hit every full second, then the method returns before the player can be
            // targeted.
            for (int i = 0; i < Hudscript.inst.ElvesList.Count; i++)
            {
                if (Hudscript.inst.ElvesList[i] != null)
                {
                    Elvesobj = Hudscript.inst.ElvesList[i];
                    ctime += Time.deltaTime;
                    if (ctime >= 1)
                    {
                        ctime = 0;
                        Debug.Log("--------------------");
                        ElvesHP(Hudscript.inst.ElvesList[i]);
                    }
                    return;
                }
            }
            // Elvesobj keeps the last target found, and Unity objects compare equal to null once
            // destroyed, so the player is fired at only when no live entry remains and that last
            // target is gone.
            if (Elvesobj == null)
            {
                Play();
                // A fresh UpHP is queued every frame in range, each dealing 1 point a second
                // later; the player's one second hit cooldown limits how many land.
                Invoke("UpHP", 1);
            }
        }
    }

    void Play()
    {
        kaihuo.Play();
    }
    void UpHP()
    {
        Player.GetComponent<HealthController>().HealthDeduct(1,string.Empty);
    }
    void ElvesHP(GameObject obj)
    {//ELV攻击小兵
        // Types 1 to 3 each drain their own bar; any other type takes no damage.
        if (obj.GetComponent<Elves>().ElvesType == 1)
        {//播放混动画
            DeductingLife(obj,1);
        }
        else if (obj.GetComponent<Elves>().ElvesType == 2)
        {
            DeductingLife(obj, 2);
        }
        else if (obj.GetComponent<Elves>().ElvesType == 3)
        {
            DeductingLife(obj, 3);
        }
    }
    IEnumerator ElvesExplosion(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(obj);
    }
    private void OnCollisionEnter(Collision collision)
    {//碰撞只能写脚本在这个挂载
        if (collision.gameObject.tag == "Player")
        {
            // Player collisions are counted: the first two show texiao and texiao1, the third sets
            // isDestruction and starts the descent.
            index++;
            if (index == 1)
            {
                texiao.SetActive(true);
            }
            if (index == 2)
            {
                texiao1.SetActive(true);
            }
           if (index == 3)//第一表面玩家探测到机枪
          {
                isDestruction = true;
            }
        }
        else if (collision.gameObject.layer == 8)//射击
        {
            //射击引发特效并且减少血量
            if (isDestruction && !isSuccess)
            {
                // isSuccess makes the kill happen once, and layer 8 or 12 hits only count after
                // the third player collision.
                isSuccess = true;
                transform.Rotate(0, 0, 0);//////
                texiao2.SetActive(true);
                particleDestroy();
                Destruction_1();
                //播放粒子
            }
        }
        else if (collision.gameObject.layer == 12)//引擎
        {
            if (isDestruction && !isSuccess)
            {
                isSuccess = true;
                transform.Rotate(0, 0, 0);
                texiao2.SetActive(true);
                //播放粒子
                particleDestroy();
                Destruction_1();
            }
        }
    }
    void Destruction()
    {
        //盘旋机炸毁**********
        float y=transform.position.y;
        // Descends 5 units per second with 2 degrees of yaw per frame, and stops once the next
        // step would reach 13 or lower.
        y -= 5 * Time.deltaTime;
        if (y > 13)
        {
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
            transform.Rotate(0, 2f, 0);////盘旋
        }
        else
        {
            transform.Rotate(0, 0, 0);///静止
        }
    }
    void particleDestroy()
    {
        //粒子播放完毕增加消灭直升机数量
        // The downed-helicopter count persists, and the object is removed 10 s later.
        PlayerPrefs.SetInt("FellingHelicopter", PlayerPrefs.GetInt("FellingHelicopter") + 1);
        Destroy(this.gameObject,10);
    }
    void Destruction_1()
    {
        //转动速度设置为0
        gameObject.GetComponent<Animator>().speed = 0;
        // With the animator frozen and gravity on, the Rigidbody drops the helicopter; Update no
        // longer moves it, since isSuccess is set.
        gameObject.GetComponent<Rigidbody>().useGravity = true;
        gameObject.GetComponent<Renderer>().material.color = Color.black;
    }
    void DeductingLife(GameObject obj,int intType)
    {//玩家直接消灭ELV,减少瑾衣然后爆炸
        obj.GetComponent<Elves>().Hp--;
        // Each hit removes 1 Hp and 1/30 of the bar, so a full bar empties after 30 hits; 1.0
        // becomes about 0.967 after one.
        float hp = 1.0f / 30;
        if (intType==1)
        {
            obj.GetComponent<Elves>().instance1.GetComponent<HpFollow>().imagebar.fillAmount = obj.GetComponent<Elves>().instance1.GetComponent<HpFollow>().imagebar.fillAmount - hp;//新算法
        }
        else if (intType == 2)
        {
            obj.GetComponent<Elves>().instance2.GetComponent<HpFollow>().imagebar.fillAmount = obj.GetComponent<Elves>().instance2.GetComponent<HpFollow>().imagebar.fillAmount - hp;//新算法
        }
        else if (intType == 3)
        {
            obj.GetComponent<Elves>().instance3.GetComponent<HpFollow>().imagebar.fillAmount = obj.GetComponent<Elves>().instance3.GetComponent<HpFollow>().imagebar.fillAmount - hp;//新算法
        }
        Debug.Log(HpFollow.hpFollowunis.imagebar.fillAmount + "HP");
        obj.GetComponent<Elves>().HitSystem.GetComponent<ParticleSystem>().Play(true);
        //播放触击粒子效果
        //当Hp小于10时候引发火焰效果
        if (obj.GetComponent<Elves>().Hp<=10)
        {
          
            // Hp at 10 or below shows the burning effect.
            obj.GetComponent<Elves>().CombustionSystem.gameObject.SetActive(true);//
    
        }
        if (obj.GetComponent<Elves>().Hp <= 0)//随机死亡固定格斗//引擎爆炸
        {
            // At 0 the explosion plays, the object is destroyed 0.5 seconds later, and the
            // PlayerPrefs key for that type is set to 0.
            obj.GetComponent<Elves>().ExplosionSystem.gameObject.SetActive(true);
            obj.GetComponent<Elves>().ExplosionSystem.GetComponent<ParticleSystem>().Play(true);
            StartCoroutine(ElvesExplosion(obj));   
            //数据表为0
            if (intType == 1)
            {
                PlayerPrefs.SetInt("AttackElves", 0);//设置为0
            }
            else if (intType == 2)
            {
                PlayerPrefs.SetInt("TreatmentElves", 0);//设置为0
            }
            else if (intType == 3)
            {
                PlayerPrefs.SetInt("IronManElves", 0);//设置为0
            }
        }
    }
}
