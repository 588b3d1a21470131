// A purchase's id; its value is the key of its row in the Paycosts table. RoleAdd2_3..RoleAdd_Max are 9..12
// (DieUpdatePanel charges 9 + level - 2); ShopCreatorGrid and RoleGiftPanel name the role gifts 33 and 34
// and the all-roles pack 43; LevelUnLock and FirstBulletGift are set only to keep the values distinct.
public enum ChargeID
{
	None,
	Coin_2000,
	Coin_10000,
	Coins_10000,
	Coins_20000,
	Diamond_50,
	Diamond_120,
	Diamond_200,
	Diamond_300,
	RoleAdd2_3,
	RoleAdd3_4,
	RoleAdd4_5,
	RoleAdd_Max,
	RoleRevive,
	AllRoleUnlock = 43,
	LevelUnLock = 14,
	Role_GTQ,
	Role_GTQ_TZB,
	Role_XD_SX,
	Role_XD_FBI,
	Role_XE_JJ,
	Gift_XD_SX = 33,
	Gift_XE_JJ,
	Gift_Pet,
	Pet_Zhu,
	Pet_XiongMao,
	Pet_TuZi,
	Pet_ShiZi,
	Pet_Mao,
	Pet_EMO,
	SuperGift,
	FirstBulletGift = 44,
	BulletGift
}
