/*
 * Tracks health for either the player or an enemy and turns damage into bar updates, blood effects
 * and a single death sequence. HealthDeduct is the entry point: it accepts a hit only while isHit
 * is true, applies armor or fire-tick rules by source, updates the bar, then blocks hits for one
 * second until DisableIsHit. On death an enemy pays its reward and starts Gap, which counts the
 * kill and may complete the level; the player starts PlayerGap, which fails the level.
 * Constants.levelComplete is shared by both paths so only one ending fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.AI;

public class HealthController : MonoBehaviour
{
    public GameObject playerMouth;//玩家嘴巴
    float total_power;//健康值（敌人和玩家）
    /// <summary>
    /// Starting health; Start copies it to total_power, the denominator of the enemy bar fraction.
    /// </summary>
    public float power = 15f;//初始化健康值（敌人和玩家）
    public GameObject healthBar;//敌人血量显示UI
    public int reward;//奖励
    public bool isPlayer;//玩家
    public bool isDead;//死神降临
    public GameObject powerUpEffect;//健康特效
    public GameObject bloodStain;//血痕
    public AudioSource deathSound;//死亡音效
    public AudioSource powerUpSound;//健康音效
    Hudscript hud;//ui界面以及玩家关卡任务信息接口
    Animator anim;

    public GameObject HPobj;
    private int durableIndex;
    /// <summary>
    /// Hit gate: false for one second after each accepted hit, so damage arriving in that window is
    /// dropped.
    /// </summary>
    public bool isHit = true;//是否受伤
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();//获取动画
        hud = FindObjectOfType<Hudscript>();//获取玩家界面
        total_power = power;
    }

    // Update is called once per frame
    void Update()
    {
    }
    IEnumerator BloodGap()
    {//血痕延时销毁
        yield return new WaitForSeconds(0.5f);
        bloodStain.SetActive(false);
    }
    /// <summary>
    /// Hides gameplay and control UI at once and marks the level ended, then shows the failure
    /// screen 3 seconds later.
    /// </summary>
    IEnumerator PlayerGap()
    {//计时器任务页面失败调度
        hud.gameplayUI.SetActive(false);
        hud.controlFreakUI.SetActive(false);
        hud.isLevelEnd = true;
        yield return new WaitForSeconds(3);
        hud.LevelFailed();//调用获取气象站游戏失败页面
    }
    IEnumerator Gap()
    {//释放敌人自动销毁和过关判断
        Constants.enemiesKilled++;
        yield return new WaitForSeconds(3);
        // The level completes only when the kill count equals the total, checked 3 s after the
        // kill, and only once. Escape levels never complete here.
        if (Constants.enemiesKilled == Constants.totalEnemies && !Constants.isEscapeLevel && !Constants.levelComplete)
        {//判断只有杀戮模式时才添加奖励
            Constants.levelComplete = true;
            hud.isLevelEnd = true;
            hud.reward += hud.levelReward;
            hud.LevelComplete();//过关
        }
        // The enemy is destroyed after the check, whether or not the level completed.
        Destroy(this.gameObject);//自动销毁
    }
    void continuedHP()
    {
        isHit = true;
      HealthDeduct(2.0f, "Enemy");
    }
    public void HealthDeduct(float damage, string r = "")
    {
        if (isHit)
        {
            // With a fire upgrade, "Enemy" damage ticks another 2 every second until power reaches
            // 0; a new hit restarts the one chain. continuedHP sets isHit itself, so the ticks pass
            // the cooldown.
            if (r == "Enemy")//敌人受伤
            {
               
                power -= damage;

                if (PlayerPrefs.GetInt("QuantaoFire") == 1|| PlayerPrefs.GetInt("Ultimate") == 1|| PlayerPrefs.GetInt("UltimateIndex")==1)
                {
                    if (power > 0)
                    {
                        CancelInvoke("continuedHP");
                        Invoke("continuedHP", 1.0f);
                    }
                }
            }
            else if (this.gameObject.tag == "Player")//玩家受伤
            {
                // Any of these flags halves player damage, and each such hit adds 1 to the shared
                // hujiaIndex shown out of 150; a 10-point hit costs 5 power.
                if (PlayerPrefs.GetInt("QuantaoArmor") == 1 || PlayerPrefs.GetInt("Ultimate") == 1 || PlayerPrefs.GetInt("UltimateIndex")==1 || PlayerPrefs.GetInt("3Ultimate")==1)
                {
                    Hudscript.hujiaIndex ++;
                    Hudscript.inst.durableNumberPanel.SetActive(true);
                    Hudscript.inst.durableNumberText.text = Hudscript.hujiaIndex.ToString()+"/150";
                    // Only the QuantaoArmor flag wears out: at 150 hits the armor is removed and
                    // the counter and panel reset, while the other flags keep halving.
                    if (Hudscript.hujiaIndex>=150 && PlayerPrefs.GetInt("QuantaoArmor") == 1)
                    {
                        Hudscript.inst.quantaoDestroy();
                        Hudscript.hujiaIndex = 0;
                        Hudscript.inst.durableNumberPanel.SetActive(false);
                    }
                    damage *= 0.5f;
                    power -= damage;
                }
                else
                {
                    power -= damage;                    
                }
            }
            else
            {
                power -= damage;
            }

            //判断0法再执行操作
            if (power < 0)
            {
                // Clamped so the bar never shows a negative fraction and the death check below
                // sees 0.
                power = 0;
            }

            if (!isPlayer)//不是玩家
            {
                // Non-player objects need an EnemyAI component, since its bloodsplatter is called
                // on every hit.
                GetComponent<EnemyAI>().bloodsplatter();//AI方位敌人血迹
                if (healthBar.GetComponent<Image>()!=null)
                {
                    healthBar.GetComponent<Image>().fillAmount = power / total_power;//小怪血量初始化
                }
                else
                {
                    healthBar.transform.localScale = new Vector3(power / total_power, 1.0098f, 1.0098f);//小怪血量初始化
                }
                
            }
            else//玩家
            {
                hud.UpdateHealthBar(power);//玩家当前Ui的血量初始化
                Instantiate(bloodStain, playerMouth.transform.position,playerMouth.transform.rotation);//敌人位置直接复制物体
            }
            isHit = false;
            anim.SetBool("isGettingHit", true);
            Invoke("DisableIsHit", 1);

            // isDead makes this block run once; later hits leave power clamped at 0 and skip it.
            if (power <= 0 && !isDead)
            {
                isDead = true;
                if (r == "Enemy")
                {//敌人死亡记录击杀人数
                    // DeadEnemy counts only kills whose final damage was tagged Enemy.
                    PlayerPrefs.SetInt("DeadEnemy", PlayerPrefs.GetInt("DeadEnemy") + 1);
                }
                anim.SetBool("isDead", true);
                if (GetComponent<bl_MiniMapItem>())
                {
                    GetComponent<bl_MiniMapItem>().DestroyItem(true);//消除敌人标记
                }
                if (GetComponent<EnemyAI>())//敌人死亡时候0直接与数据表相连
                {
                    // Coins persist through GameData at once and the HUD shows the new total;
                    // hud.reward below adds the same reward to the level tally separately.
                    GameData.SetRewardCoin(GameData.GetRewardCoin()+reward);

                    hud.rewardText.text = GameData.GetRewardCoin().ToString();
                    GetComponent<EnemyAI>().enabled = false;
                }
                if (GetComponent<NavMeshAgent>())
                {
                    GetComponent<NavMeshAgent>().Stop();//停止
                }
                deathSound.Play();//播放死亡音效

                // Setting levelComplete first keeps a pending Gap from completing the level after
                // the player has died, and keeps this path from running twice.
                if (isPlayer && !Constants.levelComplete)
                {//游戏失败程序
                    Constants.levelComplete = true;//可以理解为判断是否已经过关级关卡未结束
                    StartCoroutine(PlayerGap());//开启失败后奖励系统
                }
                else if (!isPlayer)
                {
                    hud.reward += reward;//直接加结算
                    healthBar.SetActive(false);
                    StartCoroutine(Gap());//计时器后过关
                }
            }
        }
    }

    public void DisableIsHit()
    {
        anim.SetBool("isGettingHit", false);
        isHit = true;
    }
}
