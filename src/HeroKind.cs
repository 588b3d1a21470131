// The heroes by role id (the RoleID saved by GameRecordUtil).
public enum HeroKind
{
	XiongDa = 1,
	GuangTou = 2,
	XiongEr = 3,
	XD_SX = 4,
	GTQ_TZB = 5,
	XD_FBI = 6,
	XE_JC = 7,
	XE_JJ = 8
}
