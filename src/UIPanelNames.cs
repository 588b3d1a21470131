/// <summary>
/// String constants naming UI panel objects for UIManager lookups such as GetPanel, ShowPanel,
/// HidePanel and Back2MainUI. Some callers pass the same names as literals instead, such as
/// "Role_Panel", "game_COMPLETE", "DieOver3Panel" and "PublicMenuPanel", so changing a value here
/// does not reach those calls.
/// </summary>
public class UIPanelNames {

    public const string LogoPanel = "LogoMAIN";

	public const string LoadPanel = "Panel_LOADING";

	public const string HelpPanel = "Panel_Help";

	public const string AboutPanel = "Panel_ABOUT";

	public const string RolePanel = "Role_Panel";

    /// <summary>
    /// Used by StrongerChoosePanel both to hide the mission panel and as the Back2MainUI target.
    /// </summary>
    public const string MissionPanel = "Panel_MISSION_New";

	public const string LevelLockPanel = "Panel_UNLOCK";

	public const string BoxPanel = "BoxOpenPanel";

	public const string DieUpdatePanel = "RoleupPanel";

    public const string DieOverPanel = "DieOverPanel";

    /// <summary>
    /// SuperGiftPanel finds this panel by its literal name and reads its DieOverPanel2 component.
    /// </summary>
    public const string DieOverPanel2 = "DieOver3Panel";    //第二个死亡界面

	public const string PublicMenuPanel = "PublicMenuPanel"; 

	public const string GameVideoPanel = "game_DeadVideo";

    public const string GameDemoTipPanel1 = "game_demo";

    public const string CompletePanel = "game_COMPLETE";

    public const string PausePanel = "game_PAUSE";

    public const string RunningPanel = "game_running";

	public const string StartPanel = "game_START";

    public const string BossPanel = "boss_UI";

	public const string PlayerUpdatePanel = "game_update";

    public const string GameBoxOpenPanel = "game_BoxOpen";
    public const string GameBoxOpenPanel2 = "game_BoxOpen2";

    public const string LoginRewardPanel = "Panel_Login";


    public const string SuggestPanel = "SuggestPanel";
    public const string DialogPanel = "DialogPanel";
    public const string RoleGiftPanel = "RoleGiftPanel";
    public const string HongBaoPanel = "hongbaoPanel";//2016/4/12 新年红包
    public const string RoleSelectPanel = "RoleSelectPanel";
    public const string BossDialoguePanel = "BossTalkPanel";
    public const string SureExitGamePanel = "SureExitTimePanel";
}
