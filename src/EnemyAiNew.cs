/*
 * Runs one of four enemy behaviours each frame, chosen by EnemyType, and also holds this enemy's
 * health and death. Type 1 walks at the player and blows up within 2 units. Type 2 closes to 20
 * units and plays an attack whose animation event calls NewEvent to spawn a bullet. Type 3 follows
 * the player, or rushes an object tagged Enemy and sets off its blast area beside it. Type 4
 * escorts the player, attacks when an Enemy is near, and self-destructs after 120 seconds.
 * HealthDeduct drives the bar and, on death, a timed coroutine chain and a flag-guarded tree enemy
 * spawn on Hudscript.inst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.AI;//导入命名空间
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// 创建（ 敌人类型1为自杀式自爆1米爆炸 
///  敌人类型2策划追踪子弹 
///  敌人类型3为坦克系统超近距离50米的跟踪玩家 
///  敌人类型4为最后的敌人大于20米子弹攻击，小于20米距离重新循环创建与爆炸
/// </summary>
public class EnemyAiNew : MonoBehaviour {
    /// <summary>
    /// Selects the branch Update runs: 1, 2, 3 or 4; any other value leaves the enemy standing
    /// still.
    /// </summary>
    public int EnemyType;//敌人类型
    GameObject Player;
    /// <summary>
    /// Forward speed in world units per second; every branch steps by transform.forward times this
    /// times Time.deltaTime.
    /// </summary>
    public int movementSpeed = 10;//移动速度
    /// <summary>
    /// Blast area holding an EnemyExplosion; EnemyEffect and CircleRange switch it on, and
    /// EnemyEffect reads its isTrigger to decide whether the player takes damage.
    /// </summary>
    public GameObject Collider;//爆炸区域
    public GameObject ExplosionEffect;//道具效果
    private NavMeshAgent _mNavMeshAgent = null;//导航
    /// <summary>
    /// True while the enemy still approaches; types 1 and 3 set it false once close enough and
    /// never back, so every later frame runs the explosion path instead.
    /// </summary>
    bool isMobile = true;//移动
    GameObject zidan;
    /// <summary>
    /// Set the first time a type 2 or 4 enemy attacks, so this instance adds its animation event
    /// only once; nothing clears it.
    /// </summary>
    bool IsAttack;
    private AnimatorStateInfo animatorInfo;
    AnimationEvent evt;
    /// <summary>
    /// Current health; total_power keeps the starting value from Start so the bar can show power /
    /// total_power.
    /// </summary>
    public float power = 800f;
    public GameObject healthBar;
    public GameObject bloodSplashEffect;
    public GameObject mouth;
    GameObject TrueEnemy;
    public GameObject TrueEnemyAttackSystem;
    public GameObject TreeEnemyObjMesh;
    float total_power;
    GameObject EnemyObj;
    GameObject TreeEnemyObj;
    private Animator anim;
    AnimationClip[] clips;
    AnimationClip clip;
    /// <summary>
    /// Seconds a type 4 enemy has run Update; at 120 it explodes and is destroyed.
    /// </summary>
    float AttackTime = 0;
    float distance;
    float ctime = 0;
    /// <summary>
    /// Counts the EnemyEffect runs that found the player inside the blast; only the first such run
    /// deals damage.
    /// </summary>
    int index = 0;
    void Start()
    {
        anim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player");
        // One event object is reused for every AddEvent call this enemy makes; only its function
        // name is set, in Update.
        evt = new AnimationEvent();//添加事件，不需要给物体添加方法作为参数
        total_power = power;
    }
    void Update()
    {
        if (EnemyType == 1)
        {//自杀式爆炸
            // After arrival this branch runs every frame and starts a new EnemyEffect each time;
            // the first run's EnemyDestroy removes the object after 3 seconds, which ends all of
            // them, and index keeps the player damage to one hit.
            if (!isMobile)
            {//爆炸
                Debug.Log("爆炸");
                StartCoroutine(EnemyEffect());
            }
            else
            {
                // Aims at the player's x, height 11 and z plus 1, then steps forward, so the enemy
                // heads toward that point rather than the player's own height.
                this.transform.LookAt(new Vector3(Player.transform.position.x, 11, Player.transform.position.z + 1));
                this.transform.position += transform.forward * movementSpeed * Time.deltaTime;
                distance = Vector3.Distance(transform.position, Player.transform.position);
                // Arrival within 2 units stops movement for good and sets the animator bool xiao.
                if (distance <= 2)
                {
                    Debug.Log("到达");
                    isMobile = false;
                    anim.SetBool("xiao", true);
                }
            }
        }
        if (EnemyType == 2)
        {//攻击子弹
        //射线检测面前有没有东西
            Ray ray = new Ray(transform.position, Player.transform.position - transform.position);
            RaycastHit hitInfo;
            // Only hitInfo.transform is read later: it is non-null when anything lies within 25
            // units along the line to the player, whatever it is, and null otherwise.
            Physics.Raycast(ray, out hitInfo, 25);
        
            Vector3 direction = Player.transform.position - transform.position;
            Debug.DrawRay(transform.position, direction, Color.green);
           
            // Nothing below runs once power is 0. Otherwise distance picks the step: at 30 units
            // the enemy walks with attackbool false, at 15 it stands and attacks if the ray hit,
            // and under 2 it also stops turning.
            distance = Vector3.Distance(transform.position, Player.transform.position);
            //绘制射线
            if (power > 0)
            {
                if (distance >= 2)
                {
                    this.transform.LookAt(new Vector3(Player.transform.position.x, 11, Player.transform.position.z + 1));
                }
                if (distance >= 20)
                {
                    anim.SetBool("attackbool", false);
                    this.transform.position += transform.forward * movementSpeed * Time.deltaTime;
                }
                else
                {
                     if (hitInfo.transform != null)
                    {
                        anim.SetBool("attackbool", true);//这是会如果这个前提设置不好会报错
                        // The event goes on the controller's first clip, whichever state that is,
                        // and names NewEvent as its handler. Each enemy adds it once.
                        clip = anim.runtimeAnimatorController.animationClips[0];
                        evt.functionName = "NewEvent";
                        if (!IsAttack)
                        {
                            IsAttack = true;
                            clip.AddEvent(evt);//将事件添加到每个动画选择文件中
                        }
                    }
                }               
            }
        
        }
        if (EnemyType == 3)
        {
            //10米攻击5米攻击射线强制朝向10米
            EnemyObj = GameObject.FindGameObjectWithTag("Enemy");
            if (EnemyObj!=null)
            {
                // Faces that target at height 11, so the forward step below closes on it.
                this.transform.LookAt(new Vector3(EnemyObj.transform.position.x, 11, EnemyObj.transform.position.z));
                // Measures the target's distance from the player, not from this enemy, so the rush
                // starts only when the target is within 5 units of the player.
                float AttackDistance = Vector3.Distance(Player.transform.position, EnemyObj.transform.position);
                if (isMobile)
                {
                    //新增阶段//当攻击距离小于5米并且锁定范围外
                    if (AttackDistance <= 5)
                    {
                        // Between 2 and 5 units the enemy runs at the target; once the target is
                        // under 2 units from the player, isMobile turns false and CircleRange runs
                        // on later frames.
                        if (AttackDistance >= 2)
                        {
                            anim.SetBool("runbool", true);
                            anim.SetBool("idlebool", false);
                            this.transform.position += transform.forward * movementSpeed * Time.deltaTime;
                        }
                        else
                        {
                            isMobile = false;
                        }
                    }
                    else
                    {
                        // Target farther than 5 units from the player: the particle system plays
                        // and the enemy turns away from the target to follow the player instead.
                        TrueEnemyAttackSystem.GetComponent<ParticleSystem>().Play(false);
                        this.transform.LookAt(new Vector3(Player.transform.position.x, 11, Player.transform.position.z));
                        distance = Vector3.Distance(transform.position, Player.transform.position);
                        // Example: at 12 units from the player it runs; at 6 it switches to idle
                        // and holds position.
                        if (distance >= 8)
                        {
                            anim.SetBool("runbool", true);
                            anim.SetBool("idlebool", false);
                            this.transform.position += transform.forward * movementSpeed * Time.deltaTime;
                        }
                        else
                        {
                            anim.SetBool("idlebool", true);
                            anim.SetBool("runbool", false);
                        }
                    }
                }
                else
                {//锁定范围内
                   //射线检测范围    
                    CircleRange();
                }
            }
            else
            {
              
                // With no Enemy-tagged object the enemy only follows the player, as in the branch
                // above.
                TrueEnemyAttackSystem.GetComponent<ParticleSystem>().Play(false);
                this.transform.LookAt(new Vector3(Player.transform.position.x, 11, Player.transform.position.z));
                distance = Vector3.Distance(transform.position, Player.transform.position);
                if (distance >= 8)
                {
                    anim.SetBool("runbool", true);
                    anim.SetBool("idlebool", false);
                    this.transform.position += transform.forward * movementSpeed * Time.deltaTime;
                }
                else
                {
                    anim.SetBool("idlebool", true);
                    anim.SetBool("runbool", false);
                }
            }
        }
        if (EnemyType == 4)
        {//20米之外发射子弹，在10米范围创建并爆炸
            // Destroy takes effect at the end of the frame, so the rest of this branch still runs
            // once on the frame the timer passes 120.
            AttackTime += Time.deltaTime;
            if (AttackTime >= 120)
            {
                // The explosion prefab is loaded from Resources/Effects and spawned at this
                // enemy's position and rotation, at unit scale.
                GameObject trueBullet = Instantiate(Resources.Load<GameObject>("Effects/NukeVerticalExplosionFire"),
            gameObject.transform.position, gameObject.transform.rotation);
                trueBullet.transform.localScale = new Vector3(1, 1, 1);
                Destroy(gameObject);
            }
            EnemyObj = GameObject.FindGameObjectWithTag("Enemy");
            if (EnemyObj != null)
            {
                //射线检测面前有没有东西
                Ray ray = new Ray(transform.position, EnemyObj.transform.position - transform.position);
                RaycastHit hitInfo;
                // The ray points at the Enemy-tagged object, up to 25 units; any hit allows the
                // attack below.
                Physics.Raycast(ray, out hitInfo, 25);
                //绘制射线
                Vector3 direction = EnemyObj.transform.position - transform.position;
                Debug.DrawRay(transform.position, direction, Color.green);
                // Faces a point 2 units along x and 1 along z from the player at height 11, so it
                // walks to a spot beside the player rather than into it.
                this.transform.LookAt(new Vector3(Player.transform.position.x + 2, 11, Player.transform.position.z + 1));
               float distance = Vector3.Distance(transform.position, Player.transform.position);
                // enemyDistance is target-to-player. Attacking needs this enemy within 8 units of
                // the player and the target within 4 of the player: 5 units away with the target 3
                // from the player attacks, but with the target 6 away it idles.
                float enemyDistance = Vector3.Distance(EnemyObj.transform.position, Player.transform.position);
                if (distance >= 8)
                {
                    this.transform.position += transform.forward * movementSpeed * Time.deltaTime;
                    anim.SetBool("runbool", true);
                    anim.SetBool("idlebool", false);
                }
                else if(enemyDistance <= 4)
                {
                    if (hitInfo.transform != null)
                    {
                        anim.SetBool("attackbool",true);
                        // Same one-time event setup as type 2, so type 4 bullets also come from
                        // NewEvent.
                        clip = anim.runtimeAnimatorController.animationClips[0];
                        evt.functionName = "NewEvent";
                        if (!IsAttack)
                        {
                            IsAttack = true;
                            clip.AddEvent(evt);//将事件添加到每个动画选择文件中
                        }
                    }
                }
                else
                {
                    anim.SetBool("idlebool", true);
                    anim.SetBool("runbool", false);
                }
            }
            else
            {
                // No target: attacking stops and the enemy keeps within 8 units of the player.
                anim.SetBool("attackbool", false);
                this.transform.LookAt(new Vector3(Player.transform.position.x+2, 11, Player.transform.position.z));
                float distance = Vector3.Distance(transform.position, Player.transform.position);
                if (distance >= 8)
                {
                    anim.SetBool("runbool", true);
                    anim.SetBool("idlebool", false);
                    this.transform.position += transform.forward * movementSpeed * Time.deltaTime;
                }
                else
                {
                    anim.SetBool("idlebool", true);
                    anim.SetBool("runbool", false);
                }
            }
        }
    }
    /// <summary>
    /// Animation event handler; only the string end spawns a TrueBullet from Resources/Enemy, 1
    /// unit along x and 5 up from this enemy, with zero rotation.
    /// </summary>
    public void NewEvent(string str)
    {//删除动画Bool值必须加
        if (str == "end")
        {
            zidan = Instantiate(Resources.Load<GameObject>("Enemy/TrueBullet"));
            //位置设置为敌人位置并且是头部位置

            zidan.transform.position = new Vector3(transform.position.x + 1, transform.position.y+5, transform.position.z);//+四分之三身长
            zidan.transform.localEulerAngles = new Vector3(0, 0, 0);//强制朝向射击子弹不同朝向和平敌人区别处理*****
            // Type 4 bullets take the name Zibaozidan; bullets from other types keep Unity's
            // default clone name.
            if (EnemyType == 4)
            {
                zidan.name = "Zibaozidan";
            }
        }
    }

    /// <summary>
    /// Schedules the 3 second EnemyDestroy before waiting, so destruction is timed from the start.
    /// After 2 seconds it plays da, turns on the blast area and effect, and deals 49 to the player
    /// if the blast area has flagged the player inside; that leaves 1 second before the object
    /// goes.
    /// </summary>
    IEnumerator EnemyEffect()
    {//行走前隔2秒爆炸前隔2秒爆炸区域出现，爆炸区域中心1米爆炸10米范围血量减少50生命开始倒计时
        StartCoroutine("EnemyDestroy");//需要放在这里.启动自动销毁当前对象
        yield return new WaitForSeconds(2);
        anim.SetBool("da",true);
        Collider.SetActive(true);//开启等待效果必须是在爆炸之前，不然当爆炸之前消失的
        ExplosionEffect.SetActive(true);
        // isTrigger is set by the blast area's OnTriggerStay and never cleared there, so once the
        // player has touched it the flag stays true.
        if (Collider.GetComponent<EnemyExplosion>().isTrigger)
        {
            index++;
            if (index == 1)
            {
                Player.GetComponent<HealthController>().HealthDeduct(49, string.Empty);//爆炸前必须判断是否在内部
            }
            
        }
    }
    IEnumerator EnemyDestroy()
    {//秒血量归0爆炸
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Ignores hits once power is exactly 0, which the death path below forces, so damage after
    /// death does nothing.
    /// </summary>
    public void HealthDeduct(float damage, string r = "")
    {//减少血量并且传播血迹
        if (power == 0)
        {
            return;
        }
        power -= damage;
        // Every accepted hit spawns a blood splash at mouth, the killing one included.
        bloodsplatter();
        // The bar is either a UI Image, whose fill is set, or a plain object scaled on x only.
        // Example: power 800 taking 150 gives 650 / 800 = 0.8125.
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
            healthBar.SetActive(false);
            Hudscript.TrueDie++;
            anim.SetBool("deathbool", true);
            //AI死亡的时候触发树敌切换
            int a = UnityEngine.Random.Range(0, 2);//0毒伤 树敌
            //这两个if语句是让后来者不再出现
            //继续判断如果没有此敌人然后出生这个敌人


            if (Hudscript.inst.TreeAttackBool)//避免后来者重复创建
            {//如果是树敌的话让他不再创建
                // a starts as 0 or 1 from Random.Range(0, 2). If the attack tree enemy already
                // exists the explosion one is forced, otherwise if the explosion one exists the
                // attack one is forced; with both flags set nothing spawns.
                a = 1;
            }
            else if (Hudscript.inst.TreeExplosion)
            {
                a = 0;
            }
          
            // Example: with neither flag set and a = 1, TreeEnemyExplosion spawns and
            // TreeExplosion turns true; the next death forces a = 0 and spawns TreeEnemyAttack.
            if (a == 0)
            {//创建之前如果有没有这个敌人然后创建//每一个特殊敌人出现时死亡后赋值为bool值

                if (!Hudscript.inst.TreeAttackBool)//避免后来者重复创建
                {
                    TrueEnemy = Instantiate(Resources.Load<GameObject>("Enemy/TreeEnemyAttack"));
                    // Spawns 2 units along x from the dying enemy, at fixed height 10.56 with zero
                    // rotation.
                    TrueEnemy.transform.position = new Vector3(transform.position.x + 2, 10.56f, transform.position.z);
                    TrueEnemy.transform.localEulerAngles = new Vector3(0, 0, 0);
                    Hudscript.inst.TreeAttackBool = true;
                }
            }
            else if (a == 1)
            {
                if (!Hudscript.inst.TreeExplosion)//避免后来者重复创建
                {
                    TrueEnemy = Instantiate(Resources.Load<GameObject>("Enemy/TreeEnemyExplosion"));
                    TrueEnemy.transform.position = new Vector3(transform.position.x + 2, 10.56f, transform.position.z);
                    TrueEnemy.transform.localEulerAngles = new Vector3(0, 0, 0);
                    Hudscript.inst.TreeExplosion = true;
                }
            }
            Hudscript.TrueDie = 0;
            // Forcing power to 0 arms the guard at the top, so this death block runs once even
            // after a hit that overshoots.
            power = 0;
            // Removes this enemy's minimap marker; this GameObject must carry a bl_MiniMapItem.
            this.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            // Death chain: at 1 second the attack particle object turns on, at 2 seconds the mesh
            // goes black, at 5 seconds the enemy is destroyed, all counted from this call.
            StartCoroutine("EnemyTrueEffect");
        }
  
    }
    IEnumerator EnemyTrueEffect()
    {//如果是bool值tree复合死亡关闭小地图死亡触发效果

        StartCoroutine("EnemyTrueMashEffect");//死亡之前
        yield return new WaitForSeconds(1);
        TrueEnemyAttackSystem.SetActive(true);
        
    }
    IEnumerator EnemyTrueMashEffect()
    {//2秒变黑
        StartCoroutine("EnemyTrueDestroy");
        yield return new WaitForSeconds(2);
        // Reading Renderer.material gives this renderer its own material copy, so only this enemy
        // turns black.
        TreeEnemyObjMesh.GetComponent<Renderer>().material.color = Color.black;
       
    }

    IEnumerator EnemyTrueDestroy()
    {//5秒消失
        yield return new WaitForSeconds(5);
        Destroy(this.gameObject);//让他消失
    }

    public void bloodsplatter()
    {//血量减少的传播描述为敌人头部
        // The template's scale is set before cloning, so the splash spawns at scale 2 at the mouth
        // position.
        bloodSplashEffect.transform.localScale = new Vector3(2, 2, 2);
        Instantiate(bloodSplashEffect, mouth.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Called every frame once a type 3 enemy has stopped; each call queues AttackEnemy 0.5 seconds
    /// later.
    /// </summary>
    public void CircleRange()
    {//开启爆炸区域然后销毁
        Collider.SetActive(true);
        TrueEnemyAttackSystem.SetActive(true);
        this.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
        Invoke("AttackEnemy",0.5f);
    }
    void AttackEnemy()
    {
        // Clearing TreeExplosion lets a later death spawn TreeEnemyExplosion again.
        Hudscript.inst.TreeExplosion = false;
        Destroy(this.gameObject);//让他消失
    }
}
