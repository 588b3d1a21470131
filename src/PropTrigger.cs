/*
 * Pickup that applies one effect, chosen by type, when the player touches it, then plays a sound
 * and destroys itself. The effects go through the PlayerControl, ScoreManager, TmpRecordMgr and
 * PlayPanel singletons. Tuning values for the magnet, invincibility, helper and nut amount are
 * serialized but hidden, and reached through properties.
 */
using UnityEngine;
using System.Collections;
using ZPStudio;
using System.Collections.Generic;

public class PropTrigger : MonoBehaviour
{
    public eProp type;
    public AudioClip soundEffect;
    
	/// <summary>
	/// Set after Destroy, which waits until the end of the frame, so a second trigger in the same
	/// frame does nothing.
	/// </summary>
	bool isDead;
    public GameObject StarAnim;
    public GameObject BianShen;

    [SerializeField, HideInInspector]
    float magnetTime;
    public float MagnetTime { get { return magnetTime; } set { magnetTime = value; } }

    [SerializeField, HideInInspector]
    float magneRadius;
    public float MagneRadius { get { return magneRadius; } set { magneRadius = value; } }
    [HideInInspector]
    [SerializeField]
    float playerGodTime;//玩家无敌时间
    public float PlayerGodTime { get { return playerGodTime; } set { playerGodTime = value; } }

    [SerializeField, HideInInspector]
    GameObject helperObj;
    public GameObject HelperObj { get { return helperObj; } set { helperObj = value; } }

    [SerializeField, HideInInspector]
    int addNutCount = 1;
    /// <summary>
    /// Each nut pickup adds one nut unless this is changed.
    /// </summary>
    public int AddNutCount { get { return addNutCount; } set { addNutCount = value; } }
    void Awake()
    {
       
    }

    public void OnTriggerEnter(Collider other)
    {
        // Only the player can collect it.
        if (other.gameObject != PlayerControl.self.gameObject || isDead)
            return;
        
		switch(type)
		{
		    case eProp.magnet:
                PlayerControl.self.MangetStart(magnetTime, magneRadius);
                PlayPanel.self.UpdateUI();
                break;
		    case eProp.heart:
				ScoreManager.self.Create(0, 3, 1);
				break;
		    // luckyCoin has no effect beyond the shared sound and destroy.
		    case eProp.luckyCoin:
			    break;
            case eProp.flight:      //飞翔冲刺
                PlayerControl.self.FlightEnable();
                break;
            case eProp.doughnut:    //甜甜圈，恢复生命值
                PlayerControl.self.OnHeal(100);
                break;
            case eProp.star:
                // The camera's Star object is shown only while TmpRecordMgr.Instance.Star is below
                // 3.
                if (TmpRecordMgr.Instance.Star < 3)
                {
                    CameraControl.self.Star.SetActive(true);
                }
                break;
            case eProp.nut:
                TmpRecordMgr.Instance.playerStat.NutCount += addNutCount;
                PlayPanel.self.UpdateUI();
                ScoreManager.self.CreateNut();
                break;
            case eProp.Chest:
                TmpRecordMgr.Instance.playerStat.Chest++;
				break;
            case eProp.hongbao:
                ScoreManager.self.Create(100, 1, 10);
                // The 100 coins go to currency through AddCurrency; unlike a coin pickup,
                // playerStat.Coin is not changed, and rewardNum counts these pickups.
                GameRecordUtil.AddCurrency(UICurrencyType.Coin, 100, UICurrencyType.None);
                PlayPanel.self.UpdateUI();
                TmpRecordMgr.Instance.rewardNum++;
                break;
            case eProp.玩家无敌:
                if (PlayerControl.self)
                {
                    PlayerControl.self.SetPlayerGod(playerGodTime);
                }
			    break;
            case eProp.触发助战角色:
                // helperObj must be assigned, since Instantiate throws on a null original.
                InitHelper();
                break;

		}

        NGUITools.PlaySound(soundEffect, GameRecordUtil.EffectVolumn);
		Destroy(gameObject);
        isDead = true;
    }

    IEnumerator showStar()
    {
        Vector3 AniPos = gameObject.transform.position;
        AniPos.z = AniPos.z - 10.0f;
        // The screen point (640, 360) is converted through the current NGUI camera, so the
        // animation appears at that point in UI space.
        Vector3 uiPos = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(640, 360, 0));
        Instantiate(StarAnim, uiPos, StarAnim.transform.rotation);
        yield return new WaitForSeconds(1.5f);
        // Destroys the prop 1.5 seconds later and leaves the spawned animation alive.
        Destroy(gameObject);
    }

    public void EnterAttackGuide()
    {
        GuideControl.Enter(GuideControl.GuideType.Attack);
    }

    public void show()
    {
        ScoreManager.self.Create(0, gameObject.transform.position);
        // Invoke finds the method by name, so renaming test breaks the hide that follows 0.1
        // seconds later.
        Invoke("test", 0.1f);
    }
    public void test()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 加载召唤助战
    /// </summary>
    private void InitHelper()
    {
        Transform player = PlayerControl.self.transform;
        // Spawns at the player's position and rotation; no reference to the helper is kept.
        Instantiate(helperObj, player.position, player.rotation);
    }

    void OnDrawGizmos()
    {
    }
}
