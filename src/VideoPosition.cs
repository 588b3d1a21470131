/// <summary>
/// Ad placements with explicit, non-contiguous values, some negative and some positive.
/// </summary>
public enum VideoPosition
{
	选人界面增加货币 = -1,
	购买角色货币不足 = -2,
	升级角色货币不足 = -3,
	死亡复活界面 = -7,
	子弹不足 = -8,
	解锁全关货币不足 = -12,
	解锁单关 = -13,
	关卡成功界面免费钻石 = -14,
	选人界面插屏广告 = 1,
	关卡结算插屏广告 = 3
}
