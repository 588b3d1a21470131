// How the price hint is shown; the names come as text from the platform's switches (AldeniaSDK).
public enum ShowPayCountType
{
	默认,
	减小,
	消失
}
