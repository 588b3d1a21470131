/*
 * Character-select menu bar. It shows the diamond and coin balances, offers video rewards for each
 * currency, and routes to the mission panel, the box opening panel or back to the opening scene.
 * Balances refresh on each enable and whenever UpdateCurrencyCount is called from outside.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZPStudio;

public class PublicMenuPanel : MonoBehaviour
{
    public static PublicMenuPanel self;
    public GoodsShow ShowCurrency;
    public UILabel startLabel;
    public UIButton BtnTeQuan;

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        if (startLabel != null)
        {
            // The label is chosen from isOverNext each time the menu is enabled.
            startLabel.text = TSingleton<TmpRecordMgr>.Instance.isOverNext ? "继续闯关" : "Start Game";
        }
        UpdateCurrencyCount();
    }

    public void UpdateCurrencyCount()
    {
        ShowCurrency.Diamond.text = "" + GameRecordUtil.GetCurrency(UICurrencyType.Diamond);
        ShowCurrency.Coin.text = "" + GameRecordUtil.GetCurrency(UICurrencyType.Coin);
    }

    public void ClickBuyCoin()
    {
        UIManager.instance.PlayVideoGetCurrecy(VideoPosition.选人界面增加货币, UICurrencyType.Coin, 1000);
    }

    public void ClickBuyDiam()
    {
        UIManager.instance.PlayVideoGetCurrecy(VideoPosition.选人界面增加货币, UICurrencyType.Diamond, 10);
    }

    public void OnBack()
    {
        musicManager.self.onClickBtn();
        this.gameObject.SetActive(false);
        UIManager.instance.HidePanel("Role_Panel");
        // The async load of opening starts before the loading panel is shown. The panel then
        // receives that operation together with the LogoMAIN and opening names.
        AsyncOperation gameAO = Application.LoadLevelAsync("opening");
        GameObject  loadObj = UIManager.instance.ShowPanel("Panel_LOADING", 500, true);
        loadObj.GetComponent<LoadingPanel>().setNextPanel(gameAO, "LogoMAIN", false, "opening");
    }
    public void OnAction()
    {
        musicManager.self.onClickBtn();
    }

    public void OnBoxOpen()
    {
        WDebug.WLog("开宝箱！！！");
        UIManager.instance.ShowPanel("BoxOpenPanel", 400, true);
        musicManager.self.onClickBtn();
    }

    public void StartGame()
    {
        musicManager.self.onClickBtn();
        // If the saved RoleID is not open, role 1 is selected before the mission panel is shown.
        if (!GameRecordUtil.IsRoleOpen(GameRecordUtil.GetInt("RoleID")))
        {
            RoleRelatePanel.self.ChangeCurRoleById(1);
        }
        UIManager.instance.ShowPanel("Panel_MISSION_New", 0, true);
        UIManager.instance.HidePanel("PublicMenuPanel");
        UIManager.instance.HidePanel("Role_Panel");
    }

    int GetRandomRole()
    {
        bool isGetIndex = true;
        while (isGetIndex)
        {
            // Random.Range with ints excludes its upper bound, giving ids 1 to Roles.Count. The
            // loop keeps drawing until it hits an open role.
            int roleId = Random.Range(1, RoleCreator.Instance.Roles.Count + 1);
            if (GameRecordUtil.IsRoleOpen(roleId))
            {
                MonoBehaviour.print("get index!!!  " + roleId);
                return roleId;
            }
        }
        return 1;
    }
}
