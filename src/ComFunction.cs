/// <summary>
/// Stateless helpers, reached through the shared self instance, that drive rows of star sprites by
/// a level value and change only the sprites whose state or name differs.
/// </summary>
public class ComFunction {

	public static ComFunction self = new ComFunction();

	public void updateDisable(UISprite[] Obj, int level) {
		for (int i = 0; i < Obj.Length; i++) {
			if (i< level && !Obj[i].gameObject.activeSelf) {
				Obj [i].gameObject.SetActive (true);
			} else if (i >= level && Obj[i].gameObject.activeSelf) {
				Obj [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// The first levelGap sprites get lowName and the rest get highName; with five sprites and
	/// levelGap 2, two get lowName and three get highName.
	/// </summary>
	public void ChangeImgName(UISprite[] obj, int levelGap, string lowName, string highName, bool isTrueSize) {
		for (int i = 0; i < obj.Length; i++) {
			if (i < levelGap) {
				if (!obj [i].spriteName.Equals (lowName)) {
					obj [i].spriteName = lowName;
					if (isTrueSize) {
						obj [i].MakePixelPerfect ();
					}
				}
			} else {
				if (!obj [i].spriteName.Equals (highName)) {
					obj [i].spriteName = highName;
					if (isTrueSize) {
						obj [i].MakePixelPerfect ();
					}
				}
			}
		}
	}
}
