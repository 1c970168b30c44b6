// Stand-in for NGUI's UISprite: a widget drawing a named sprite of an atlas; it only keeps its values.
public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
	}

	public Type type = Type.Simple;
	public float fillAmount = 1f;
	public UIAtlas atlas;
	public string spriteName;
}
