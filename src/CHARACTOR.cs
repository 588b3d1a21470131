// Role ids of the heroes that the gift offers check.
public enum CHARACTOR
{
	GTQ = 2,
	XD_WEAPON = 4,
	XE_WEAPON = 8
}
