/*
 * Tutorial demo panel. The static self is set at Awake. The two image methods set a fixed sprite
 * on the throw and attack icons. Each input handler acts only while a guide step is active: it
 * performs the player action, then ends the step.
 */
using UnityEngine;
using ZPStudio;

public class DemoPanel : MonoBehaviour  {

    public UISprite throwSprite;
    public static DemoPanel self;
    public GameObject guideObj;
    public UISprite attackImage;
    private void Awake()
    {
        self = this;
    }
    public void UpdateAttackImage()
    {
        int roleId = GameRecordUtil.GetInt("RoleID");
        if (TSingleton<TmpRecordMgr>.Instance.ChangeRoleId != -1)
        {
            roleId = TSingleton<TmpRecordMgr>.Instance.ChangeRoleId;
        }
        WDebug.WLog("throwSprite");
        WDebug.WLog(throwSprite == null);
        throwSprite.spriteName = "榛果";
        throwSprite.MakePixelPerfect();
    }

    public void ChangeAttackImage()
    {
        int roleId = GameRecordUtil.GetInt("RoleID");
        if (TSingleton<TmpRecordMgr>.Instance.ChangeRoleId != -1)
        {
            roleId = TSingleton<TmpRecordMgr>.Instance.ChangeRoleId;
        }
        WDebug.WLog("attackImage");
        WDebug.WLog(attackImage == null);
        attackImage.spriteName = "榛果";
        attackImage.MakePixelPerfect();
    }
    /// <summary>
    /// True while either a GuideControl demo or a GuideJumpHit guide is active.
    /// </summary>
    public static bool isInDemo() {
        return (null != GuideControl.GetInDemoControl() || null != GuideJumpHit.self);
    }

	public void onRight ()
	{
		if (null != GuideControl.GetInDemoControl ()) {
			// Setting speed to 1 starts the player moving before the guide step closes.
			PlayerControl.self.speed = 1;
			GuideControl.Leave ();
		}
	}
	
	public void onJump ()
	{
		if (null != GuideControl.GetInDemoControl ()) {
            // Queues a jump through wantedJumpTime; both guide types accept the jump.
            PlayerControl.self.wantedJumpTime = 0.1f;
			GuideControl.Leave ();
		} else if (null != GuideJumpHit.self) {
            PlayerControl.self.wantedJumpTime = 0.1f;
			GuideJumpHit.self.Close ();
		}
	}
	
	public void onThrow ()
	{
		if (null != GuideControl.GetInDemoControl ()) {
			PlayerControl.self.ApplyThrow ();
			GuideControl.Leave ();
		}
	}
	public void onAttackBoss() {
		if(null != GuideControl.GetInDemoControl()) {
			GuideControl.Leave();
            // Restores normal time scale when the boss-attack guide step ends.
            Time.timeScale = 1;
		}
	}
	
	public void onOK ()
	{
	}
}
