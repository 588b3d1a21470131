/*
 * Coin pickup that awards coin currency and score when the player touches it, then plays a sound,
 * refreshes the play panel and destroys itself. Its type sets both the ScoreManager.Create
 * arguments and the coin amount, while score is added on its own. After OnMagnet sets the flag,
 * Update pulls the coin toward the player every frame.
 */
using UnityEngine;

public class CoinControl : MonoBehaviour
{
    [Header("金币音效")]
    public AudioClip soundEffect;
    [Header("金币类型")]
	public eCoinType type;
	public int score;
	bool isDeleted;
	bool isMaget;
    float moveSpeed = 50.0f;
    Vector3 startPosition;
    [Header("大金币生成特效数量")]
    public int effectCount;

    void Awake()
    {
        gameObject.layer = Layer.coinIndex;
        // Saved so ResetState can put the coin back where it started.
        startPosition = transform.position;
    }

    void Update()
    {
        if (isMaget)
        {
            // At moveSpeed 50 and 60 frames per second the coin closes about 0.83 units per frame
            // and stops exactly on the player.
            transform.position = Vector3.MoveTowards(transform.position, PlayerControl.self.transform.position, Time.deltaTime * moveSpeed);
        }
    }

	public void OnTriggerEnter(Collider other)
	{
        if (null == ScoreManager.self) return;
		// isDeleted blocks a second award, because Destroy only takes effect at the end of the
		// frame.
		if (other.gameObject != PlayerControl.self.gameObject || isDeleted)
			return;

        // Gold and silver give 1 coin and big_coin gives 10; an unlisted type gives 0 coins but
        // still adds score.
        int coins = 0;
		switch(type)
		{
		case eCoinType.gold:
			ScoreManager.self.Create (1, 1,1);
            coins = 1;
			break;
		case eCoinType.silver:
			ScoreManager.self.Create (1, 2,1);
            coins = 1;
			break;
        case eCoinType.big_coin:
            ScoreManager.self.Create(10, 1, effectCount);
            coins = 10;
            break;
		}
        NGUITools.PlaySound(soundEffect, GameRecordUtil.EffectVolumn);
        TmpRecordMgr.Instance.playerStat.Coin += coins;
        GameRecordUtil.AddCurrency(UICurrencyType.Coin, coins, UICurrencyType.None);

        TmpRecordMgr.Instance.playerStat.Score += score;
        PlayPanel.self.isCoinUp = true;
        PlayPanel.self.UpdateUI();
        Destroy(gameObject);
        isDeleted = true;
    }

    public void ResetState()
    {
        transform.position = startPosition;
        gameObject.SetActive(true);
    }

    void OnMagnet()
    {
        isMaget = true;
    }
}
