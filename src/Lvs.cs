// Role levels; level one is an opened role.
public enum Lvs
{
	one = 1
}
